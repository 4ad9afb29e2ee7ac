/*
 * Checks the year, period and variance parameter pages, which turn a chosen year and month into
 * ISO date ranges, restore the last choices per user, and refuse dates past the site's last
 * reporting date unless the user is admin. Each test gets a fresh page with the local Get helper,
 * sets list values and runs it. Refusal shows as an error whose text starts with the shared
 * message, and in the year case the report is also empty.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Parameters.Tests
{
    /// <summary>
    /// The site's last reporting date is 2026-06-30; "admin" has the Admin role, other names none.
    /// </summary>
    public class YearPeriodTests
    {
        /// <summary>
        /// Only the start of the message is checked, so any detail after it may vary.
        /// </summary>
        private const string PastLastReportingDate = "The date must not be after the last reporting date";

        /// <summary>
        /// The parameter set and user name are joined into the query string as given.
        /// </summary>
        private static Task<Form> Get(string parameters, string user)
        {
            return Form.Get("parameters=" + parameters + "&user=" + user);
        }

        [Fact]
        public async Task YearGivesTheWholeYearAndIsRestored()
        {
            var page = await Get("year", "year-user");
            var years = page.ListOptions("year$YearList");
            Assert.Equal("1998=1998", years.First());
            // The list runs from 1998 up to next year, based on DateTime.Today, so its last entry
            // changes each calendar year.
            Assert.Equal((DateTime.Today.Year + 1) + "=" + (DateTime.Today.Year + 1), years.Last());

            var run = await page.Set("year$YearList", "2025").Run();
            Assert.Equal("2025", run.Report["Year"]);
            // For a whole past year, DateStart and DateEnd match YearStart and YearEnd, from
            // January 1 to December 31.
            Assert.Equal("2025-01-01", run.Report["DateStart"]);
            Assert.Equal("2025-12-31", run.Report["DateEnd"]);
            Assert.Equal("2025-01-01", run.Report["YearStart"]);
            Assert.Equal("2025-12-31", run.Report["YearEnd"]);
            Assert.Equal("2025", (await Get("year", "year-user")).Value("year$YearList"));
        }

        [Fact]
        public async Task YearEndsAtTheLastReportingDateAndStopsAfterItWithoutAdmin()
        {
            var run = await (await Get("year", "year-user")).Set("year$YearList", "2026").Run();
            // A non-admin choosing 2026 gets a range cut off at the last reporting date instead of
            // December 31.
            Assert.Equal("2026-06-30", run.Report["DateEnd"]);

            // All of 2027 lies after the last reporting date, so the run gives one error and no
            // report values.
            run = await (await Get("year", "year-user")).Set("year$YearList", "2027").Run();
            Assert.Empty(run.Report);
            Assert.StartsWith(PastLastReportingDate, Assert.Single(run.Errors));

            // An admin is never cut off: 2026 ends on December 31, and 2027 is allowed.
            run = await (await Get("year", "admin")).Set("year$YearList", "2026").Run();
            Assert.Equal("2026-12-31", run.Report["DateEnd"]);
            run = await (await Get("year", "admin")).Set("year$YearList", "2027").Run();
            Assert.Equal("2027-12-31", run.Report["DateEnd"]);
        }

        [Fact]
        public async Task YearPeriodStartKeepsYearAndPeriod()
        {
            var page = await Get("YearPeriodStart", "period-user");
            // Periods are listed as twelve entries, one per month.
            Assert.Equal(12, page.ListOptions("YearPeriodStart$PeriodList").Length);
            var run = await page.Set("YearPeriodStart$YearList", "2025").Set("YearPeriodStart$PeriodList", "11").Run();
            Assert.Equal("2025", run.Report["Year"]);
            Assert.Equal("11", run.Report["Period"]);

            var again = await Get("YearPeriodStart", "period-user");
            Assert.Equal("2025", again.Value("YearPeriodStart$YearList"));
            Assert.Equal("11", again.Value("YearPeriodStart$PeriodList"));
        }

        [Fact]
        public async Task YearPeriodStartStopsAfterTheLastReportingMonthWithoutAdmin()
        {
            // June 2026 is the last reporting month, so period 6 passes and period 7 fails for a
            // non-admin.
            var run = await (await Get("YearPeriodStart", "period-user")).Set("YearPeriodStart$YearList", "2026").Set("YearPeriodStart$PeriodList", "6").Run();
            Assert.Equal("6", run.Report["Period"]);
            run = await (await Get("YearPeriodStart", "period-user")).Set("YearPeriodStart$YearList", "2026").Set("YearPeriodStart$PeriodList", "7").Run();
            Assert.StartsWith(PastLastReportingDate, Assert.Single(run.Errors));
            run = await (await Get("YearPeriodStart", "admin")).Set("YearPeriodStart$YearList", "2026").Set("YearPeriodStart$PeriodList", "7").Run();
            Assert.Equal("7", run.Report["Period"]);
        }

        /// <summary>
        /// Compare 1 takes the month before the chosen one. For March 2024 that is February 2024,
        /// which ends on the 29th because 2024 is a leap year. Compare 2 takes the same month one
        /// year earlier, March 2023.
        /// </summary>
        [Theory]
        [InlineData("1", "2024-02-01", "2024-02-29")]
        [InlineData("2", "2023-03-01", "2023-03-31")]
        public async Task VarDateStartComparesWithLastMonthOrLastYear(string compare, string start2, string end2)
        {
            var page = await Get("VarDateStart", "variance-user");
            Assert.Equal(new[] { "1=Last month", "2=Last year" }, page.ListOptions("VarDateStart$CompareList"));
            Assert.Equal("1=January", page.ListOptions("VarDateStart$MonthList")[0]);
            var run = await page.Set("VarDateStart$YearList", "2024").Set("VarDateStart$MonthList", "3").Set("VarDateStart$CompareList", compare).Run();
            Assert.Equal("2024", run.Report["Year"]);
            Assert.Equal("3", run.Report["Month"]);
            Assert.Equal(compare, run.Report["Compare"]);
            Assert.Equal("2024-03-01", run.Report["VarDateStart"]);
            Assert.Equal("2024-03-31", run.Report["VarDateEnd"]);
            Assert.Equal(start2, run.Report["VarDateStart2"]);
            Assert.Equal(end2, run.Report["VarDateEnd2"]);

            var again = await Get("VarDateStart", "variance-user");
            Assert.Equal("2024", again.Value("VarDateStart$YearList"));
            Assert.Equal("3", again.Value("VarDateStart$MonthList"));
            Assert.Equal(compare, again.Value("VarDateStart$CompareList"));
        }

        [Fact]
        public async Task VarDateStartStopsAfterTheLastReportingMonthWithoutAdmin()
        {
            // July 2026 starts after the last reporting date, so a non-admin gets the error while
            // an admin gets the range starting 2026-07-01.
            var run = await (await Get("VarDateStart", "variance-user")).Set("VarDateStart$YearList", "2026").Set("VarDateStart$MonthList", "7").Run();
            Assert.StartsWith(PastLastReportingDate, Assert.Single(run.Errors));
            run = await (await Get("VarDateStart", "admin")).Set("VarDateStart$YearList", "2026").Set("VarDateStart$MonthList", "7").Run();
            Assert.Equal("2026-07-01", run.Report["VarDateStart"]);
        }
    }
}
