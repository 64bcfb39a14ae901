/*
 * Heads an adjustment with a long key, date, adjNo and remark, and holds its lines in
 * adjustmentDetails.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class Adjustment : GlobalFields
    {
        public long adjId { get; set; }
        public DateTime adjDate { get; set; }
        public string remark { get; set; }
        public string adjNo { get; set; }
        public AdjustmentDetail[] adjustmentDetails { get; set; }
    }
}
