/*
 * A user keyed by loginId with loginPwd, name, langu and font strings. It has an optional
 * department by depId with its loaded Department, and its AppPermission rows.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class AppUser : GlobalFields
    {
        public string loginId { get; set; }
        public string loginPwd { get; set; }
        public string name { get; set; }
        public string langu { get; set; }
        public int? depId { get; set; }
        public string font { get; set; }
        public Department department { get; set; }
        public AppPermission[] appPermissions { get; set; }
    }
}
