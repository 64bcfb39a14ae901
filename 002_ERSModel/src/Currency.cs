/*
 * A currency code string paired with its decimal xRate value.
 */
namespace ERS_Model
{
    public class Currency
    {
        public string curr { get; set; }
        public decimal xRate { get; set; }
    }
}
