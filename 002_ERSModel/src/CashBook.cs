/*
 * One named cash book line with decimal debit, credit and usd values.
 */
namespace ERS_Model
{
    public class CashBook
    {
        public string name { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
        public decimal usd { get; set; }
    }
}
