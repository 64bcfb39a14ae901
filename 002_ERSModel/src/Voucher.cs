/*
 * Voucher shapes and the report rows built from them. A Voucher owns arrays of VoucherItem and
 * VoucherFOC lines linked by vId, and each item can carry modifier lines linked by vItemId. Every
 * total, discount, tax and service figure is a stored field, and no code here computes one from
 * another. VoucherItem is the only type with behaviour, a shallow Clone, and VoucherItemTable
 * extends it with a table and a department.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class Voucher : GlobalFields
    {
        public long vId { get; set; }
        public string vNo { get; set; }
        public DateTime vDate { get; set; }
        public DateTime? eDate { get; set; }
        public int? tableId { get; set; }
        public TableLayout table { get; set; }
        public string payType { get; set; }
        public string vLang { get; set; }
        public string curr { get; set; }
        public int? cardId { get; set; }
        public MemberCard memberCard { get; set; }
        /// <summary>
        /// The four subtotals fTotal, bTotal, aTotal and cTotal each pair with a percentage and an
        /// amount field (fDis and fDisAmo, and so on). These are independent properties, so
        /// changing a percentage does not update its amount.
        /// </summary>
        public decimal fTotal { get; set; }
        public decimal bTotal { get; set; }
        public decimal aTotal { get; set; }
        public decimal fDis { get; set; }
        public decimal fDisAmo { get; set; }
        public decimal bDis { get; set; }
        public decimal bDisAmo { get; set; }
        public decimal taxPer { get; set; }
        public decimal taxAmo { get; set; }
        public decimal serPer { get; set; }
        public decimal serAmo { get; set; }
        public decimal roomAmo { get; set; }
        public decimal gTotal { get; set; }
        /// <summary>
        /// rCurrency, xRate, gTotalrCurrency and rCurrAmo are stored side by side, and nothing here
        /// applies xRate to produce the other figures.
        /// </summary>
        public decimal gTotalrCurrency { get; set; }
        public string rCurrency { get; set; }
        public decimal rAmo { get; set; }
        public decimal xRate { get; set; }
        public decimal rCurrAmo { get; set; }
        public decimal discount { get; set; }
        public decimal changed { get; set; }
        public bool vCancel { get; set; }
        public bool printed { get; set; }
        public int status { get; set; }
        public bool billed { get; set; }
        public string focAllowerId { get; set; }
        public int nPerson { get; set; }
        public int pLevel { get; set; }
        public string remark { get; set; }
        public int printCount { get; set; }
        public DateTime? lastPrintTime { get; set; }
        public string payRef { get; set; }
        public decimal aDis { get; set; }
        public decimal aDisAmo { get; set; }
        public string cardInfo { get; set; }
        public long? sessionId { get; set; }
        public decimal disPer { get; set; }
        /// <summary>
        /// accid is a non-nullable Guid and account is a separate object reference, so both must be
        /// set for them to agree.
        /// </summary>
        public Guid accid { get; set; }
        public decimal cTotal { get; set; }
        public decimal cDis { get; set; }
        public decimal cDisAmo { get; set; }
        public Account account { get; set; }
        public AppUser focAllower { get; set; }
        public VoucherFOC[] voucherFOCs { get; set; }
        public VoucherItem[] voucherItems { get; set; }
    }

    /// <summary>
    /// processID is a Guid on VoucherDepartment, VoucherItemTableInfo and TableDepartment, and no
    /// code here links those values across the types.
    /// </summary>
    public class VoucherDepartment {
        public Guid processID { get; set; }
        public Voucher voucher { get; set; }
        public Department department { get; set; }
        public VoucherItemSet[] itemSets { get; set; }
    }

    public class VoucherItemSet {
        public long vItemId { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
    }

    public class VoucherFOC : GlobalFields
    {
        public long vFocId { get; set; }
        public long vId { get; set; }
        public int? itemId { get; set; }
        public Item item { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public decimal qty { get; set; }
        public bool printed { get; set; }
        public bool finished { get; set; }
    }

    public class VoucherItem : GlobalFields, ICloneable
    {

        public long vItemId { get; set; }
        public long vId { get; set; }
        public int? itemId { get; set; }
        public Item item { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public string catType { get; set; }
        public decimal qty { get; set; }
        public decimal price { get; set; }
        public decimal disPer { get; set; }
        public decimal disAmo { get; set; }
        public decimal amount { get; set; }
        public bool printed { get; set; }
        public bool finished { get; set; }
        public bool viCancel { get; set; }
        public DateTime orderAt { get; set; }
        public bool notAvailable { get; set; }
        public string sOrderedBy { get; set; }
        public decimal commission { get; set; }
        public VoucherItemModify[] voucherItemModifies { get; set; }

        /// <summary>
        /// MemberwiseClone returns a new object of the same runtime type, so cloning a
        /// VoucherItemTable gives a VoucherItemTable. The copy is shallow: item and the
        /// voucherItemModifies array are shared with the original, so editing an element of the
        /// clone's array edits the original's, while assigning a new array to the clone does not.
        /// vItemId and vId are copied unchanged.
        /// </summary>
        public object Clone() => MemberwiseClone();
    }

    /// <summary>
    /// Inherits every VoucherItem field and Clone, and adds tableId, table and department.
    /// </summary>
    public class VoucherItemTable : VoucherItem
    {
        public int? tableId { get; set; }
        public TableLayout table { get; set; }
        public Department department { get; set; }
    }

    public class VoucherItemTableInfo {
        public Guid processID { get; set; }
        public VoucherItemTable[] voucherItemTables { get; set; }
    }

    public class VoucherItemModify
    {
        public long vItemId { get; set; }
        public int lineId { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// Holds a name with a count, and nothing here does the counting.
    /// </summary>
    public class ModifyCount
    {
        public string name { get; set; }
        public int count { get; set; }
    }

    public class VoucherItemQty
    {
        public long vItemId { get; set; }
        public decimal qty { get; set; }
    }

    /// <summary>
    /// Nests category type, then category, then SoldItemDetail lines.
    /// </summary>
    public class VoucherItemSold
    {
        public string catType { get; set; }
        public CategoryDetail[] categoryDetails { get; set; }
    }

    public class CategoryDetail
    {
        public Category category { get; set; }
        public SoldItemDetail[] soldItemDetails { get; set; }
    }

    public class SoldItemDetail
    {
        public long vId { get; set; }
        public string vNo { get; set; }
        public DateTime vDate { get; set; }
        public int itemId { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public string itemCode { get; set; }
        public decimal qty { get; set; }
        /// <summary>
        /// price is nullable here, unlike qty, disAmo and amount, so a row may have no price while
        /// still carrying an amount.
        /// </summary>
        public decimal? price { get; set; }
        public decimal disPer { get; set; }
        public decimal disAmo { get; set; }
        public decimal amount { get; set; }
    }

    /// <summary>
    /// Ties a material and a weight to a vId and an itemId, with uCost stored as given.
    /// </summary>
    public class VoucherMaterialUse
    {
        public long vId { get; set; }
        public long vrId { get; set; }
        public string vrType { get; set; }
        public int matId { get; set; }
        public Material material { get; set; }
        public decimal weight { get; set; }
        public int itemId { get; set; }
        public decimal uCost { get; set; }
    }

    /// <summary>
    /// Carries the same total and discount amount fields as Voucher without the header, and
    /// VoucherTotalByDate adds the report date.
    /// </summary>
    public class VoucherTotal
    {
        public decimal fTotal { get; set; }
        public decimal bTotal { get; set; }
        public decimal aTotal { get; set; }
        public decimal cTotal { get; set; }
        public decimal fDisAmo { get; set; }
        public decimal bDisAmo { get; set; }
        public decimal aDisAmo { get; set; }
        public decimal cDisAmo { get; set; }
        public decimal taxAmo { get; set; }
        public decimal serAmo { get; set; }
        public decimal roomAmo { get; set; }
        public decimal gTotal { get; set; }
        public decimal gTotalrCurrency { get; set; }
        public decimal rAmo { get; set; }
        public decimal rCurrAmo { get; set; }
        public int nPerson { get; set; }
        public decimal changed { get; set; }
        public decimal discount { get; set; }
    }

    public class VoucherTotalByDate : VoucherTotal
    {
        public DateTime reportDate { get; set; }
    }

    public class VoucherTotalByDays
    {
        /// <summary>
        /// series and days are separate arrays, and nothing here keeps their lengths aligned.
        /// </summary>
        public CategorySeries[] series { get; set; }
        public DateTime[] days { get; set; }
    }

    public class VoucherWeekDaysSale
    {
        /// <summary>
        /// dayOfWeek is a string, and pTotal is an int while the other totals are decimal.
        /// </summary>
        public string dayOfWeek { get; set; }
        public decimal fTotal { get; set; }
        public decimal bTotal { get; set; }
        public decimal aTotal { get; set; }
        public decimal cTotal { get; set; }
        public decimal total { get; set; }
        public int pTotal { get; set; }
    }
}
