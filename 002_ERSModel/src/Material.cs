/*
 * Material holds a code, name, type, a required MUU by muuId, cost, minQty and a category string.
 * StockBalance adds balance, used and sold quantities, and MaterialAdjustment attaches
 * AdjustmentHistory pairs of an Adjustment header and one of its lines. MaterialCategory carries
 * an old and a new category string.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class Material : GlobalFields
    {
        public int matId { get; set; }
        public string matCode { get; set; }
        public string name { get; set; }
        public string matType { get; set; }
        public int muuId { get; set; }
        public MUU muu { get; set; }
        public decimal cost { get; set; }
        public decimal minQty { get; set; }
        /// <summary>
        /// A plain string rather than a Category reference, so it has no catId link.
        /// </summary>
        public string category { get; set; }
    }

    public class StockBalance:Material
    {
        public decimal balQty { get; set; }
        public decimal usedQty { get; set; }
        public decimal soldQty { get; set; }
    }

    public class MaterialAdjustment : Material
    {
        public AdjustmentHistory[] adjustmentHistories { get; set; }
    }

    public class AdjustmentHistory
    {
        public Adjustment adjustment { get; set; }
        public AdjustmentDetail adjustmentDetail { get; set; }
    }

    public class MaterialCategory
    {
        public string oldCategory { get; set; }
        public string newCategory { get; set; }
    }
}
