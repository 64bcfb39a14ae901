/*
 * One payment on a voucher; its discount plus receive minus change_given lowers what is owed.
 */
namespace EBS_Standard_Library
{
    public class CashReceive
    {
        public decimal discount { get; set; }
        public decimal receive { get; set; }
        public decimal change_given { get; set; }
    }
}
