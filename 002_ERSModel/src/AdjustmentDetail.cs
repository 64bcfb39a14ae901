/*
 * One adjustment line, keyed by the parent's adjId plus lineId. It names a material by optional
 * matId and a separate matName string, and holds weight, uCost and unitType.
 */
namespace ERS_Model
{
    public class AdjustmentDetail
    {  

        public long adjId { get; set; }
        public int lineId { get; set; }
        public int? matId { get; set; }
        public Material material { get; set; }
        public string matName { get; set; }
        public decimal weight { get; set; }
        public decimal uCost { get; set; }
        public string unitType { get; set; }
    }
}
