/*
 * An expense category keyed by int expCatId, with catName and an expType string.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class ExpenseCategory : GlobalFields
    {
        public int expCatId { get; set; }
        public string catName { get; set; }
        public string expType { get; set; }
    }


}
