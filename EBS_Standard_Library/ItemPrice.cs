/*
 * One price of an item, for the price type with this priceid.
 */
namespace EBS_Standard_Library
{
    public class ItemPrice
    {
        public int priceid { get; set; }
        public decimal price { get; set; }
    }
}
