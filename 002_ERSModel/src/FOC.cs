/*
 * A rule that ties an optional item or an optional category to a buyQty and a focQty of an
 * optional focItem. It has inActive and timeLimit flags, and fromLimit and toLimit are plain
 * strings whose format is not checked here.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class FOC : GlobalFields
    {
        public int focId { get; set; }
        public int? itemId { get; set; }
        public Item item { get; set; }
        public int? catId { get; set; }
        public Category category { get; set; }
        public decimal buyQty { get; set; }
        public decimal focQty { get; set; }
        public int? focItemId { get; set; }
        public Item focItem { get; set; }
        public bool inActive { get; set; }
        public bool timeLimit { get; set; }
        public string fromLimit { get; set; }
        public string toLimit { get; set; }
    }
}
