/*
 * Supplier contact record with name, address, phone and email, plus the shared GlobalFields.
 */
using ERS_Model.Common;

namespace ERS_Model
{
    public class Supplier : GlobalFields
    {
        public int supplierId { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
    }
}
