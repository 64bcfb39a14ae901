/*
 * Menu is a simple entity with three names. The other classes form a four-level count tree: menu,
 * sub menu, item name, then VItemQty rows. Each level stores its own count and amount, and nothing
 * here sums children into parents.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class Menu : GlobalFields
    {
        public int menuId { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
    }


    public class MenuVItemCount
    {
        public int menuId { get; set; }
        public string menuName1 { get; set; }
        public string menuName2 { get; set; }
        public string menuName3 { get; set; }
        public int count { get; set; }
        public decimal amount { get; set; }
        public SubMenuVItemCount[] subMenuVItemCounts { get; set; }
    }

    /// <summary>
    /// Sub menus are identified only by their three names, with no id field.
    /// </summary>
    public class SubMenuVItemCount
    {
        public string subMenuName1 { get; set; }
        public string subMenuName2 { get; set; }

        public string subMenuName3 { get; set; }
        public int count { get; set; }
        public decimal amount { get; set; }
        public VItemCount[] vitemCounts { get; set; }
    }

    public class VItemCount
    {
        public string itemName1 { get; set; }
        public string itemName2 { get; set; }
        public string itemName3 { get; set; }
        public int count { get; set; }
        public decimal amount { get; set; }
        public VItemQty[] vitems { get; set; }
    }

    public class VItemQty
    {
        public int itemId { get; set; }
        public string itemName1 { get; set; }
        public string itemName2 { get; set; }
        public string itemName3 { get; set; }
        public decimal discountPer { get; set; }
        public decimal discountAmo { get; set; }
        /// <summary>
        /// This is nullable, unlike amount, so a row may have no price while still carrying an
        /// amount.
        /// </summary>
        public decimal? price { get; set; }
        /// <summary>
        /// This is an int, so quantities here are whole numbers, while the other quantity fields in
        /// this model are decimal.
        /// </summary>
        public int qty { get; set; }
        public decimal amount { get; set; }
    }
}
