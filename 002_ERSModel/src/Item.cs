/*
 * Defines the item entity and several shapes built from it for reports. Item carries a code, three
 * names, a required category, an optional department and material, two price pairs, flags, and
 * child arrays for ingredients, meats, menus and sets. Two report trees share ItemsWithCate as
 * their leaf. One groups rows by currency, category type and category, and the other adds a
 * percent level between category and rows.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class Item : GlobalFields
    {
        public int itemId { get; set; }
        public string itemCode { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        /// <summary>
        /// This is not nullable, unlike depId and matId, so every item has a category id even when
        /// category is not loaded.
        /// </summary>
        public int catId { get; set; }
        public Category category { get; set; }
        public int? depId { get; set; }
        public Department department { get; set; }
        public string taste { get; set; }
        public string recipe { get; set; }
        public decimal priceK { get; set; }
        public decimal priceD { get; set; }
        public string itemImg { get; set; }
        public string itemImgLg { get; set; }
        public bool unAvailable { get; set; }
        public bool inActive { get; set; }
        public int? matId { get; set; }
        public Material material { get; set; }
        public decimal priceK2 { get; set; }
        public decimal priceD2 { get; set; }
        public bool gram { get; set; }
        public decimal disPer { get; set; }
        public bool isItemSet { get; set; }
        public ItemIngredient[] itemIngredients { get; set; }
        public ItemMeat[] itemMeats { get; set; }
        public ItemMenu[] itemMenus { get; set; }
        public ItemSet[] itemSets { get; set; }
    }

    /// <summary>
    /// Extends Item with an item quantity, two foc quantities and two amounts, so one object
    /// carries both the item fields and these figures.
    /// </summary>
    public class ItemQty:Item
    {
        public decimal itemQty { get; set; }
        public decimal focRuleQty { get; set; }
        public decimal focTreatQty { get; set; }
        public decimal amount1 { get; set; }
        public decimal amount2 { get; set; }
    }

    /// <summary>
    /// Root of the percent report tree. The levels run from currency to CatTypeItem by category
    /// type, then CatItem by Category, then PercentItem by a percent value, and finally the
    /// ItemsWithCate rows.
    /// </summary>
    public class ItemDisQtyWithCurrency
    {
        public string curr { get; set; }
        public CatTypeItem[] disItemsBycateType { get; set; }
    }
    
    public class CatTypeItem
    {
        public String cateType { get; set; }
        public CatItem[] catItems { get; set; }
    }

    public class CatItem
    {
        public Category category { get; set; }
        public PercentItem[] percents { get; set; }
    }

    public class PercentItem
    {
        public decimal percent { get; set; }
        public ItemsWithCate[] items { get; set; }
    }


    /// <summary>
    /// Links an item to a material by matId, with a weight and a cost.
    /// </summary>
    public class ItemIngredient
    {
        public int itemId { get; set; }
        public int matId { get; set; }
        public Material material { get; set; }
        public decimal weight { get; set; }
        public decimal cost { get; set; }
    }


    /// <summary>
    /// A join row linking an item to a Meat; ItemMenu below does the same for a Menu, and each
    /// holds both ids plus the loaded object.
    /// </summary>
    public class ItemMeat
    {
        public int itemId { get; set; }
        public int meatId { get; set; }
        public Meat meat { get; set; }
    }


    public class ItemMenu
    {
        public int itemId { get; set; }
        public int menuId { get; set; }
        public Menu menu { get; set; }
    }

    /// <summary>
    /// Root of the second report tree. The levels run from currency to ItemsByCateType by category
    /// type, then ItemsByCategory by optional catId, and finally the ItemsWithCate rows.
    /// </summary>
    public class ItemsByCategoryWithCurrency
    {
        public string curr { get; set; }
        public ItemsByCateType[] itemsBycateType { get; set; }
    }

    public class ItemsByCateType
    {
        public string cateType { get; set; }
        public ItemsByCategory[] itemsBycate { get; set; }
    }


    public class ItemsByCategory
    {
        public int? catId { get; set; }
        public Category cate { get; set; }
        public ItemsWithCate[] items { get; set; }
    }

    

    /// <summary>
    /// A flat report row. It repeats catId, catType and curr, so a row still has its grouping keys
    /// outside either tree. It also carries a discount percent and amount, two amounts, and a
    /// voucher id, number and date.
    /// </summary>
    public class ItemsWithCate
    {
        public int? catId { get; set; }
        public int itemId { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public string itemcode { get; set; }
        public string catType { get; set; }
        public string curr { get; set; }
        public decimal disper { get; set; }
        public decimal qty { get; set; }
        public decimal price { get; set; }
        public decimal disAmo { get; set; }
        public decimal amount1 { get; set; }
        public decimal amount2 { get; set; }
        public int vId { get; set; }
        public string vNo { get; set; }
        public DateTime vDate { get; set; }
        public string sEditBy { get; set; }

    }

    /// <summary>
    /// Adds the loaded Category to a row that otherwise has only its catId.
    /// </summary>
    public class ItemsWithCateViewModel:ItemsWithCate
    {
         
        public Category category { get; set; }
        
    }


    /// <summary>
    /// Pairs an itemSetId with an item by itemId, its loaded Item and a decimal qty.
    /// </summary>
    public class ItemSet
    {
        public int itemSetId { get; set; }
        public int itemId { get; set; }
        public Item item { get; set; }
        public decimal qty { get; set; }
    }
}
