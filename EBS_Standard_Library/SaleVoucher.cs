/*
 * A sale voucher as the server sends and receives it in JSON: a header, lines, a voucher discount
 * and cash receipts. What is still owed is the lines' amounts, minus discount_amount, minus each
 * receipt's discount and net payment.
 */
using System;

namespace EBS_Standard_Library
{
    public class SaleVoucher
    {
        public string voucherid { get; set; }
        public DateTime invdate { get; set; }
        public Customer customer { get; set; }
        public SalePerson saleperson { get; set; }
        public string note { get; set; }
        public string counter { get; set; }
        public string loginid { get; set; }
        public SaleVoucherDetail[] voucherDetail { get; set; }
        public decimal discount_amount { get; set; }
        public CashReceive[] cashReceive { get; set; }
        public bool svlock { get; set; }
    }
}
