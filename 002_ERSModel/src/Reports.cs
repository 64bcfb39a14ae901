/*
 * Report row and grouping shapes for the cash book, cash accounts, the supplier ledger, sales
 * breakdowns and sold items. SaleVoucherDetail nests four levels deep: item type, then currency,
 * then category type, then a category with its item lines. SoldItem is the only type here with
 * logic, a computed total.
 */
using System;
using System.Collections.Generic;
using ERS_Model;

namespace ERS_Model
{
    public class CashBook1
    {
        public DateTime date { get; set; }
        public string id { get; set; }
        public string refid { get; set; }
        public string type { get; set; }
        public string description { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
        public int sortno { get; set; }
    }

    public class FinalCashAccount
    {
        public Guid accid { get; set; }
        public string acc_name { get; set; }
        public string acc_no { get; set; }
        public string currid { get; set; }
        public decimal opening { get; set; }
        public decimal cash_in { get; set; }
        public decimal cash_out { get; set; }
        /// <summary>
        /// opening, cash_in, cash_out and closing are all stored, and closing is not computed from
        /// the other three here.
        /// </summary>
        public decimal closing { get; set; }
    }

    public class SupplierLedger
    {
        public DateTime date { get; set; }
        public string id { get; set; }
        public string refid { get; set; }
        public string type { get; set; }
        public string description { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
        /// <summary>
        /// Unlike CashBook1, each ledger row can carry a nullable account id.
        /// </summary>
        public Guid? accid { get; set; }
        public int sortno { get; set; }
    }

    public class SaleVoucherDetail
    {
        public string itemType { get; set; }
        public VoucherDetail[] voucherDetails { get; set; }
    }

    public class VoucherDetail
    {
        public string curr { get; set; }
        public CategoryType[] categoryTypes { get; set; }
    }

    public class CategoryType
    {
        public string catType { get; set; }
        public CategoryItem[] categoryItems { get; set; }
    }

    public class CategoryItem
    {
        public Category category { get; set; }
        public ItemDetail[] itemDetails { get; set; }
    }
    /// <summary>
    /// Item line with three name fields, qty and price, and an amount that is stored separately
    /// rather than computed from qty and price.
    /// </summary>
    public class ItemDetail
    {
        public string vNo { get; set; }
        public string tableName { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public decimal qty { get; set; }
        public decimal price { get; set; }
        public decimal amount { get; set; }
    }

    public class SmartPay
    {
        public string payName { get; set; }
        public string clientId { get; set; }
        public string clientSecret { get; set; }
        public string receiverId { get; set; }
    }

    public class SoldItemByDepartment
    {
        public int depId { get; set; }
        public Department department { get; set; }
        /// <summary>
        /// totalAmt is stored apart from items, so it is not recalculated when the items change.
        /// </summary>
        public IEnumerable<SoldItem> items { get; set; }
        public decimal totalAmt { get; set; }
    }

    public class SoldItem
    {
        public int depId { get; set; }
        public int itemId { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        /// <summary>
        /// focRuleQty and focTreatQty are kept apart from qty and do not enter total.
        /// </summary>
        public decimal focRuleQty { get; set; }
        public decimal focTreatQty { get; set; }
        public decimal qty { get; set; }
        public decimal amount { get; set; }
        public decimal commission { get; set; }
        public decimal deduction { get; set; }
        /// <summary>
        /// total subtracts only deduction: an amount of 100 with a deduction of 15 gives 85, and
        /// commission plays no part. It is recomputed on every read.
        /// </summary>
        public decimal total => (amount - deduction);
    }
}
