/*
 * An entertainer keyed by int entId, with name, phone, city and remark, and an inActive flag.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class Entertainer : GlobalFields
    {
        public int entId { get; set; }
        public string name { get; set; }
        public string phone { get; set; }
        public string city { get; set; }
        public string remark { get; set; }
        public bool inActive { get; set; }
    }
}
