/*
 * Groups profit-or-loss rows into five sections (sales, cost of sales, other income, expenses, net
 * profit), each an array of PolRow with a title, debit, credit, percent and tag.
 */
namespace ERS_Model
{
    public class ProfitOrLoss
    {
        public PolRow[] sales { get; set; }
        public PolRow[] costOfSales { get; set; }
        public PolRow[] othersIncome { get; set; }
        public PolRow[] expenses { get; set; }
        public PolRow[] netProfit { get; set; }
    }

    public class PolRow
    {
        public string title { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
        public decimal percent { get; set; }
        public string tag { get; set; }
    }
}
