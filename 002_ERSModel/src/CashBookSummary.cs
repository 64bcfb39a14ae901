/*
 * Collects CashBook lines by heading. Sale, membercard payment, purchase payment and salary
 * payment are single lines, while other incomes, expenses and advance payments are arrays.
 */
namespace ERS_Model
{
    public class CashBookSummary
    {
        public CashBook sale { get; set; }
        public CashBook membercardPayment { get; set; }
        public CashBook purchasePayment { get; set; }
        public CashBook[] otherIncomes { get; set; }
        public CashBook[] expenses { get; set; }
        public CashBook salaryPayment { get; set; }
        public CashBook[] advancePayments { get; set; }

    }
}
