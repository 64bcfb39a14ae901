/*
 * Models a reporting date range and a family of report filters built on it. Assigning periodID
 * recomputes startDate and endDate from the current clock for ids 0 through 9, and any other id
 * leaves both dates as they were. Each Period subclass adds filter fields such as currency, login
 * or table, and inherits the same setter.
 */
using System;

namespace ERS_Model
{
    public class Period
    {
        /// <summary>
        /// The setter overwrites both dates, so assigning periodID after startDate or endDate
        /// discards them for ids 0 to 9, and the order in which the three are set decides the
        /// result.
        /// </summary>
        public int periodID {
            get { return _periodid; }
            set { 
                _periodid = value;
                if (_periodid == 0)
                {
                    //Today
                    startDate = DateTime.Today;
                    // Formats today in the current culture's short date pattern, appends 23:59:59
                    // and parses the text back with the same culture, giving today at 23:59:59;
                    // every case except 9 builds endDate this way.
                    endDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
                }
                else if (_periodid == 1)
                {
                    //This Week
                    startDate = DateTime.Parse(DateTime.Now.AddDays(-7).ToShortDateString() + " 00:00:00");
                    // Moves startDate back to the Monday of the current week: on a Thursday it
                    // subtracts 3 days, on a Sunday 6, on a Monday none. Enum member names do not
                    // vary with culture, and all seven days have a case, so one of them always
                    // matches.
                    switch (DateTime.Today.DayOfWeek.ToString())
                    {
                        case "Monday":
                            startDate = DateTime.Today;
                            break;
                        case "Tuesday":
                            startDate = DateTime.Today.AddDays(-1);
                            break;
                        case "Wednesday":
                            startDate = DateTime.Today.AddDays(-2);
                            break;
                        case "Thursday":
                            startDate = DateTime.Today.AddDays(-3);
                            break;
                        case "Friday":
                            startDate = DateTime.Today.AddDays(-4);
                            break;
                        case "Saturday":
                            startDate = DateTime.Today.AddDays(-5);
                            break;
                        case "Sunday":
                            startDate = DateTime.Today.AddDays(-6);
                            break;
                    }
                    endDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
                }
                else if (_periodid == 2)
                {
                    //This Month
                    startDate = DateTime.Today.AddDays(-(DateTime.Today.Day - 1));
                    // The line above steps back Day - 1 days to the first of the month: on the
                    // 17th it subtracts 16.
                    endDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
                }
                else if (_periodid == 3)
                {
                    //This Year
                    startDate = DateTime.Parse("1/1/" + DateTime.Now.Year.ToString());
                    // The string is 1/1/ followed by the current year, which reads as the first of
                    // January whether the culture puts the month or the day first.
                    endDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
                }
                else if (_periodid == 4)
                {
                    //Last 7 Days
                    startDate = DateTime.Today.AddDays(-7);
                    // Today minus 7 through the end of today spans eight calendar days: on the
                    // 10th the range runs from the 3rd through the 10th.
                    endDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
                }
                else if (_periodid == 5)
                {
                    //Last 1 Months 
                    startDate = DateTime.Today.AddMonths(-1);
                    // AddMonths keeps the day number when the target month has it and otherwise
                    // uses that month's last day, so the 31st of March goes back to the end of
                    // February.
                    endDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
                }
                else if (_periodid == 6)
                {
                    //Last 2 Months 
                    startDate = DateTime.Today.AddMonths(-2);
                    endDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
                }
                else if (_periodid == 7)
                {
                    //Last 3 Months 
                    startDate = DateTime.Today.AddMonths(-3);
                    endDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
                }
                else if (_periodid == 8)
                {
                    //Last 1 Year
                    startDate = DateTime.Today.AddYears(-1);
                    // AddYears from 29 February lands on 28 February of the previous year.
                    endDate = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
                }
                else if (_periodid == 9)
                {
                    //Condition
                    startDate = DateTime.Today;
                    // Both bounds are today at midnight, so the range is a single instant until
                    // the dates are assigned again.
                    endDate = DateTime.Today;
                }
            }
        }

        /// <summary>
        /// periodName is never written by the periodID setter.
        /// </summary>
        public string periodName { get; set; }

        /// <summary>
        /// startDate and endDate are stored as given, with no check that startDate comes first.
        /// </summary>
        public DateTime startDate
        {
            get { return _start; }
            set
            {
                _start = value;
            }
        }

        public DateTime endDate
        {
            get { return _end; }
            set
            {
                _end = value;
            }
        }
        private int _periodid;

        private  DateTime _start;

        private  DateTime _end;
    }

    public class PeriodCurrency : Period
    {
        public string curr { get; set; }
    }

    public class PeriodExpenseCategory : Period
    {
        public int expCatId { get; set; }
    }

    public class PeriodCurrencyPayTypeLoginId : Period
    {
        public string curr { get; set; }
        public string payType { get; set; }
        public string loginId { get; set; }
    }

    public class PeriodCurrencyPayType : Period
    {
        public string curr { get; set; }
        public string payType { get; set; }
    }

    public class PeriodVoucherType : Period
    {
        public string vType { get; set; }
    }

    public class PeriodTable : Period
    {
        public int tableId { get; set; }
    }

    public class PeriodUser : Period
    {
        public string curr { get; set; }
        public string loginId { get; set; }
    }

    public class PeriodDepartment : Period
    {
        public string curr { get; set; }
        public string loginId { get; set; }
        public int? depId { get; set; }
    }

    public class PeriodMaterial : Period
    {
        public int matId { get; set; }
    }

    public class PeriodCard : Period
    {
        public int cardId { get; set; }
    }

    public class PeriodOpening : Period
    {
        public bool? is_opening { get; set; }
    }

    public class PeriodExpenseType : Period
    {
        public string expType { get; set; }
    }

    public class PeriodId : Period
    {
        public string id { get; set; }
    }

    public class SingleDate {
        public DateTime date { get; set; }
    }
}
