/*
 * Base fields sLock, sUdt and sEditBy, inherited by many model classes.
 */
using System;

namespace ERS_Model.Common {
    public class GlobalFields {
        public Boolean sLock { get; set; }
        public DateTime? sUdt { get; set; }
        public string sEditBy { get; set; }
    }
}
