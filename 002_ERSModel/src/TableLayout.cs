/*
 * Table setup shapes: a table with fees, capacity and an optional department, a variant that
 * carries a member card, a pairing of an old and a new table with departments, and a login bound
 * to one table and device.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model
{
    public class TableLayout : GlobalFields
    {
        public int tableId { get; set; }
        public string name { get; set; }
        public string location { get; set; }
        public decimal feeHourly { get; set; }
        /// <summary>
        /// feeHourly and feeHourlyUSD are independent values, and neither is converted from the
        /// other here.
        /// </summary>
        public decimal feeHourlyUSD { get; set; }
        public bool inActive { get; set; }
        public int nPerson { get; set; }
        public string cashier { get; set; }
        public decimal serPer { get; set; }
        /// <summary>
        /// depId and department are set separately.
        /// </summary>
        public int? depId { get; set; }
        public Department department { get; set; }
    }

    public class TableMembarCard : TableLayout
    {
        public MemberCard memberCard { get; set; }
    }

    public class TableDepartment {
        public Guid processID { get; set; }
        public TableLayout oldTable { get; set; }
        public TableLayout newTable { get; set; }
        public Department[] departments { get; set; }
    }

    public class TableLogin
    {
        public string loginId { get; set; }
        public string langu { get; set; }
        public string font { get; set; }
        public int tableId { get; set; }
        public string deviceId { get; set; }
        public string connectionId { get; set; }
    }
}
