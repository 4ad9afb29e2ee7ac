/*
 * Loads the page for one generic report parameter at a time under one shared user. Each test posts
 * a value through the control rendered for that kind of parameter, then checks the reported value
 * and what a fresh load restores. Because every test here uses the same user, a stored value
 * carries over between tests of the same parameter.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xunit;

namespace Parameters.Tests
{
    /// <summary>
    /// The generic report parameters of the data, one of each kind; Currency defaults to USD.
    /// </summary>
    public class GenericParameterTests
    {
        /// <summary>
        /// The name is both the parameters query value and the prefix of the control's field names,
        /// as in "Currency$ParameterDropDown".
        /// </summary>
        private static Task<Form> Get(string name)
        {
            return Form.Get("parameters=" + name + "&user=generic-user");
        }

        [Fact]
        public async Task ADateGivesTheDatePopupAndIsRestored()
        {
            var run = await (await Get("ReportDate")).Set("ReportDate$ParameterDatePopup$DateTextBox", "03/15/2025").Run();
            Assert.Equal(new DateTime(2025, 3, 15), DateTime.Parse(run.Report["ReportDate"], CultureInfo.InvariantCulture));
            var again = await Get("ReportDate");
            Assert.Equal(new DateTime(2025, 3, 15), DateTime.Parse(again.Value("ReportDate$ParameterDatePopup$DateTextBox"), CultureInfo.InvariantCulture));
        }

        [Theory]
        [InlineData("IncludeCredits", "ParameterDropDown", "False")]
        [InlineData("Currency", "ParameterDropDown", "GBP")]
        [InlineData("Regions", "ParameterListBox", "N,E")]
        [InlineData("Threshold", "ParameterTextBox", "2.5")]
        [InlineData("MaxRows", "ParameterTextBox", "25")]
        [InlineData("Title", "ParameterTextBox", "Quarterly report")]
        [InlineData("Projects", "ParameterTextBox", "P-100")]
        public async Task EachKindGivesItsValuesAndIsRestored(string name, string control, string values)
        {
            // A comma-separated case is split into several posted values, so Regions posts N and E
            // as two list box selections. The report is expected to join them with commas as
            // "N,E", and the reload to select both.
            var run = await (await Get(name)).Set(name + "$" + control, values.Split(',')).Run();
            Assert.Equal(values, run.Report[name]);
            Assert.Equal(values.Split(','), (await Get(name)).Values(name + "$" + control));
        }

        [Fact]
        public async Task BooleanAndListsOfferTheirItems()
        {
            Assert.Equal(new[] { "True=Yes", "False=No" }, (await Get("IncludeCredits")).ListOptions("IncludeCredits$ParameterDropDown"));
            Assert.Equal(new[] { "N=North", "S=South", "E=East", "W=West" }, (await Get("Regions")).ListOptions("Regions$ParameterListBox"));
        }

        [Theory]
        [InlineData("Threshold", "abc")]
        [InlineData("MaxRows", "2.5")]
        [InlineData("Projects", ",")]
        public async Task TextThatGivesNoValueIsNotRestored(string name, string text)
        {
            await (await Get(name)).Set(name + "$ParameterTextBox", text).Run();
            // Text that gives no value of the parameter's kind is expected back empty after a
            // reload. Examples are "abc" for Threshold, "2.5" for MaxRows, or a lone comma for
            // Projects.
            Assert.Equal("", (await Get(name)).Value(name + "$ParameterTextBox"));
        }

        [Fact]
        public async Task TheDefaultIsShownWhileNothingIsStored()
        {
            // This separate user has nothing stored, so the single list shows the USD default and
            // the list box selects nothing.
            var page = await Form.Get("parameters=Currency,Regions&user=generic-default");
            Assert.Equal("USD", page.Value("Currency$ParameterDropDown"));
            Assert.Empty(page.Values("Regions$ParameterListBox"));
        }
    }
}
