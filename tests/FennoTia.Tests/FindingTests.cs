/*
 * Drives the finding pages of the running site through one SiteClient session. It posts form
 * fields the way the browser's script does, and reads replies where "$" means success and an error
 * text ends with its cause. Most tests make a fresh project with EntryTests.NewProject, which
 * becomes that session's project, and record findings on entries 101 and 102 through _Save. They
 * then read the findings back through _Summary, whose first table holds observations and whose
 * second holds recommendations. Read-only cases run on a second SiteClient so the main session
 * keeps its editable project. The canned-text tests work on tile 108 and clear its rows in the
 * database first.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using GALTAVO.Framework.DataAccess;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// Findings on a project's entries over HTTP as the browser's script calls them: record, edit,
    /// delete, reorder and summarise them, and their canned texts.
    /// </summary>
    public class FindingTests
    {
        /// <summary>
        /// Tail of the reply to a request that leaves out an id or carries a malformed value; tests
        /// match it with EndsWith because the reply's lead names the action that failed.
        /// </summary>
        private const string Improper = "The error is as follows:\n\nAn improper request was detected.";

        /// <summary>
        /// One session for the whole test; a project created through it becomes its current
        /// project, which later posts rely on.
        /// </summary>
        private readonly SiteClient _Client = new SiteClient();

        /// <summary>
        /// Creates a finding when iFindingId is -1 and edits that finding otherwise; an edit
        /// replaces every field, so a recommendation left at its default comes back empty, as the
        /// first test shows.
        /// </summary>
        private SiteResponse _Save(int iProjectId, int iTileId, int iFindingId, string sCode, string sDescription, string sRecommendation = "")
        {
            return _Client.Post("AJAX/Finding/Save.aspx", "Hidden:Finding:ProjectId", iProjectId.ToString(), "Hidden:Finding:TileId", iTileId.ToString(),
                "Hidden:Finding:FindingId", iFindingId.ToString(), "Hidden:Finding:TypeCode", sCode,
                "Editable:Finding:Description", sDescription, "Editable:Finding:Recommendation", sRecommendation);
        }

        /// <summary>The observations and the recommendations of a project (iTileId -1) or an entry.</summary>
        private List<List<Dictionary<string, string>>> _Summary(int iProjectId, int iTileId)
        {
            // Each inner list is one table of the reply, as rows mapping column names to values;
            // index 0 is read as observations and index 1 as recommendations.
            return EntryTests.Tables(_Client.Post("AJAX/Finding/Load_Summary.aspx", "ProjectId", iProjectId.ToString(), "TileId", iTileId.ToString()));
        }

        [Fact]
        public void FindingIsRecordedLoadedAndEdited()
        {
            int iProjectId = EntryTests.NewProject(_Client);

            // The -1 id makes a new finding, and the reply "$" means it was saved.
            Assert.Equal("$", _Save(iProjectId, 101, -1, "A", " Hull cracked", "Repair before use").Text);
            // Assert.Single both checks that the entry now has exactly one observation and hands
            // back its row, whose id the edit and load below use.
            string sFindingId = Assert.Single(_Summary(iProjectId, 101)[0])["finding_id"];
            // Same id, so this edit overwrites the code and description and, by leaving the
            // recommendation at "", clears it.
            Assert.Equal("$", _Save(iProjectId, 101, int.Parse(sFindingId), "B", "Hull scratched").Text);
            Dictionary<string, string> oFinding = Assert.Single(EntryTests.Tables(_Client.Post("AJAX/Finding/Load.aspx",
                "ProjectId", iProjectId.ToString(), "TileId", "101", "FindingId", sFindingId, "Node", "4"))[0]);

            // The loaded row carries the edited values, the cleared recommendation and the name of
            // entry 101.
            Assert.Equal("B", oFinding["finding_code"]);
            Assert.Equal("Hull scratched", oFinding["finding_description"]);
            Assert.Equal("", oFinding["finding_recommendation"]);
            Assert.Equal("Manufacturer", oFinding["tile"]);
        }

        [Fact]
        public void FindingChangesNeedIdsACodeAndAnEditableProject()
        {
            int iProjectId = EntryTests.NewProject(_Client);
            // Made on its own client so that the main session's current project stays the editable
            // one; true asks NewProject for a read-only project.
            int iReadOnlyId = EntryTests.NewProject(new SiteClient(), true);

            // Each of these five requests leaves out an id its page needs: tile and finding on
            // save, tile on load, finding on delete, and project on reorder and summary.
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Save.aspx", "Hidden:Finding:ProjectId", iProjectId.ToString(), "Hidden:Finding:TypeCode", "A").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Load.aspx", "ProjectId", iProjectId.ToString(), "FindingId", "1").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Delete.aspx", "ProjectId", iProjectId.ToString(), "TileId", "101").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Set_Order.aspx", "Order", "1|2").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Load_Summary.aspx", "TileId", "101").Text);
            // A well-formed request whose code is outside A, B and C gets its own message rather
            // than the improper-request one.
            Assert.EndsWith("The finding code must be A, B or C.", _Save(iProjectId, 101, -1, "D", "Hull cracked").Text);
            // The full text is checked here: a "!" lead, the action that failed, then the cause.
            Assert.Equal("!An error occurred when attempting to save the finding.\n\nThe error is as follows:\n\nThe project is read-only.",
                _Save(iReadOnlyId, 101, -1, "A", "Hull cracked").Text);
            // Reordering is refused on a read-only project too; only the cause is checked.
            Assert.Contains("The project is read-only.", _Client.Post("AJAX/Finding/Set_Order.aspx", "ProjectId", iReadOnlyId.ToString(), "Order", "1").Text);
        }

        [Fact]
        public void FindingIsDeleted()
        {
            int iProjectId = EntryTests.NewProject(_Client);
            // Two findings on one entry, so the delete can be seen to remove just one.
            _Save(iProjectId, 101, -1, "A", "Hull cracked");
            _Save(iProjectId, 101, -1, "C", "Paint faded");
            // Row 0 is the first one saved, Hull cracked, since the summary keeps saving order
            // until the findings are reordered.
            string sFindingId = _Summary(iProjectId, 101)[0][0]["finding_id"];

            Assert.Equal("$", _Client.Post("AJAX/Finding/Delete.aspx", "ProjectId", iProjectId.ToString(), "TileId", "101", "FindingId", sFindingId).Text);

            Assert.Equal("Paint faded", Assert.Single(_Summary(iProjectId, 101)[0])["finding_description"]);
            // Deleting the same id a second time reports that the finding does not exist.
            Assert.EndsWith("The finding does not exist.", _Client.Post("AJAX/Finding/Delete.aspx", "ProjectId", iProjectId.ToString(), "TileId", "101", "FindingId", sFindingId).Text);
        }

        [Fact]
        public void FindingsAreReordered()
        {
            int iProjectId = EntryTests.NewProject(_Client);
            _Save(iProjectId, 101, -1, "A", "First");
            _Save(iProjectId, 101, -1, "A", "Second");
            _Save(iProjectId, 101, -1, "A", "Third");
            // Ids in display order, which is still the saving order: First, Second, Third.
            List<string> oIds = _Summary(iProjectId, 101)[0].Select(oRow => oRow["finding_id"]).ToList();

            // Order takes the finding ids joined by "|" in their new sequence; here the third
            // moves to the front and the other two follow.
            Assert.Equal("$", _Client.Post("AJAX/Finding/Set_Order.aspx", "ProjectId", iProjectId.ToString(), "Order", oIds[2] + "|" + oIds[0] + "|" + oIds[1]).Text);

            Assert.Equal(new[] { "Third", "First", "Second" }, _Summary(iProjectId, 101)[0].Select(oRow => oRow["finding_description"]));
        }

        [Fact]
        public void SummaryListsObservationsAndRecommendationsOfTheProjectOrAnEntry()
        {
            int iProjectId = EntryTests.NewProject(_Client);
            // Entry 102 is saved first so the project summary's order can be seen to follow the
            // entries and not the saving.
            _Save(iProjectId, 102, -1, "C", "Sail torn", "Replace the sail");
            _Save(iProjectId, 101, -1, "A", "Hull cracked", "Repair before use");
            // This finding has no recommendation, so it appears among the observations but adds
            // nothing to the recommendation table.
            _Save(iProjectId, 101, -1, "C", "Paint faded");

            List<List<Dictionary<string, string>>> oProject = _Summary(iProjectId, -1);
            // TileId 102 limits the summary to that entry, while -1 above covers the whole
            // project.
            List<List<Dictionary<string, string>>> oEntry = _Summary(iProjectId, 102);

            // In report order: the entries' order (Manufacturer 101 before Model 102), then the findings'.
            Assert.Equal(new[] { "A:Hull cracked", "C:Paint faded", "C:Sail torn" }, oProject[0].Select(oRow => oRow["finding_code"] + ":" + oRow["finding_description"]));
            // Two recommendations for three observations: only findings that have a recommendation
            // are listed.
            Assert.Equal(new[] { "Repair before use", "Replace the sail" }, oProject[1].Select(oRow => oRow["finding_recommendation"]));
            Assert.Equal("Sail torn", Assert.Single(oEntry[0])["finding_description"]);
            Assert.Equal("Replace the sail", Assert.Single(oEntry[1])["finding_recommendation"]);
        }

        [Fact]
        public void SummaryOffersNewFindingsOnlyOnEditableProjects()
        {
            // Each client gets its own project, editable for _Client and read-only for oReadOnly,
            // so each Main page shows one case.
            SiteClient oReadOnly = new SiteClient();
            EntryTests.NewProject(_Client);
            EntryTests.NewProject(oReadOnly, true);

            // The options icon shows only for the editable project, while the summary container
            // shows for both.
            Assert.True(_Client.Get("Main.aspx").HasElement("SummaryOptionsIcon"));
            SiteResponse oPage = oReadOnly.Get("Main.aspx");
            Assert.True(oPage.HasElement("SummaryContainer"));
            Assert.False(oPage.HasElement("SummaryOptionsIcon"));
        }

        private List<string> _Items(string sPage)
        {
            // Canned texts of tile 108 as "id:text" strings, in the order the page lists them.
            return EntryTests.Tables(_Client.Post(sPage, "TileId", "108"))[0].Select(oRow => oRow["item_id"] + ":" + oRow["description"]).ToList();
        }

        [Fact]
        public void CannedFindingTextsAreSavedOrderedAndDeleted()
        {
            // Clears both canned lists of tile 108 directly in the database, so the two
            // descriptions saved below are the only ones and land at positions 0 and 1.
            using (DbConnection oConnection = SqlServer.OpenConnection(DatabaseTests.ConnectionString))
            {
                DataBase.Execute(oConnection, "delete from tile_options_description where tile_id = 108; delete from tile_options_recommendation where tile_id = 108");
            }

            foreach (string sText in new[] { "Bounced", "Unanswered" })
            {
                // ItemId -1 adds a new text, and Suffix picks the list it goes to, here the
                // descriptions.
                Assert.Equal("$", _Client.Post("AJAX/Finding/Save_Item.aspx", "Item:Edit:TileId", "108", "Item:Edit:ItemId", "-1", "Item:Edit:Text", sText, "Item:Edit:Suffix", "Description").Text);
            }
            // The lowercase suffix still reaches the recommendation list, as the load below
            // confirms, while the delete later uses a capitalised one.
            Assert.Equal("$", _Client.Post("AJAX/Finding/Save_Item.aspx", "Item:Edit:TileId", "108", "Item:Edit:ItemId", "-1", "Item:Edit:Text", "Confirm the address", "Item:Edit:Suffix", "recommendation").Text);
            List<string> oDescriptions = _Items("AJAX/Finding/Load_Description.aspx");
            // Each id is the part of an "id:text" string before its first colon; the texts used
            // here contain no colon.
            string sBounced = oDescriptions[0].Split(':')[0], sUnanswered = oDescriptions[1].Split(':')[0];
            string sConfirm = Assert.Single(_Items("AJAX/Finding/Load_Recommendation.aspx")).Split(':')[0];

            // The same "|"-joined id order as for findings, swapping the two descriptions.
            Assert.Equal("$", _Client.Post("AJAX/Finding/Set_Item_Order.aspx", "TileId", "108", "Order", sUnanswered + "|" + sBounced, "Suffix", "Description").Text);
            Assert.Equal(new[] { sUnanswered + ":Unanswered", sBounced + ":Bounced" }, _Items("AJAX/Finding/Load_Description.aspx"));
            // Deleting the only recommendation leaves that list empty.
            Assert.Equal("$", _Client.Post("AJAX/Finding/Delete_Item.aspx", "TileId", "108", "ItemId", sConfirm, "Suffix", "Recommendation").Text);
            Assert.Empty(_Items("AJAX/Finding/Load_Recommendation.aspx"));
        }

        [Fact]
        public void CannedFindingTextNeedsTextIdsAndAPlainSuffix()
        {
            // Each request lacks a required value or carries a malformed one: a suffix with
            // punctuation or spaces, a blank text, no item id, or no tile id.
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Save_Item.aspx", "Item:Edit:TileId", "108", "Item:Edit:Text", "x", "Item:Edit:Suffix", "description; drop").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Save_Item.aspx", "Item:Edit:TileId", "108", "Item:Edit:Text", " ", "Item:Edit:Suffix", "Description").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Delete_Item.aspx", "TileId", "108", "Suffix", "Description").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Set_Item_Order.aspx", "TileId", "108", "Order", "1", "Suffix", "Description!").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Finding/Load_Recommendation.aspx").Text);
        }
    }
}
