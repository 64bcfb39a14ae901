/*
 * Purchase record shapes: a header that owns arrays of detail lines and payments, each line tied
 * back to the header by pId. TotalPaymentParam and TotalPayment each carry a paid amount for one
 * pId. The first adds a remark and account Guids, and the second adds pNo.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class Purchase : GlobalFields
    {
        public long pId { get; set; }
        public string pNo { get; set; }
        public DateTime pDate { get; set; }
        public int? supplierId { get; set; }
        public Supplier supplier { get; set; }
        /// <summary>
        /// pTotal, paid, balance and discount are stored values, and nothing here derives balance
        /// from the other figures.
        /// </summary>
        public decimal pTotal { get; set; }
        public decimal paid { get; set; }
        public decimal balance { get; set; }
        public string remark { get; set; }
        public char vType { get; set; }
        public decimal discount { get; set; }

        public PurchaseDetail[] purchaseDetails { get; set; }
        public PurchasePayment[] purchasePayments { get; set; }
    }

    public class PurchaseDetail
    {
        public long pId { get; set; }
        public int lineId { get; set; }
        public int? matId { get; set; }
        public Material material { get; set; }
        public string matName { get; set; }
        public decimal weight { get; set; }
        public decimal price { get; set; }
        public decimal amount { get; set; }
        public string unitType { get; set; }
    }

    public class PurchasePayment
    {
        public long pId { get; set; }
        public int payId { get; set; }
        public DateTime payDate { get; set; }
        public string remark { get; set; }
        public decimal paid { get; set; }
        /// <summary>
        /// A payment keeps both the accid key and an Account object, and the two are set
        /// separately.
        /// </summary>
        public Guid accid { get; set; }
        public Guid cPayId { get; set; }
        public char cPayType { get; set; }
        public Account account { get; set; }
    }
    
    public class TotalPaymentParam
    {
        public long pId { get; set; }
        public decimal paid { get; set; }
        public string remark { get; set; }
        public Guid accid { get; set; }
        public Guid cPayId { get; set; }
    }

    public class TotalPayment
    {
        public long pId { get; set; }
        public string pNo { get; set; }
        public decimal paid { get; set; }
    }
}
