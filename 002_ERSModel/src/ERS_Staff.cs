/*
 * Staff data shapes: the Staff record and its type, a salary summary built on it, attendance and
 * leave-day counts, and a monthly salary with its detail lines. StaffSalary groups
 * StaffSalaryDetail lines in an array, and each detail, attendance and leave row points back to a
 * staff member by staffId. None of the types compute anything; every value is set from outside.
 */
using ERS_Model.Common;
using System;

namespace ERS_Model {
    public class Staff : GlobalFields {
        public int staffId { get; set; }
        public string name { get; set; }
        public string nrc { get; set; }
        public string father { get; set; }
        public string corroborator { get; set; }
        public string phone { get; set; }
        public string address { get; set; }
        /// <summary>
        /// staffTypeId and staffType are separate properties, so setting one does not update the
        /// other, and a null staffTypeId lets a staff member have no type.
        /// </summary>
        public int? staffTypeId { get; set; }
        public StaffType staffType { get; set; }
        public decimal salary { get; set; }
        public decimal regularBonus { get; set; }
        public char regularBonusType { get; set; }
        public int leaveDay { get; set; }
        public decimal otBonus { get; set; }
        public char otBonusType { get; set; }
        public decimal servicePercent { get; set; }
        public bool serviceGive { get; set; }
        public string staffImg { get; set; }
        public DateTime? hiredDate { get; set; }
        public bool active { get; set; }
        public DateTime? inActiveDate { get; set; }
    }

    /// <summary>
    /// Inherits every Staff field, so one object carries the staff record together with that
    /// member's salary figures.
    /// </summary>
    public class StaffSalarySummary : Staff {
        public decimal prevBalance { get; set; }
        public decimal curSalary { get; set; }
        public decimal bonus { get; set; }
        public decimal deduction { get; set; }
        public decimal advPayment { get; set; }
        public decimal collectedMoney { get; set; }
        public decimal payment { get; set; }
        public DateTime? eMonth { get; set; }
    }

    public class StaffAttendance {
        public int staffId { get; set; }
        public string monthId { get; set; }
        public int lineId { get; set; }
        public bool attend { get; set; }
        public decimal hours { get; set; }
    }

    public class StaffLeaveDayCount {
        public int staffId { get; set; }
        public int dayCount { get; set; }
    }

    public class StaffSalary : GlobalFields {
        public string monthId { get; set; }
        public decimal serviceMoney { get; set; }
        /// <summary>
        /// Each detail line also carries its own monthId, and nothing here makes it match this one.
        /// </summary>
        public StaffSalaryDetail[] staffSalaryDetails { get; set; }
    }

    public class StaffSalaryDetail : GlobalFields {
        public int staffId { get; set; }
        public Staff staff { get; set; }
        public string monthId { get; set; }
        public int lineId { get; set; }
        public string stype { get; set; }
        public string description { get; set; }
        public string remark { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
        public DateTime? eMonth { get; set; }
    }

    public class StaffType : GlobalFields {
        public int staffTypeId { get; set; }
        public string name { get; set; }
    }
}
