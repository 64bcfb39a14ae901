/*
 * One purchase line keyed by buyId and lineId. It has an optional material and an optional MUB,
 * each as an id plus a loaded object, and decimal qty, price and amount.
 */
namespace ERS_Model
{
    public class BuyMaterial
    {
        public int buyId { get; set; }
        public int lineId { get; set; }
        public int? matId { get; set; }
        public Material material { get; set; }
        public decimal qty { get; set; }
        public int? mubId { get; set; }
        public MUB mub { get; set; }
        public decimal price { get; set; }
        public decimal amount { get; set; }
    }
}
