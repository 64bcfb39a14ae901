/*
 * A category keyed by an int, with three name variants name1 to name3 and a catType string.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class Category : GlobalFields
    {
        public int catId { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string name3 { get; set; }
        public string catType { get; set; }
    }
}
