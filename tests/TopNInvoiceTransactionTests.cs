/*
 * Checks a parameter page that combines TopN, InvoiceNumber and TransactionType, driving it
 * through the Form helper. Each test loads the page for its own user name, sets fields, runs it,
 * and reads back the report values. Loading again as the same user shows the values from that
 * user's most recent run.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Parameters.Tests
{
    public class TopNInvoiceTransactionTests
    {
        /// <summary>
        /// The query ends in "user=" so each test appends its own name, which keeps one test's
        /// restored choices out of another.
        /// </summary>
        private const string Query = "parameters=TopN,InvoiceNumber,TransactionType&user=";

        [Fact]
        public async Task RunListsTheChoicesAndANewLoadRestoresThem()
        {
            var page = await Form.Get(Query + "topn-restore");
            Assert.Equal("10", page.Value("TopN$TextBoxTopN"));
            Assert.Equal(new[] { "A=All", "M=Miscellaneous", "R=Recurring", "C=Credit" }, page.ListOptions("TransactionType$TransactionTypeList"));

            page.Set("TopN$TextBoxTopN", "7").Set("InvoiceNumber$InvoiceNumberTextBox", "INV-42").Set("TransactionType$TransactionTypeList", "R");
            var run = await page.Run();
            Assert.Equal("7", run.Report["TopN"]);
            Assert.Equal("INV-42", run.Report["InvoiceNumber"]);
            Assert.Equal("R", run.Report["TransactionType"]);

            // The second run is submitted from the first run's result page rather than from a
            // fresh load.
            var second = await run.Set("TopN$TextBoxTopN", "3").Run();
            // Takes the inner HTML of the ReportValues list so that its items can be counted. With
            // TopN set to 3, exactly three items are expected.
            string list = Regex.Match(second.Html, @"<ul id=""ReportValues"">(.*?)</ul>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Equal(3, Regex.Matches(list, "<li>").Count);
            Assert.Equal("3", second.Report["TopN"]);

            // A fresh load returns the second run's TopN of 3, not the first run's 7. The other
            // fields keep the values set before the first run.
            var again = await Form.Get(Query + "topn-restore");
            Assert.Equal("3", again.Value("TopN$TextBoxTopN"));
            Assert.Equal("INV-42", again.Value("InvoiceNumber$InvoiceNumberTextBox"));
            Assert.Equal("R", again.Value("TransactionType$TransactionTypeList"));
        }

        /// <summary>
        /// A non-number, a value below 1 and a value above 10 all take the same fallback of 10.
        /// </summary>
        [Theory]
        [InlineData("abc")]
        [InlineData("0")]
        [InlineData("11")]
        public async Task TopNOutsideOneToTenGivesTen(string text)
        {
            var page = await Form.Get(Query + "topn-fallback");
            var run = await page.Set("TopN$TextBoxTopN", text).Run();
            Assert.Equal("10", run.Report["TopN"]);
        }
    }
}
