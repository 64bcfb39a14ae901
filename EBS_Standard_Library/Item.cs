/*
 * A sellable item with its group, subgroup and one price per price type; a new sale line uses the
 * price whose priceid matches the chosen price type.
 */
namespace EBS_Standard_Library
{
    public class Item
    {
        public string itemid { get; set; }
        public string item_name { get; set; }
        public string unit { get; set; }
        public string product_barcode { get; set; }
        public ItemGroup itemGroup { get; set; }
        public ItemSubGroup itemSubGroup { get; set; }
        public ItemPrice[] itemPrices { get; set; }
    }
}
