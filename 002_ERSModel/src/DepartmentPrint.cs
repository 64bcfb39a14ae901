/*
 * Bundles print data. Each DepartmentPrint ties a printID and voucher number to a department, a
 * table and an array of voucher items, and DepartmentPrintInfo wraps several of these under one
 * processID Guid.
 */
using System;

namespace ERS_Model
{
    public class DepartmentPrint
    {
        public int printID { get; set; }
        public string vNo { get; set; }
        public Department department { get; set; }
        public TableLayout table { get; set; }
        public VoucherItem[] voucherItems { get; set; }
    }

    public class DepartmentPrintInfo
    {
        public Guid processID { get; set; }
        public DepartmentPrint[] departmentPrints { get; set; }
    }
}
