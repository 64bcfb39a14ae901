/*
 * Stock report rows: a per-material ledger with opening, purchase, used, adjust and closing
 * figures, and a flat balance row with names, units and weightPerMub.
 */
namespace ERS_Model
{
    public class StockLedger
    {
        public int matId { get; set; }
        public Material material { get; set; }
        public decimal opening { get; set; }
        public decimal purchase { get; set; }
        public decimal used { get; set; }
        public decimal adjust { get; set; }
        /// <summary>
        /// closing is stored, not derived from the other four fields.
        /// </summary>
        public decimal closing { get; set; }
    }

    public class StockBalanceQty
    {
        public int matId { get; set; }
        public string name { get; set; }
        public string matCode { get; set; }
        public string matType { get; set; }
        public string category { get; set; }
        public string muuName { get; set; }
        public string mubName { get; set; }
        public decimal weightPerMub { get; set; }
        public decimal balance { get; set; }
    }
}
