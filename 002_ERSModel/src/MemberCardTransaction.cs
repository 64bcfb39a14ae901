/*
 * A card statement. MemberCardTransaction holds the card, opening and closing figures, and a
 * sequence of MemberCardTranDetail lines. Each line has a voucher number, date, description,
 * names, remark, item discount amount, debit and credit. Opening and closing are stored values,
 * and nothing here derives them from the lines.
 */
using System;
using System.Collections.Generic;

namespace ERS_Model
{
    public class MemberCardTransaction
    {
        public MemberCard memberCard { get; set; }
        public decimal opening { get; set; }
        public IEnumerable<MemberCardTranDetail> details { get; set; }
        public decimal closing { get; set; }
    }

    public class MemberCardTranDetail
    {
        public String vNo { get; set; }
        public DateTime date { get; set; }
        public string description { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public string remark { get; set; }
        public decimal itemDisAmt { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
    }
}
