/*
 * Exercises the identifier, rate code and rate group controls against the fixed data in the
 * summary, all under one profile user. Each test reads the offered options from the rendered
 * lists, posts a choice with Run, checks the reported values and names, and reloads to see the
 * choice restored. Some controls take context from extra query values such as RateCode or
 * RateGroupNumber. The RateGroup4DetRpts identifier list is refreshed by an AutoPostBack post of
 * its group list.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Parameters.Tests
{
    /// <summary>
    /// Data: identifiers 1 to 5; STANDARD rates CPUHRS (1, 2, 3), DISKGB (2, 4), JOBS (3, 5),
    /// MEMGB (2, 3) and TAPEGB (none); group 1 has CPUHRS, GOLDCPU, JOBS and MEMGB, group 2 DISKGB
    /// and TAPEGB, group 3 no rates.
    /// </summary>
    public class IdentifierRateTests
    {
        /// <summary>
        /// Callers pass the parameters part plus any extra query values, and the user is appended
        /// last.
        /// </summary>
        private static Task<Form> Get(string query)
        {
            return Form.Get(query + "&user=identifier-rates");
        }

        [Fact]
        public async Task AllIdent1RequiresARealFirstIdentifierAndOffersNotUsedForTheOthers()
        {
            var page = await Get("parameters=AllIdent1");
            // The first identifier list offers only real identifiers, while later lists, such as
            // the fifth here, begin with a "0=Not used" entry.
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, page.OptionValues("AllIdent1$AllIdent1List"));
            Assert.Equal("0=Not used", page.ListOptions("AllIdent1$AllIdent5List")[0]);

            var run = await page.Set("AllIdent1$AllIdent1List", "3").Set("AllIdent1$AllIdent2List", "4").Set("AllIdent1$AllIdent5List", "0").Run();
            // Lists three and four are not set here and post whatever the page selected or their
            // first option. The report is expected to show 0 for them, the same as for the fifth,
            // which is set to 0.
            Assert.Equal(new[] { "3", "4", "0", "0", "0" }, Enumerable.Range(1, 5).Select(i => run.Report["AllIdent" + i]));
            var again = await Get("parameters=AllIdent1");
            Assert.Equal("3", again.Value("AllIdent1$AllIdent1List"));
            Assert.Equal("4", again.Value("AllIdent1$AllIdent2List"));
        }

        [Fact]
        public async Task Ident1OffersTheRateCodesIdentifiersAfterTheDates()
        {
            var page = await Get("parameters=Ident1&RateCode=CPUHRS");
            // For CPUHRS, whose identifiers are 1, 2 and 3, both lists put 998 and 999 first, and
            // the second list also starts with 0. The report then names each pick, for example 999
            // as "Usage dates".
            Assert.Equal(new[] { "998", "999", "1", "2", "3" }, page.OptionValues("Ident1$Ident1List"));
            Assert.Equal(new[] { "0", "998", "999", "1", "2", "3" }, page.OptionValues("Ident1$Ident2List"));

            var run = await page.Set("Ident1$Ident1List", "2").Set("Ident1$Ident2List", "999").Run();
            Assert.Equal("2", run.Report["Ident1"]);
            Assert.Equal("Server", run.Report["IdentName1"]);
            Assert.Equal("999", run.Report["Ident2"]);
            Assert.Equal("Usage dates", run.Report["IdentName2"]);
            // The fifth name is expected to read Optional even though that list was left alone.
            Assert.Equal("Optional", run.Report["IdentName5"]);
            Assert.Equal("2", (await Get("parameters=Ident1&RateCode=CPUHRS")).Value("Ident1$Ident1List"));
        }

        [Theory]
        [InlineData("&RateCode=TAPEGB", true)]
        [InlineData("", false)]
        public async Task Ident1WithoutIdentifiersReportsEmptyValues(string rateCode, bool message)
        {
            // TAPEGB has no identifiers, so the message replaces the list. Without RateCode, the
            // list is rendered and no message is shown. Either way, Run is expected to report
            // Ident1 and IdentName5 as empty strings.
            var page = await Get("parameters=Ident1" + rateCode);
            Assert.Equal(message, page.Html.Contains("There are no identifiers for this selection."));
            Assert.Equal(message, !page.Html.Contains("Ident1$Ident1List"));
            var run = await page.Run();
            Assert.Equal("", run.Report["Ident1"]);
            Assert.Equal("", run.Report["IdentName5"]);
        }

        [Fact]
        public async Task IdentNumberOffersTheRateGroupsIdentifiersAndRequiresOne()
        {
            // A non-numeric RateGroupNumber is expected to offer all five identifiers. Group 2
            // narrows them to 2 and 4, the identifiers of its DISKGB rates, since TAPEGB has none.
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, (await Get("parameters=IdentNumber&RateGroupNumber=x")).OptionValues("IdentNumber$IdentifierList"));
            var page = await Get("parameters=IdentNumber&RateGroupNumber=2");
            Assert.Equal(new[] { "2", "4" }, page.OptionValues("IdentNumber$IdentifierList"));
            var run = await page.Set("IdentNumber$IdentifierList", "4").Run();
            Assert.Equal("4", run.Report["IdentNumber"]);
            Assert.Equal("4", (await Get("parameters=IdentNumber&RateGroupNumber=2")).Value("IdentNumber$IdentifierList"));

            // Group 3 has no rates and therefore no identifiers. Run then fails with that single
            // message and reports nothing.
            run = await (await Get("parameters=IdentNumber&RateGroupNumber=3")).Run();
            Assert.Empty(run.Report);
            Assert.Equal(new[] { "There are no identifiers for this selection." }, run.Errors);
        }

        [Fact]
        public async Task RateCodeOffersStandardRatesWithIdentifiers()
        {
            var page = await Get("parameters=RateCode");
            // TAPEGB has no identifiers and is not offered. Each option's text is the code, " - "
            // and its description.
            Assert.Equal(new[] { "CPUHRS=CPUHRS - CPU hours", "DISKGB=DISKGB - Disk GB days", "JOBS=JOBS - Jobs run", "MEMGB=MEMGB - Memory GB hours" },
                page.ListOptions("RateCode$RateCodeList"));
            var run = await page.Set("RateCode$RateCodeList", "JOBS").Run();
            Assert.Equal("JOBS", run.Report["RateCode"]);
            Assert.Equal("JOBS", (await Get("parameters=RateCode")).Value("RateCode$RateCodeList"));
        }

        [Fact]
        public async Task RateCodeS1OffersNotUsedAfterTheFirst()
        {
            var page = await Get("parameters=RateCodeS1");
            Assert.Equal(new[] { "CPUHRS", "DISKGB", "JOBS", "MEMGB" }, page.OptionValues("RateCodeS1$RateCode1List"));
            Assert.Equal("0=Not used", page.ListOptions("RateCodeS1$RateCode4List")[0]);
            var run = await page.Set("RateCodeS1$RateCode1List", "MEMGB").Set("RateCodeS1$RateCode2List", "DISKGB").Run();
            // This follows the AllIdent1 pattern, with "0" reported for lists three to five.
            Assert.Equal(new[] { "MEMGB", "DISKGB", "0", "0", "0" }, Enumerable.Range(1, 5).Select(i => run.Report["RateCodeS" + i]));
            Assert.Equal("DISKGB", (await Get("parameters=RateCodeS1")).Value("RateCodeS1$RateCode2List"));
        }

        [Fact]
        public async Task RateGroupOffersTheGroupsThatHaveRates()
        {
            var page = await Get("parameters=RateGroup");
            // Group 3 has no rates and so is not offered.
            Assert.Equal(new[] { "1=Server usage", "2=Storage" }, page.ListOptions("RateGroup$RateGroupList"));
            var run = await page.Set("RateGroup$RateGroupList", "2").Run();
            Assert.Equal("2", run.Report["RateGroup"]);
            Assert.Equal("2", (await Get("parameters=RateGroup")).Value("RateGroup$RateGroupList"));
        }

        [Fact]
        public async Task RateGroup4DetRptsGivesTheGroupsRates()
        {
            var page = await Get("parameters=RateGroup4DetRpts");
            Assert.DoesNotContain("RateGroup4DetRpts$IdentifierList", page.Html);
            var run = await page.Set("RateGroup4DetRpts$RateGroupList", "1").Run();
            Assert.Equal("Server usage", run.Report["GroupTitle"]);
            // Group 1's four rate codes fill the first four of eight slots. Unused slots report a
            // single space as their code and 0 as their decimal places.
            Assert.Equal(new[] { "CPUHRS", "GOLDCPU", "JOBS", "MEMGB", " ", " ", " ", " " }, Enumerable.Range(1, 8).Select(i => run.Report["RateCode" + i]));
            Assert.Equal(new[] { "2", "2", "0", "2", "0", "0", "0", "0" }, Enumerable.Range(1, 8).Select(i => run.Report["DecimalPlace" + i]));
            // Without Identifier in the query, no identifier list is rendered and Identifier is
            // reported empty.
            Assert.Equal("", run.Report["Identifier"]);
        }

        [Fact]
        public async Task RateGroup4DetRptsReloadsTheIdentifiersOnAGroupChange()
        {
            const string Group = "RateGroup4DetRpts$RateGroupList";
            var page = await Get("parameters=RateGroup4DetRpts,Identifier");
            // The group restored from earlier runs may not be 1, so the test selects 1 and posts
            // the list as an AutoPostBack before checking the identifiers.
            if (page.Value(Group) != "1")
                page = await page.Set(Group, "1").Post(Group);
            // This matches the union of group 1's STANDARD identifiers: CPUHRS 1, 2, 3, JOBS 3, 5
            // and MEMGB 2, 3 give 1, 2, 3, 5.
            Assert.Equal(new[] { "1", "2", "3", "5" }, page.OptionValues("RateGroup4DetRpts$IdentifierList"));

            // Posting the list again after choosing group 2 replaces the identifiers with 2 and 4,
            // DISKGB's identifiers.
            page = await page.Set(Group, "2").Post(Group);
            Assert.Equal(new[] { "2", "4" }, page.OptionValues("RateGroup4DetRpts$IdentifierList"));
            var run = await page.Set("RateGroup4DetRpts$IdentifierList", "4").Run();
            Assert.Equal("4", run.Report["Identifier"]);
            Assert.Equal("Storage", run.Report["GroupTitle"]);
            Assert.Equal("DISKGB", run.Report["RateCode1"]);

            // Both the group and the identifier are expected back after a fresh load.
            var again = await Get("parameters=RateGroup4DetRpts,Identifier");
            Assert.Equal("2", again.Value(Group));
            Assert.Equal("4", again.Value("RateGroup4DetRpts$IdentifierList"));
        }

        [Fact]
        public async Task DetailLoadTrackingKeepsTheChosenEntry()
        {
            var page = await Get("parameters=DetailLoadTracking");
            Assert.Equal(new[] { "101", "102", "103" }, page.OptionValues("DetailLoadTracking$DetailLoadTrackingList"));
            // Only the start of the second option's text is checked, with the entry number
            // repeated as its first word.
            Assert.StartsWith("102=102 WINDISK ", page.ListOptions("DetailLoadTracking$DetailLoadTrackingList")[1]);
            var run = await page.Set("DetailLoadTracking$DetailLoadTrackingList", "103").Run();
            Assert.Equal("103", run.Report["DetailLoadTracking"]);
            Assert.Equal("103", (await Get("parameters=DetailLoadTracking")).Value("DetailLoadTracking$DetailLoadTrackingList"));
        }
    }
}
