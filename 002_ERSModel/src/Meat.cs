/*
 * A meat record keyed by int meatId with three name variants.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class Meat : GlobalFields
    {
        public int meatId { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
    }
}
