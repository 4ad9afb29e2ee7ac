/*
 * Drives the page's DateStart control through Form and checks the results under a stored user
 * profile. Each test posts the range list and the two date boxes with Run, then loads the page
 * again as the same user to see what the site restored. Later loads depend on what an earlier Run
 * saved, so the order Get, Set, Run, Get matters within a test.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Parameters.Tests
{
    /// <summary>
    /// The site's last reporting date is 2026-06-30 and its periods are the months of 2024 to 2030.
    /// </summary>
    public class DateTests
    {
        /// <summary>
        /// These are the exact posted names of the range list and of the start and end text boxes
        /// inside their popups; Set and Value match them exactly.
        /// </summary>
        private const string Range = "DateStart$RangeDropdown";
        private const string Start = "DateStart$DatePopupStart$DateTextBox";
        private const string End = "DateStart$DatePopupEnd$DateTextBox";

        /// <summary>
        /// The user value picks the stored profile, so tests that share a user see each other's
        /// saved choices.
        /// </summary>
        private static Task<Form> Get(string user)
        {
            return Form.Get("parameters=DateStart&user=" + user);
        }

        /// <summary>
        /// The value of the range list's item for a keyword, "start||end||keyword".
        /// </summary>
        private static string Item(Form page, string keyword)
        {
            // Single throws unless exactly one option ends with "||" plus the keyword, so a
            // missing or repeated keyword fails the test here.
            return page.OptionValues(Range).Single(value => value.EndsWith("||" + keyword));
        }

        private static DateTime Date(string text)
        {
            // The invariant culture reads the text month first, matching how the tests type dates
            // such as "01/15/2025".
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        [Fact]
        public async Task DateStartGivesAndRestoresCustomDates()
        {
            var page = await Get("date-user");
            // Custom is selected before the dates are typed, and the typed dates are then expected
            // as the reported DateStart and DateEnd.
            var run = await page.Set(Range, Item(page, "Custom")).Set(Start, "01/15/2025").Set(End, "02/20/2025").Run();
            Assert.Equal(new DateTime(2025, 1, 15), Date(run.Report["DateStart"]));
            Assert.Equal(new DateTime(2025, 2, 20), Date(run.Report["DateEnd"]));

            // A fresh GET as the same user shows what the profile kept: the Custom item and both
            // typed dates.
            var again = await Get("date-user");
            Assert.EndsWith("||Custom", again.Value(Range));
            Assert.Equal(new DateTime(2025, 1, 15), Date(again.Value(Start)));
            Assert.Equal(new DateTime(2025, 2, 20), Date(again.Value(End)));
        }

        [Theory]
        [InlineData("PREYEAR")]
        [InlineData("ALL")]
        [InlineData("PREPERIOD")]
        public async Task ANewLoadRecomputesAKeywordsDates(string keyword)
        {
            // Expected dates come from today's date. PREYEAR is the whole previous year. ALL runs
            // from 2024-01-01 to 31 December of this year. PREPERIOD is last month: for today
            // 2025-03-10, month is 2025-02-01 and the end is 2025-03-01 minus one day, 2025-02-28.
            DateTime today = DateTime.Today;
            DateTime month = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
            var expected = keyword == "PREYEAR" ? new[] { new DateTime(today.Year - 1, 1, 1), new DateTime(today.Year - 1, 12, 31) }
                : keyword == "ALL" ? new[] { new DateTime(2024, 1, 1), new DateTime(today.Year, 12, 31) }
                : new[] { month, month.AddMonths(1).AddDays(-1) };

            var page = await Get("keyword-user");
            // The typed dates lie outside every keyword's range, so matching values after the
            // reload show the site recomputed them from the stored keyword.
            await page.Set(Range, Item(page, keyword)).Set(Start, "01/01/2000").Set(End, "01/02/2000").Run();
            var again = await Get("keyword-user");
            Assert.EndsWith("||" + keyword, again.Value(Range));
            Assert.Equal(expected, new[] { Date(again.Value(Start)), Date(again.Value(End)) });
        }

        [Fact]
        public async Task PickingADaySwitchesToCustomAndAMonthChangeSavesNothing()
        {
            // This is the start popup's calendar. Its postback argument is either a day number or
            // a V-prefixed value taken from the page.
            const string Calendar = "DateStart$DatePopupStart$DateCalendar";
            var page = await Get("calendar-user");
            // Storing PREYEAR first lets the test see the list switch to Custom once a day is
            // picked.
            await page.Set(Range, Item(page, "PREYEAR")).Run();
            // Posting the calendar button with its value "..." opens the popup so the calendar can
            // then be posted.
            page = await (await Get("calendar-user")).Post("DateStart$DatePopupStart$CalendarButton", "...");
            // The calendar's day argument counts days from 2000-01-01. If today is in 2026, the
            // target is 2025-01-10, which is 9132 days to 2025-01-01 plus 9, giving 9141.
            int day = (new DateTime(DateTime.Today.Year - 1, 1, 10) - new DateTime(2000, 1, 1)).Days;
            // A null button value makes Post send the calendar as __EVENTTARGET and the day as
            // __EVENTARGUMENT.
            page = await page.Post(Calendar, null, day.ToString());
            Assert.EndsWith("||Custom", page.Value(Range));
            Assert.Equal(new DateTime(DateTime.Today.Year - 1, 1, 10), Date(page.Value(Start)));

            // The popup is reopened so the page renders the calendar's month links again.
            page = await page.Post("DateStart$DatePopupStart$CalendarButton", "...");
            // This takes the first V argument in the calendar's postback script. Groups[1] is
            // empty when nothing matches.
            string otherMonth = Regex.Match(page.Html, @"DateCalendar','(V\d+)'").Groups[1].Value;
            // The start box is changed before the month post, yet the reload is expected to show
            // the picked day, so neither the month change nor the typed text was stored.
            await page.Set(Start, "01/20/2000").Post(Calendar, null, otherMonth);
            Assert.Equal(new DateTime(DateTime.Today.Year - 1, 1, 10), Date((await Get("calendar-user")).Value(Start)));
        }

        /// <summary>
        /// Each case gives a user, the typed dates and the expected start of an error message; null
        /// means no error. Only admin may go past the last reporting date, while both users hit the
        /// lower bound.
        /// </summary>
        [Theory]
        [InlineData("date-user", "03/01/2025", "02/01/2025", "The start date must not be after the end date.")]
        [InlineData("date-user", "", "02/01/2025", "Invalid date")]
        [InlineData("date-user", "03/01/2025", "x", "Invalid date")]
        [InlineData("date-user", "01/01/1899", "02/01/2025", "The date must not be before ")]
        [InlineData("admin", "01/01/1899", "02/01/2025", "The date must not be before ")]
        [InlineData("date-user", "07/01/2026", "07/31/2026", "The date must not be after the last reporting date")]
        [InlineData("admin", "07/01/2026", "07/31/2026", null)]
        public async Task DateStartValidatesTheRange(string user, string start, string end, string error)
        {
            var page = await Get(user);
            var run = await page.Set(Range, Item(page, "Custom")).Set(Start, start).Set(End, end).Run();
            // Without an error, the run must report the typed end date. With an error, the report
            // list is empty and some summary line must start with the expected text; any text
            // after that prefix is not checked.
            if (error == null)
            {
                Assert.Empty(run.Errors);
                Assert.Equal(new DateTime(2026, 7, 31), Date(run.Report["DateEnd"]));
            }
            else
            {
                Assert.Empty(run.Report);
                Assert.Contains(run.Errors, message => message.StartsWith(error));
            }
        }
    }
}
