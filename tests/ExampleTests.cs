/*
 * Checks the page's index and how it treats names in the parameters query. Without parameters it
 * lists one link per parameter, and a name with neither a control nor a report parameter adds
 * nothing to a run.
 */
using System.Threading.Tasks;
using Xunit;

namespace Parameters.Tests
{
    public class ExampleTests
    {
        [Fact]
        public async Task WithoutParametersListsALinkPerControlAndReportParameter()
        {
            var page = await Form.Get("");
            Assert.Contains(@"<a href=""Default.aspx?parameters=TopN"">TopN</a>", page.Html);
            Assert.Contains(@"<a href=""Default.aspx?parameters=Currency"">Currency</a>", page.Html);
            Assert.DoesNotContain("parameters=DatePopup", page.Html);
        }

        [Fact]
        public async Task ANameWithNoControlAndNoReportParameterLoadsNothing()
        {
            // Identifier is such a name in this request, so only TopN is expected among the
            // reported keys.
            var page = await Form.Get("parameters=Identifier,TopN&user=example");
            var run = await page.Run();
            Assert.Equal(new[] { "TopN" }, run.Report.Keys);
        }
    }
}
