/*
 * An expense with a long key, date, description and amount, an optional category by expCatId, and
 * a tId string. It also has a required account Guid accid with its loaded Account.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class Expense:GlobalFields
    {
        public long expId { get; set; }
        public int? expCatId { get; set; }
        public ExpenseCategory expenseCategory { get; set; }
        public DateTime expDate { get; set; }
        public string description { get; set; }
        public decimal amount { get; set; }
        public string tId { get; set; }
        public Guid accid { get; set; }
        public Account account { get; set; }
    }
}
