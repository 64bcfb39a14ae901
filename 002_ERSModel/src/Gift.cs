using ERS_Model.Common;

namespace ERS_Model
{
    /// <summary>
    /// Gift sold on gift vouchers at a set price.
    /// </summary>
    public class Gift : GlobalFields
    {
        public int giftId { get; set; }
        public string name { get; set; }
        public string giftType { get; set; }
        public decimal price { get; set; }
    }
}
