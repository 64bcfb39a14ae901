/*
 * Holds one account record: a Guid key, its name, number and type, a currid string, and the
 * members of GlobalFields.
 */
using System;
using ERS_Model.Common;

namespace ERS_Model
{
    public class Account : GlobalFields
    {
        public Guid accid { get; set; }
        public string acc_name { get; set; }
        public string acc_no { get; set; }
        public string acc_type { get; set; }
        public string currid { get; set; }
    }
}
