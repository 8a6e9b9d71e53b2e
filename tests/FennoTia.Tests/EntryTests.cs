/*
 * Drives the site's entry and category pages through a SiteClient and checks their replies and the
 * Main.aspx page. Each test first makes a fresh project with NewProject, which also becomes the
 * client's session project. It then posts form fields as name/value pairs and reads one of three
 * replies: a bare "$" for success, a "!"-prefixed error text, or a "$" reply holding tables that
 * Tables splits into rows of column-to-value dictionaries. The header checks read Main.aspx again
 * after each change, so they depend on the session project set by the earlier posts. NewProject
 * and Tables are internal so other test classes can reuse them.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using GALTAVO.Framework.DataAccess;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// A project's entries and categories over HTTP as the browser's script calls them: entry
    /// values (and the header that shows them), category progress, canned entry texts and the
    /// finding counts of an entry.
    /// </summary>
    public class EntryTests
    {
        /// <summary>
        /// The tail of an improper-request reply; the line before it names the job and differs by
        /// page, so the tests match it with EndsWith.
        /// </summary>
        private const string Improper = "The error is as follows:\n\nAn improper request was detected.";

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own client and with it
        /// its own session project.
        /// </summary>
        private readonly SiteClient _Client = new SiteClient();

        /// <summary>
        /// A new project through the site (every enabled category and entry of the seed
        /// configuration), the client's session project; read-only when asked.
        /// </summary>
        internal static int NewProject(SiteClient oClient, bool bIsReadOnly = false)
        {
            // A ProjectId of -1 makes New.aspx create a project; a "$" reply is the only sign of
            // success, and the new id is read from the page afterwards, not from the reply.
            Assert.Equal("$", oClient.Post("AJAX/Project/New.aspx", "Project:Create:ProjectId", "-1",
                "Project:Create:ProductTarget", "", "Project:Create:ClientTarget", "").Text);
            // Main.aspx writes the session project's id into a hidden input; the pattern takes
            // unsigned digits only, which a freshly created project's id has.
            string sProjectId = Regex.Match(oClient.Get("Main.aspx").Text, "<input id=\"ProjectId\" value=\"(\\d+)\"").Groups[1].Value;
            // Read-only is set by a second post after creation, using the id just read from the
            // page.
            if (bIsReadOnly)
            {
                Assert.Equal("$", oClient.Post("AJAX/Project/Set_Read_Only.aspx", "ProjectId", sProjectId).Text);
            }
            return int.Parse(sProjectId);
        }

        /// <summary>
        /// The tables of a "$" reply: tables split by char 3, rows by char 1, fields by char 2,
        /// the first row naming the columns.
        /// </summary>
        internal static List<List<Dictionary<string, string>>> Tables(SiteResponse oReply)
        {
            string sText = oReply.Text;
            // An error reply starting with "!" fails here rather than being parsed.
            Assert.StartsWith("$", sText);
            List<List<Dictionary<string, string>>> oTables = new List<List<Dictionary<string, string>>>();
            // Worked example: "$a\x02b\x01" + "1\x022\x03c" gives two tables, [{a:"1", b:"2"}] and
            // an empty one, because a table that has only its name row yields no rows.
            foreach (string sTable in sText.Substring(1).Split('\x03'))
            {
                string[] asRows = sTable.Split('\x01');
                // The first row names the columns; each later row pairs its fields with these
                // names by position.
                string[] asNames = asRows[0].Split('\x02');
                List<Dictionary<string, string>> oRows = new List<Dictionary<string, string>>();
                for (int i = 1; i < asRows.Length; i++)
                {
                    string[] asValues = asRows[i].Split('\x02');
                    Dictionary<string, string> oRow = new Dictionary<string, string>();
                    // The loop runs over the names, so extra fields are ignored, a row with fewer
                    // fields than names throws IndexOutOfRangeException, and a repeated name keeps
                    // the later field.
                    for (int j = 0; j < asNames.Length; j++)
                    {
                        oRow[asNames[j]] = asValues[j];
                    }
                    oRows.Add(oRow);
                }
                oTables.Add(oRows);
            }
            return oTables;
        }

        /// <summary>
        /// The value is posted under Editable:Tile:Single or Editable:Tile:Multi to match
        /// IsSingleLine, so the field name always agrees with the flag.
        /// </summary>
        private SiteResponse _SaveEntry(int iProjectId, int iTileId, int iStatusId, bool bSingleLine, string sValue)
        {
            return _Client.Post("AJAX/Tile/Save.aspx", "Hidden:Tile:ProjectId", iProjectId.ToString(), "Hidden:Tile:TileId", iTileId.ToString(),
                "Hidden:Tile:StatusId", iStatusId.ToString(), "Hidden:Tile:IsSingleLine", bSingleLine ? "true" : "false",
                bSingleLine ? "Editable:Tile:Single" : "Editable:Tile:Multi", sValue);
        }

        /// <summary>
        /// Main.aspx of the client's session project, read fresh on each call so header checks see
        /// the latest saves.
        /// </summary>
        private string _Main()
        {
            return _Client.Get("Main.aspx").Text;
        }

        [Fact]
        public void SavedEntryValuesLoadAndShowInTheHeaderAndTitle()
        {
            int iProjectId = NewProject(_Client);

            // The leading spaces are gone when the entry is loaded below, and the same trimmed
            // text is what the title and header show.
            Assert.Equal("$", _SaveEntry(iProjectId, 103, 40, true, "  Sea Breeze").Text);
            // A two-line value saved in entry 106; with it the header's client reads "Multiple
            // Clients".
            Assert.Equal("$", _SaveEntry(iProjectId, 106, 30, false, "Jane Client\nJohn Client").Text);
            // Loading the entry back returns its stored value and flags; is_single_line comes back
            // as "1", not as the "true" that was posted.
            Dictionary<string, string> oEntry = Tables(_Client.Post("AJAX/Tile/Load.aspx", "ProjectId", iProjectId.ToString(), "TileId", "103", "Node", "3"))[0][0];
            string sMain = _Main();

            Assert.Equal("Sea Breeze", oEntry["text_value"]);
            Assert.Equal("40", oEntry["status_id"]);
            Assert.Equal("1", oEntry["is_single_line"]);
            Assert.Equal("Designation", oEntry["description_long"]);
            // The name is shown in quotes, HTML-encoded as &quot;, in both the title and the
            // header span.
            Assert.Contains("<title>FennoTia : FennoTia :: &quot;Sea Breeze&quot; (Multiple Clients)</title>", sMain);
            Assert.Contains("id=\"HeaderProjectName\" title=\"&quot;Sea Breeze&quot;\">&quot;Sea Breeze&quot;</span>", sMain);
            Assert.Contains("id=\"HeaderProjectClient\">Multiple Clients</span>", sMain);
        }

        [Fact]
        public void EntryNeedsItsIdsAndAnEditableProject()
        {
            int iProjectId = NewProject(_Client);
            // A second client makes the read-only project, so _Client's session project stays the
            // editable one made above.
            int iReadOnlyId = NewProject(new SiteClient(), true);

            // Load without TileId and Save without ProjectId are both improper requests.
            Assert.EndsWith(Improper, _Client.Post("AJAX/Tile/Load.aspx", "ProjectId", iProjectId.ToString()).Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Tile/Save.aspx", "Hidden:Tile:TileId", "103", "Hidden:Tile:StatusId", "40").Text);
            // The whole message is checked, including the leading "!".
            Assert.Equal("!An error occurred when attempting to save the entry.\n\nThe error is as follows:\n\nThe project is read-only.",
                _SaveEntry(iReadOnlyId, 103, 40, true, "Sea Breeze").Text);
            // An id that is not an entry of the project is refused even though the project is
            // editable.
            Assert.EndsWith("The entry is not part of the project.", _SaveEntry(iProjectId, 99999, 40, true, "Sea Breeze").Text);
        }

        /// <summary>
        /// Reads the text of the HeaderCategoryPercent span, from just past its opening tag up to
        /// the next '&lt;'; for example, "...Percent\"&gt;50&lt;/span&gt;" gives "50".
        /// </summary>
        private string _CategoryPercent()
        {
            string sMain = _Main();
            int iStart = sMain.IndexOf("<span id=\"HeaderCategoryPercent\">") + "<span id=\"HeaderCategoryPercent\">".Length;
            return sMain.Substring(iStart, sMain.IndexOf('<', iStart) - iStart);
        }

        [Fact]
        public void CategoryStatusesMoveTheHeaderPercentage()
        {
            int iProjectId = NewProject(_Client);

            // As asserted for the seed categories: completing 100 gives 50, then marking 101 not
            // applicable gives 100, and setting 100 back to incomplete gives 0 while 101 stays not
            // applicable.
            Assert.Equal("0", _CategoryPercent());
            Assert.Equal("$", _Client.Post("AJAX/Category/Set_Completed.aspx", "ProjectId", iProjectId.ToString(), "CategoryId", "100").Text);
            Assert.Equal("50", _CategoryPercent());
            Assert.Equal("$", _Client.Post("AJAX/Category/Set_Not_Applicable.aspx", "ProjectId", iProjectId.ToString(), "CategoryId", "101").Text);
            Assert.Equal("100", _CategoryPercent());
            Assert.Equal("$", _Client.Post("AJAX/Category/Set_Incomplete.aspx", "ProjectId", iProjectId.ToString(), "CategoryId", "100").Text);
            Assert.Equal("0", _CategoryPercent());
        }

        [Fact]
        public void SavedEntryPutsItsCategoryInProgress()
        {
            int iProjectId = NewProject(_Client);

            // A new project counts 0 categories in progress; after one save of entry 210 the count
            // is 1.
            Assert.Contains("<td class=\"nowrap\">In Progress:</td><td class=\"l20 r15 bold right\">0</td>", _Main());
            Assert.Equal("$", _SaveEntry(iProjectId, 210, 30, true, "Survey").Text);
            Assert.Contains("<td class=\"nowrap\">In Progress:</td><td class=\"l20 r15 bold right\">1</td>", _Main());
        }

        [Fact]
        public void CategoryStatusNeedsBothIdsAndAnEditableProject()
        {
            SiteClient oReadOnly = new SiteClient();
            int iReadOnlyId = NewProject(oReadOnly, true);

            // A missing ProjectId and a missing CategoryId are each improper; the read-only
            // refusal only comes when both ids are given.
            Assert.EndsWith(Improper, _Client.Post("AJAX/Category/Set_Completed.aspx", "CategoryId", "100").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Category/Set_Incomplete.aspx", "ProjectId", iReadOnlyId.ToString()).Text);
            Assert.Equal("!An error occurred when attempting to mark the category as 'Not Applicable'.\n\nThe error is as follows:\n\nThe project is read-only.",
                oReadOnly.Post("AJAX/Category/Set_Not_Applicable.aspx", "ProjectId", iReadOnlyId.ToString(), "CategoryId", "100").Text);
        }

        /// <summary>
        /// Saves a canned text for entry 107: ItemId -1 adds a new item, a real id replaces that
        /// item's text, and Suffix picks the list, "Options" or "Reminders".
        /// </summary>
        private SiteResponse _SaveItem(string sSuffix, int iItemId, string sText)
        {
            return _Client.Post("AJAX/Tile/Save_Item.aspx", "Item:Edit:TileId", "107", "Item:Edit:ItemId", iItemId.ToString(), "Item:Edit:Text", sText, "Item:Edit:Suffix", sSuffix);
        }

        /// <summary>
        /// Returns one list of entry 107 as "item_id:description" strings; texts can hold ':'
        /// themselves, so callers split on the first ':' only.
        /// </summary>
        private List<string> _Items(string sPage)
        {
            List<string> oTexts = new List<string>();
            foreach (Dictionary<string, string> oRow in Tables(_Client.Post(sPage, "TileId", "107"))[0])
            {
                oTexts.Add(oRow["item_id"] + ":" + oRow["description"]);
            }
            return oTexts;
        }

        [Fact]
        public void CannedEntryTextsAreSavedOrderedAndDeleted()
        {
            int iProjectId = NewProject(_Client);
            using (DbConnection oConnection = SqlServer.OpenConnection(DatabaseTests.ConnectionString))
            {
                // The canned texts of entry 107 are deleted straight from the database by tile_id,
                // so the lists hold only the rows saved below and their order is known.
                DataBase.Execute(oConnection, "delete from tile_options where tile_id = 107; delete from tile_reminders where tile_id = 107");
            }

            Assert.Equal("$", _SaveItem("Options", -1, "Mobile: ").Text);
            Assert.Equal("$", _SaveItem("Options", -1, "Office: ").Text);
            Assert.Equal("$", _SaveItem("Reminders", -1, "Ask for a second number").Text);
            List<string> oOptions = _Items("AJAX/Tile/Load_Options.aspx");
            // The ids of the new options come from the text before the first ':'; the options come
            // back in the order they were saved, Mobile then Office.
            string sMobile = oOptions[0].Split(':')[0], sOffice = oOptions[1].Split(':')[0];
            Assert.Equal(new[] { sMobile + ":Mobile: ", sOffice + ":Office: " }, oOptions);
            // A split count of 2 keeps any later ':' inside the reminder's text.
            Assert.Equal("Ask for a second number", _Items("AJAX/Tile/Load_Reminders.aspx")[0].Split(new[] { ':' }, 2)[1]);

            // Order is the item ids joined by '|', first to last; here Office moves ahead of
            // Mobile.
            Assert.Equal("$", _Client.Post("AJAX/Tile/Set_Item_Order.aspx", "TileId", "107", "Order", sOffice + "|" + sMobile, "Suffix", "Options").Text);
            // Editing by id keeps the item's place, so the renamed Office text stays first.
            Assert.Equal("$", _SaveItem("Options", int.Parse(sOffice), "Office phone: ").Text);
            Assert.Equal(new[] { sOffice + ":Office phone: ", sMobile + ":Mobile: " }, _Items("AJAX/Tile/Load_Options.aspx"));
            Assert.Equal("$", _Client.Post("AJAX/Tile/Delete_Item.aspx", "TileId", "107", "ItemId", sMobile, "Suffix", "Options").Text);
            // The entry editor loads the entry with its options.
            List<List<Dictionary<string, string>>> oEntry = Tables(_Client.Post("AJAX/Tile/Load.aspx", "ProjectId", iProjectId.ToString(), "TileId", "107"));
            // Table 0 is the entry and table 1 its options; after Mobile is deleted, exactly one
            // option is left.
            Assert.Equal("Client Phone Number", oEntry[0][0]["description_long"]);
            Assert.Equal("Office phone: ", Assert.Single(oEntry[1])["description"]);
        }

        [Fact]
        public void CannedEntryTextNeedsTextAndIds()
        {
            // A text of spaces only counts as no text and is improper.
            Assert.EndsWith(Improper, _SaveItem("Options", -1, "  ").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Tile/Delete_Item.aspx", "TileId", "107", "Suffix", "Reminders").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Tile/Load_Reminders.aspx").Text);
            // With every field present but an unknown ItemId, the reply ends with this message
            // instead.
            Assert.EndsWith("The item does not exist.", _Client.Post("AJAX/Tile/Delete_Item.aspx", "TileId", "107", "ItemId", "99999", "Suffix", "Reminders").Text);
        }

        [Fact]
        public void FindingCountsOfAnEntryAreByCode()
        {
            int iProjectId = NewProject(_Client);
            // Each code is an entry id plus a finding type, so "108C" posts TileId "108" and
            // TypeCode "C"; FindingId -1 adds a new finding.
            foreach (string sFinding in new[] { "108A", "108C", "108C", "109B" })
            {
                Assert.Equal("$", _Client.Post("AJAX/Finding/Save.aspx", "Hidden:Finding:ProjectId", iProjectId.ToString(), "Hidden:Finding:TileId", sFinding.Substring(0, 3),
                    "Hidden:Finding:FindingId", "-1", "Hidden:Finding:TypeCode", sFinding.Substring(3), "Editable:Finding:Description", "Bounced").Text);
            }

            // Only entry 108 is counted, so 109B is left out: 108A, 108C and 108C give a total of
            // 3, with A 1, B 0 and C 2.
            Dictionary<string, string> oCounts = Assert.Single(Tables(_Client.Post("AJAX/Tile/Load_Finding_Counts.aspx", "ProjectId", iProjectId.ToString(), "TileId", "108"))[0]);

            Assert.Equal(new[] { "108", "3", "1", "0", "2" }, new[] { oCounts["tile_id"], oCounts["finding_count"], oCounts["finding_count_a"], oCounts["finding_count_b"], oCounts["finding_count_c"] });
            // Without a TileId the request is improper.
            Assert.EndsWith(Improper, _Client.Post("AJAX/Tile/Load_Finding_Counts.aspx", "ProjectId", iProjectId.ToString()).Text);
        }
    }
}
