/*
 * Models a gift voucher header and its detail lines, plus two subclasses that add values. The
 * header holds the date, an optional table and member card, pay type, currency, totals, a print
 * count with the last print time, and an int status. Each GiftVoucherDetail points back to its
 * header by gvId and names a gift, an entertainer and a waiter, each as an optional id, a loaded
 * object and a name string.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    /// <summary>
    /// Unlike most entities here, this class does not derive from GlobalFields, so it carries none
    /// of those members.
    /// </summary>
    public class GiftVoucher
    {
        public long gvId { get; set; }
        public DateTime gvDate { get; set; }
        public int? tableId { get; set; }
        public TableLayout tableLayout { get; set; }
        public string payType { get; set; }
        public string curr { get; set; }
        public int? cardId { get; set; }
        public MemberCard memberCard { get; set; }
        public decimal gTotal { get; set; }
        public decimal rAmo { get; set; }
        public decimal discount { get; set; }
        public decimal changed { get; set; }
        public int printCount { get; set; }
        public DateTime? lastPrintTime { get; set; }
        public int status { get; set; }
        public GiftVoucherDetail[] giftVoucherDetails { get; set; }
    }

    public class GiftVoucherAmount  :GiftVoucher
    {
        /// <summary>
        /// This is a separate property from the inherited rAmo, and the two are not linked, so
        /// setting one leaves the other unchanged.
        /// </summary>
        public decimal rAmt { get; set; }
        public decimal vBal { get; set; }
    }

    public class GiftVoucherDetail
    {
        public long gvDetailId { get; set; }
        public long gvId { get; set; }
        public int? giftId { get; set; }
        public Gift gift { get; set; }
        public decimal price { get; set; }
        public decimal qty { get; set; }
        public decimal amount { get; set; }
        public int? entId { get; set; }
        public Entertainer entertainer { get; set; }
        public String entName { get; set; }
        public int? wId { get; set; }
        public EntertainmentWaiter entertainmentWaiter { get; set; }
        public String entWname { get; set; }
    }

    public class GiftVoucherDetailDate : GiftVoucherDetail
     {
        public String giftName { get; set; }
        /// <summary>
        /// GiftVoucherDetail has no date of its own, so this lets a line carry the gift name and
        /// voucher date without its header.
        /// </summary>
        public DateTime gvDate { get; set; }
    }
}
