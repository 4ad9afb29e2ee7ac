/*
 * Tests drive the parameter page through form round trips: they load it with a list of parameter
 * names and a user, choose values, post a change, and run it to read what the report receives.
 * Choose posts the structure first, then the level, because each choice rebuilds the list after
 * it. Every test uses its own user name. UserProfile keeps one store per user name for the site's
 * life, so the choices of one test don't reach another. A later Get for the same user therefore
 * checks which choices were restored.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Parameters.Tests
{
    /// <summary>
    /// Structures in the data: Standard (Division 2, Department 4, Project 6) and Region (Region 3,
    /// Office 5); the lists are capped at the second level's length.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Posted names are the parameter's control ID, then "$", then the inner control.
        /// Default.aspx sets each control's ID to its parameter name, so both account lists are
        /// posted under AccountCodeStart.
        /// </summary>
        private const string Structure = "AccountCodeStructure$AccountCodeStructureList";
        private const string Level = "InvoiceLevel$AccountLevelList";
        private const string StartList = "AccountCodeStart$AccountStartList";
        private const string EndList = "AccountCodeStart$AccountEndList";

        /// <summary>
        /// These are the two query values the page reads: "parameters", split on commas in
        /// Page_Init, and "user", read by ReportPage.
        /// </summary>
        private static Task<Form> Get(string parameters, string user)
        {
            return Form.Get("parameters=" + parameters + "&user=" + user);
        }

        /// <summary>
        /// The whole chain for the user, with the structure and the level chosen as a user would.
        /// </summary>
        private static async Task<Form> Choose(string user, string structure, string level)
        {
            // All three parameters are loaded on one page, so each control can find the others
            // through ContainsReportParameter.
            var page = await Get("AccountCodeStructure,InvoiceLevel,AccountCodeStart", user);
            // The structure is posted only when it differs from the one shown, since the level
            // list depends on it.
            if (page.Value(Structure) != structure)
                page = await page.Set(Structure, structure).Post(Structure);
            // Only a change of the level posts it, so another level goes first where it is shown.
            if (page.Value(Level) == level)
                page = await page.Set(Level, page.OptionValues(Level).First(value => value != level)).Post(Level);
            // This last post selects the wanted level, so its change handler runs and rebuilds the
            // account lists for the test.
            return await page.Set(Level, level).Post(Level);
        }

        [Fact]
        public async Task AccountCodeStructureGivesTheChosenStructuresLevels()
        {
            var page = await Get("AccountCodeStructure", "structure-user");
            // Options are written as "value=text". Region comes before Standard because the
            // structure query sorts by name.
            Assert.Equal(new[] { "Region=Region", "Standard=Standard" }, page.ListOptions(Structure));
            page = await page.Set(Structure, "Region").Post(Structure);
            page = await page.Set(Structure, "Standard").Post(Structure);

            var run = await page.Run();
            Assert.Equal("Standard", run.Report["AccountCodeStructureName"]);
            Assert.Equal("2,4,6", run.Report["AccountCodeStructure"]);
            Assert.Equal("1", run.Report["AccountStart"]);
            // There are nine length slots and four name slots. Standard fills three of each:
            // lengths 2, 4 and 6 and Division, Department, Project. The rest are 0 or empty.
            Assert.Equal(new[] { "2", "4", "6", "0", "0", "0", "0", "0", "0" }, Enumerable.Range(1, 9).Select(i => run.Report["AccountLength" + i]));
            Assert.Equal(new[] { "Division", "Department", "Project", "" }, Enumerable.Range(1, 4).Select(i => run.Report["AccountName" + i]));
            // A fresh page for the same user shows Standard, the last structure posted.
            Assert.Equal("Standard", (await Get("AccountCodeStructure", "structure-user")).Value(Structure));
        }

        [Fact]
        public async Task AStructureChangeReloadsTheLevels()
        {
            var page = await Choose("chain-user", "Standard", "1,2,2,4,6,0,1");
            // Each level's text follows AccountCodeLevelFormat, as in "Division (2)".
            Assert.Equal(new[] { "1,2,2,4,6,0,1=Division (2)", "1,4,2,6,0,0,2=Department (4)", "1,6,4,0,0,0,3=Project (6)" }, page.ListOptions(Level));

            page = await page.Set(Structure, "Region").Post(Structure);
            Assert.Equal(new[] { "1,3,3,5,0,0,1=Region (3)", "1,5,3,0,0,0,2=Office (5)" }, page.ListOptions(Level));
        }

        [Fact]
        public async Task InvoiceLevelGivesTheChosenLevelAndIsRestored()
        {
            // The seven comma fields of "1,4,2,6,0,0,2" map in order to the values checked below:
            // AccountStart 1, AccountLength 4, SubTotalLength 2, AccountDrill1Length to
            // AccountDrill3Length 6, 0 and 0, and InvoiceLevel 2.
            var page = await Choose("level-user", "Standard", "1,4,2,6,0,0,2");
            var run = await page.Run();
            Assert.Equal("1", run.Report["AccountStart"]);
            Assert.Equal("4", run.Report["AccountLength"]);
            Assert.Equal("2", run.Report["SubTotalLength"]);
            Assert.Equal("6", run.Report["AccountDrill1Length"]);
            Assert.Equal("0", run.Report["AccountDrill2Length"]);
            Assert.Equal("0", run.Report["AccountDrill3Length"]);
            Assert.Equal("2", run.Report["InvoiceLevel"]);
            Assert.Equal("1,4,2,6,0,0,2", (await Get("InvoiceLevel", "level-user")).Value(Level));
        }

        [Fact]
        public async Task AProfileStructureThatTheDataLacksFallsBackToTheUsersOwn()
        {
            // Nothing else sets the structure of jsmith, whose own is Region.
            var page = await Get("InvoiceLevel", "jsmith");
            Assert.Equal(new[] { "1,3,3,5,0,0,1=Region (3)", "1,5,3,0,0,0,2=Office (5)" }, page.ListOptions(Level));
        }

        [Fact]
        public async Task ALevelChangeRebuildsTheAccountListsUpToTheSelectionLevel()
        {
            var page = await Choose("codes-user", "Standard", "1,2,2,4,6,0,1");
            Assert.Equal(new[] { "  ", "AA", "AB", "Custom" }, page.OptionValues(StartList));
            Assert.Equal(new[] { "AA", "AB", "ZZZ", "Custom" }, page.OptionValues(EndList));

            // The start choice is posted with the level change, so the next checks show it
            // survives the rebuild.
            page = await page.Set(StartList, "AB").Set(Level, "1,6,4,0,0,0,3").Post(Level);
            Assert.Equal(new[] { "      ", "AA", "AA10", "AA20", "AB", "AB10", "EUR", "Custom" }, page.OptionValues(StartList));
            Assert.Equal("AB", page.Value(StartList));
            // The end list is not kept. After the rebuild it selects its last code.
            Assert.Equal("ZZZZZZZ", page.Value(EndList));
        }

        [Fact]
        public async Task AccountCodeStartPadsTheEndAndRestoresTheCodes()
        {
            var page = await Choose("range-user", "Standard", "1,4,2,6,0,0,2");
            var run = await page.Set(StartList, "AA10").Set(EndList, "AB10").Run();
            Assert.Equal("AA10", run.Report["AccountCodeStart"]);
            // The end code is padded with "Z": "AB10" becomes "AB10Z", and "AB5" becomes "AB5ZZ"
            // below. Both end up five characters long.
            Assert.Equal("AB10Z", run.Report["AccountCodeEnd"]);
            // For listed codes the range display joins each code with its name. For custom text it
            // shows the codes alone, as in "AA15 - AB5".
            Assert.Equal("AA10 - Alpha Sales - AB10 - Beta Research", run.Report["ACRangeDisplay"]);

            var again = await Get("AccountCodeStart", "range-user");
            Assert.Equal("AA10", again.Value(StartList));
            Assert.Equal("AB10", again.Value(EndList));
            Assert.Contains("function OnClientTextChanged", (await again.Run()).Html);
        }

        [Fact]
        public async Task CustomTextIsUsedAndComesBackAsCustom()
        {
            var page = await Choose("custom-user", "Standard", "1,4,2,6,0,0,2");
            var run = await page.Set(StartList, "Custom").Set("AccountCodeStart$AccountStartText", "AA15")
                .Set(EndList, "Custom").Set("AccountCodeStart$AccountEndText", "AB5").Run();
            Assert.Equal("AA15", run.Report["AccountCodeStart"]);
            Assert.Equal("AB5ZZ", run.Report["AccountCodeEnd"]);
            Assert.Equal("AA15 - AB5", run.Report["ACRangeDisplay"]);

            var again = await Get("AccountCodeStart", "custom-user");
            // Custom codes come back with the list on Custom and the typed text restored in the
            // text boxes.
            Assert.Equal("Custom", again.Value(StartList));
            Assert.Equal("AA15", again.Value("AccountCodeStart$AccountStartText"));
            Assert.Equal("AB5", again.Value("AccountCodeStart$AccountEndText"));
        }
    }
}
