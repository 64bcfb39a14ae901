/*
 * Checks three ERS_Model types: setting a Period's periodID fills its start and end dates,
 * SoldItem.total is derived from its parts, and VoucherItem.Clone copies shallowly. Today and
 * EndOfToday are computed once when the class loads, and every expected date is built from them.
 */
using System;
using System.Collections.Generic;
using ERS_Model;
using Xunit;

namespace ObdeVel.Tests
{
    public class ErsModelTests
    {
        static readonly DateTime Today = DateTime.Today, EndOfToday = DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59);

        /// <summary>
        /// Code 1 has its own test because its start depends on today's weekday; code 9 ends at
        /// midnight, not 23:59:59.
        /// </summary>
        public static IEnumerable<object[]> Ranges => new[]
        {
            new object[] { 0, Today, EndOfToday },
            new object[] { 2, new DateTime(Today.Year, Today.Month, 1), EndOfToday },
            new object[] { 3, new DateTime(Today.Year, 1, 1), EndOfToday },
            new object[] { 4, Today.AddDays(-7), EndOfToday },
            new object[] { 5, Today.AddMonths(-1), EndOfToday },
            new object[] { 6, Today.AddMonths(-2), EndOfToday },
            new object[] { 7, Today.AddMonths(-3), EndOfToday },
            new object[] { 8, Today.AddYears(-1), EndOfToday },
            new object[] { 9, Today, Today },
        };

        [Theory, MemberData(nameof(Ranges))]
        public void PeriodCodeSetsItsRange(int code, DateTime start, DateTime end)
        {
            var p = new Period { periodID = code };
            Assert.Equal((start, end), (p.startDate, p.endDate));
        }

        [Fact]
        public void ThisWeekStartsOnMonday()
        {
            var p = new Period { periodID = 1 };
            Assert.Equal(DayOfWeek.Monday, p.startDate.DayOfWeek);
            // On a Monday the week starts today, so the start is zero to six days back.
            Assert.InRange((Today - p.startDate).Days, 0, 6);
            Assert.Equal(TimeSpan.Zero, p.startDate.TimeOfDay);
            Assert.Equal(EndOfToday, p.endDate);
        }

        [Fact]
        public void UnknownCodeLeavesTheDates()
        {
            DateTime start = new DateTime(2020, 1, 1), end = new DateTime(2020, 1, 31);
            // The dates are set before periodID, so code 10 is shown to leave them as they are.
            var p = new Period { startDate = start, endDate = end, periodID = 10 };
            Assert.Equal((10, start, end), (p.periodID, p.startDate, p.endDate));
        }

        [Fact]
        public void SoldItemTotalIsAmountLessDeductionNotCommission()
        {
            // 100 - 15 = 85; the commission of 5 is not subtracted.
            Assert.Equal(85m, new SoldItem { amount = 100, deduction = 15, commission = 5 }.total);
        }

        [Fact]
        public void VoucherItemCloneIsShallow()
        {
            var line = new VoucherItem { qty = 2, item = new Item(), voucherItemModifies = new[] { new VoucherItemModify() } };
            var copy = (VoucherItem)line.Clone();
            copy.qty = 1;
            Assert.NotSame(line, copy);
            Assert.Same(line.item, copy.item);
            Assert.Same(line.voucherItemModifies, copy.voucherItemModifies);
            // The copy's new qty leaves the original at 2, while item and modifiers stay shared.
            Assert.Equal(2, line.qty);
        }
    }
}
