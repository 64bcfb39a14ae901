/*
 * A MUB record with an int key mubId and a mubName.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class MUB : GlobalFields
    {
        public int mubId { get; set; }
        public string mubName { get; set; }
    }
}
