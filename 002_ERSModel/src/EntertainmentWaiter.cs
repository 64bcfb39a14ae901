/*
 * An entertainment waiter keyed by int wId, with name, phone, city, remark and an inActive flag.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class EntertainmentWaiter : GlobalFields
    {
        public int wId { get; set; }
        public string name { get; set; } 
        public string phone { get; set; }
        public string city { get; set; }
        public string remark { get; set; }
        public bool inActive { get; set; }
    }
}
