/*
 * Covers controls that report plain values: a check box, a graph kind list, and two start and end
 * text pairs. Each test runs a value and then reloads to check what was kept. All use one profile
 * user except the graph-default case, which stores its entry under its own user.
 */
using System.Threading.Tasks;
using Xunit;

namespace Parameters.Tests
{
    public class SimpleValueTests
    {
        private static Task<Form> Get(string parameters)
        {
            return Form.Get("parameters=" + parameters + "&user=simple-values");
        }

        [Fact]
        public async Task DateDrilldownKeepsTheCheckBox()
        {
            // A checked box posts "on" and reports True. Setting null drops the field as an
            // unchecked box, which reports False and reloads with no value at all.
            var run = await (await Get("DateDrilldown")).Set("DateDrilldown$DateDrillDownCheckBox", "on").Run();
            Assert.Equal("True", run.Report["DateDrillDown"]);
            Assert.Equal("on", (await Get("DateDrilldown")).Value("DateDrilldown$DateDrillDownCheckBox"));

            run = await (await Get("DateDrilldown")).Set("DateDrilldown$DateDrillDownCheckBox", null).Run();
            Assert.Equal("False", run.Report["DateDrillDown"]);
            Assert.Null((await Get("DateDrilldown")).Value("DateDrilldown$DateDrillDownCheckBox"));
        }

        [Fact]
        public async Task GraphKeepsTheChosenKind()
        {
            var page = await Get("Graph");
            // Only the number of graph kinds is checked, not their names.
            Assert.Equal(4, page.ListOptions("Graph$GraphList").Length);
            var run = await page.Set("Graph$GraphList", "Pie").Run();
            Assert.Equal("Pie", run.Report["Graph"]);
            Assert.Equal("Pie", (await Get("Graph")).Value("Graph$GraphList"));
        }

        [Fact]
        public async Task GraphKeepsTheMarkupDefaultForAStoredValueThatMatchesNoKind()
        {
            // DetailLoadTracking stores its choice in the same profile entry.
            var page = await Form.Get("parameters=DetailLoadTracking&user=graph-unknown");
            // Storing 102 through DetailLoadTracking leaves an entry that names no graph kind, so
            // the Graph list is expected to keep its markup default, Bar.
            await page.Set("DetailLoadTracking$DetailLoadTrackingList", "102").Run();
            Assert.Equal("Bar", (await Form.Get("parameters=Graph&user=graph-unknown")).Value("Graph$GraphList"));
        }

        /// <summary>
        /// The reported end is padded with Z to one longer than the reported start. An empty start
        /// reports a single space, so the end becomes "ZZ". For "AB" with an empty end, the end
        /// becomes "ZZZ", three characters.
        /// </summary>
        [Theory]
        [InlineData("AB", "AB", "AB", "ABZ")]
        [InlineData("AB", "", "AB", "ZZZ")]
        [InlineData("", "", " ", "ZZ")]
        public async Task StartValuePadsTheEndOneLongerThanTheStart(string start, string end, string reportedStart, string reportedEnd)
        {
            var page = await Get("StartValue");
            var run = await page.Set("StartValue$StartValueTextBox", start).Set("StartValue$EndValueTextBox", end).Run();
            Assert.Equal(reportedStart, run.Report["StartValue"]);
            Assert.Equal(reportedEnd, run.Report["EndValue"]);

            var again = await Get("StartValue");
            Assert.Equal(start, again.Value("StartValue$StartValueTextBox"));
            Assert.Equal(end, again.Value("StartValue$EndValueTextBox"));
        }

        /// <summary>
        /// The padding works the same way here, but an empty start stays empty. "T10" pads the end
        /// "T1" to "T1ZZ", four characters, and an empty start gives "Z".
        /// </summary>
        [Theory]
        [InlineData("T10", "T1", "T10", "T1ZZ")]
        [InlineData("", "", "", "Z")]
        public async Task TransIDStartPadsTheEndAndKeepsAnEmptyStart(string start, string end, string reportedStart, string reportedEnd)
        {
            var page = await Get("TransIDStart");
            var run = await page.Set("TransIDStart$StartValueTextBox", start).Set("TransIDStart$EndValueTextBox", end).Run();
            Assert.Equal(reportedStart, run.Report["TransIDStart"]);
            Assert.Equal(reportedEnd, run.Report["TransIDEnd"]);
            // Only the end box is checked after the reload.
            Assert.Equal(end, (await Get("TransIDStart")).Value("TransIDStart$EndValueTextBox"));
        }
    }
}
