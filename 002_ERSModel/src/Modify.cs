/*
 * A Modify record with an int key modifyId and a name.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class Modify : GlobalFields
    {
        public int modifyId { get; set; }
        public string name { get; set; }
    }
}
