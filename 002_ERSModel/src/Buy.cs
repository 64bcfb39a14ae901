/*
 * A purchase header with an int key, date, total and remark. The total is a stored value, and
 * nothing here sums it from buyMaterials.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class Buy : GlobalFields
    {
        public int buyId { get; set; }
        public DateTime buyDate { get; set; }
        public decimal total { get; set; }
        public string remark { get; set; }
        public BuyMaterial[] buyMaterials { get; set; }
    }
}
