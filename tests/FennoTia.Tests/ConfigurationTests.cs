/*
 * Tests configuration mode of the site over HTTP. It covers adding, loading, moving, reordering
 * and deleting categories and entries, project overrides, list sorting, and export and import of
 * the whole configuration. Helpers post the same form fields as the site's editors and read new
 * ids and orders back with SQL. These tests change the shared configuration, so the constructor
 * exports it and Dispose imports that snapshot back. xUnit builds one instance per test, so this
 * happens around every test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using GALTAVO.Framework.DataAccess;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// Configuration mode over HTTP: the categories and entries every project gets, their order, a
    /// project's overrides of them, the list sort, and the configuration's export and import.
    /// </summary>
    public class ConfigurationTests : IDisposable
    {
        private readonly SiteClient _Client = new SiteClient();
        /// <summary>
        /// The exported configuration as it stood before the test; Dispose imports it back.
        /// </summary>
        private readonly byte[] _Snapshot;

        /// <summary>Each test leaves the configuration as it found it, for the other areas' tests.</summary>
        public ConfigurationTests()
        {
            // The body is the same kind of file the export test downloads and imports again.
            _Snapshot = _Client.Post("AJAX/Configuration/Export.aspx").Body;
        }

        public void Dispose()
        {
            // Fails the test if restoring the snapshot does not answer "$".
            Assert.Contains("parent.ConfigImportResponse( '$' );", _Import(_Snapshot).Text);
        }

        private static DataTable _Query(string sQuery, params object[] aoValues)
        {
            Dictionary<string, object> oParameters = new Dictionary<string, object>();
            for (int i = 0; i < aoValues.Length; i++)
            {
                // Values bind in order as @p0, @p1 and so on, the names the SQL text refers to.
                oParameters.Add("@p" + i, aoValues[i]);
            }
            using (DbConnection oConnection = SqlServer.OpenConnection(DatabaseTests.ConnectionString))
            {
                return DataBase.GetDataTable(oConnection, sQuery, oParameters);
            }
        }

        /// <summary>The rows of a "$" table reply, each a column name to value map.</summary>
        private static List<Dictionary<string, string>> _Rows(SiteResponse oReply)
        {
            Assert.StartsWith("$", oReply.Text);
            // The reply is "$" followed by lines separated by \x01, the first line holding the
            // column names; fields within a line are separated by \x02.
            string[] asLines = oReply.Text.Substring(1).Split('\x01');
            string[] asNames = asLines[0].Split('\x02');
            // Each value is keyed by the name at its position. For example,
            // "$id\x02name\x011\x02Cab" gives one map, id=1 and name=Cab; a reply holding only the
            // names line gives no rows.
            return asLines.Skip(1).Select(sLine => sLine.Split('\x02').Select((s, i) => new { s, i })
                .ToDictionary(x => asNames[x.i], x => x.s)).ToList();
        }

        /// <summary>A new configuration category through Category/Save; its id.</summary>
        private int _NewCategory(string sShort, string sLong, bool bIsEnabled = true)
        {
            // Ids of -1 for project and category ask for a new global category; IsEnabled "0"
            // saves it hidden.
            Assert.Equal("$", _Client.Post("AJAX/Category/Save.aspx", "Hidden:Category:ProjectId", "-1", "Hidden:Category:CategoryId", "-1",
                "Editable:Category:ProjectShort", sShort, "Editable:Category:ProjectLong", sLong,
                "Editable:Category:IsEnabled", bIsEnabled ? "1" : "0", "Editable:Category:IsParagraph", "0",
                "Editable:Category:ProjectBreak", "1").Text);
            // The new id is taken as the highest category_id, which holds while nothing else adds
            // categories during the test.
            return (int)_Query("select max(category_id) from categories").Rows[0][0];
        }

        /// <summary>A new configuration entry (type 1) or topic (3) through Tile/Save_Configuration; its id.</summary>
        private int _NewTile(int iCategoryId, string sShort, string sLong, int iTypeId = 1)
        {
            // Project and tile -1 ask for a new global entry in the given category.
            Assert.Equal("$", _Client.Post("AJAX/Tile/Save_Configuration.aspx", "Hidden:TileConfig:ProjectId", "-1",
                "Hidden:TileConfig:TileId", "-1", "Hidden:TileConfig:TypeId", iTypeId.ToString(),
                "Editable:TileConfig:ProjectShort", sShort, "Editable:TileConfig:ProjectLong", sLong,
                "Editable:TileConfig:CategoryId", iCategoryId.ToString(), "Editable:TileConfig:IsEnabled", "1",
                "Editable:TileConfig:IsApplicable", "0", "Editable:TileConfig:IsSingleLine", "1",
                "Editable:TileConfig:ProjectBreak", "0").Text);
            // As in the category helper, the newest tile is taken to be the one with the highest
            // id.
            return (int)_Query("select max(tile_id) from tiles").Rows[0][0];
        }

        private List<int> _TileOrder(int iCategoryId)
        {
            // Sorted by abs(order_id), because hidden rows keep their place as a negative order.
            return _Query("select tile_id from tiles where category_id = @p0 order by abs(order_id)", iCategoryId)
                .Rows.Cast<DataRow>().Select(r => (int)r[0]).ToList();
        }

        [Fact]
        public void CategoryIsAddedLoadedAndDeleted()
        {
            // Created disabled, so its order is stored negative.
            int iCategoryId = _NewCategory("Engine", "Engine", false);

            Dictionary<string, string> oRow = _Rows(_Client.Post("AJAX/Category/Load.aspx", "ProjectId", "-1", "CategoryId", iCategoryId.ToString(), "Node", "")).Single();
            Assert.Equal("Engine", oRow["description_short"]);
            Assert.Equal("0", oRow["is_enabled"]);
            Assert.Equal("0", oRow["is_paragraph"]);
            Assert.Equal("1", oRow["is_page_break"]);
            Assert.True((int)_Query("select order_id from categories where category_id = @p0", iCategoryId).Rows[0][0] < 0);

            Assert.Equal("$", _Client.Post("AJAX/Category/Delete.aspx", "CategoryId", iCategoryId.ToString()).Text);
            // After deletion the load answers no rows, and a second delete reports the category
            // gone.
            Assert.Empty(_Rows(_Client.Post("AJAX/Category/Load.aspx", "ProjectId", "-1", "CategoryId", iCategoryId.ToString(), "Node", "")));
            Assert.Contains("The category no longer exists.", _Client.Post("AJAX/Category/Delete.aspx", "CategoryId", iCategoryId.ToString()).Text);
        }

        [Fact]
        public void CategoryWithoutAnIdIsRefused()
        {
            // Load with id -1 answers "$#" instead of a table.
            Assert.Equal("$#", _Client.Post("AJAX/Category/Load.aspx", "ProjectId", "-1", "CategoryId", "-1", "Node", "").Text);
            Assert.EndsWith("An improper request was detected.", _Client.Post("AJAX/Category/Delete.aspx", "CategoryId", "-1").Text);
            // A save with a real project but no category is improper.
            Assert.EndsWith("An improper request was detected.", _Client.Post("AJAX/Category/Save.aspx", "Hidden:Category:ProjectId", "1", "Hidden:Category:CategoryId", "-1").Text);
        }

        [Fact]
        public void CategoriesAreReorderedKeepingHiddenOnesHidden()
        {
            int iFirst = _NewCategory("First", "First Category");
            int iSecond = _NewCategory("Second", "Second Category", false);
            // The full current order, hidden categories placed by absolute value, with ids
            // breaking ties.
            List<int> aiOrder = _Query("select category_id from categories order by abs(order_id), category_id").Rows.Cast<DataRow>().Select(r => (int)r[0]).ToList();
            aiOrder.Remove(iSecond);
            // Second is moved to just before First.
            aiOrder.Insert(aiOrder.IndexOf(iFirst), iSecond);

            Assert.Equal("$", _Client.Post("AJAX/Configuration/Set_Order_Category.aspx", "Order", string.Join("|", aiOrder)).Text);

            DataTable oOrder = _Query("select category_id, order_id from categories where category_id in (@p0, @p1) order by abs(order_id)", iFirst, iSecond);
            Assert.Equal(iSecond, (int)oOrder.Rows[0]["category_id"]);
            // The hidden category stays negative after reordering.
            Assert.True((int)oOrder.Rows[0]["order_id"] < 0);
            // Orders step by 10 and compare by absolute value: if Second is -50, First becomes 60.
            Assert.Equal(-(int)oOrder.Rows[0]["order_id"] + 10, (int)oOrder.Rows[1]["order_id"]);
        }

        [Fact]
        public void EntryIsAddedLoadedMovedAndDeleted()
        {
            int iCategoryId = _NewCategory("Cab", "Cab");
            int iOtherId = _NewCategory("Body", "Body");
            int iTileId = _NewTile(iCategoryId, "Seats", "Seats");
            // An option on the entry, to check that deleting the entry also deletes its options.
            _Query("insert into tile_options (tile_id, order_id, description) values (@p0, 10, 'Worn') returning item_id", iTileId);

            Dictionary<string, string> oRow = _Rows(_Client.Post("AJAX/Tile/Load_Configuration.aspx", "ProjectId", "-1", "TileId", iTileId.ToString(), "Node", "")).Single();
            Assert.Equal("Seats", oRow["description_short"]);
            Assert.Equal("1", oRow["type_id"]);
            Assert.Equal("0", oRow["is_applicable"]);
            Assert.Equal("1", oRow["is_single_line"]);

            // This save moves the entry to the other category, turns it into a topic (type 3),
            // renames it and disables it; IsApplicable is not sent.
            Assert.Equal("$", _Client.Post("AJAX/Tile/Save_Configuration.aspx", "Hidden:TileConfig:ProjectId", "-1",
                "Hidden:TileConfig:TileId", iTileId.ToString(), "Hidden:TileConfig:TypeId", "3",
                "Editable:TileConfig:ProjectShort", "Seating", "Editable:TileConfig:ProjectLong", "Seating Area",
                "Editable:TileConfig:CategoryId", iOtherId.ToString(), "Editable:TileConfig:IsEnabled", "0").Text);
            oRow = _Rows(_Client.Post("AJAX/Tile/Load_Configuration.aspx", "ProjectId", "-1", "TileId", iTileId.ToString(), "Node", "")).Single();
            Assert.Equal(iOtherId.ToString(), oRow["category_id"]);
            Assert.Equal("Seating", oRow["description_short"]);
            Assert.Equal("0", oRow["is_enabled"]);
            // a topic is applicable and single-line whatever the form says
            Assert.Equal("1", oRow["is_applicable"]);

            Assert.Equal("$", _Client.Post("AJAX/Tile/Delete.aspx", "TileId", iTileId.ToString()).Text);
            // count(*) comes back as a 64-bit value, hence the long cast; 0 means both the entry
            // and its option are gone.
            Assert.Equal(0L, (long)_Query("select (select count(*) from tiles where tile_id = @p0) + (select count(*) from tile_options where tile_id = @p0)", iTileId).Rows[0][0]);
        }

        [Fact]
        public void EntryOfAnotherTypeOrWithoutAnIdIsRefused()
        {
            // Type 2, the line break, cannot be saved through this endpoint.
            Assert.EndsWith("An improper request was detected.", _Client.Post("AJAX/Tile/Save_Configuration.aspx", "Hidden:TileConfig:ProjectId", "-1",
                "Hidden:TileConfig:TileId", "-1", "Hidden:TileConfig:TypeId", "2", "Editable:TileConfig:CategoryId", "100").Text);
            // A new entry needs an existing category.
            Assert.Contains("The category no longer exists.", _Client.Post("AJAX/Tile/Save_Configuration.aspx", "Hidden:TileConfig:ProjectId", "-1",
                "Hidden:TileConfig:TileId", "-1", "Hidden:TileConfig:TypeId", "1", "Editable:TileConfig:CategoryId", "-1").Text);
            Assert.Equal("$#", _Client.Post("AJAX/Tile/Load_Configuration.aspx", "ProjectId", "-1", "TileId", "-1", "Node", "").Text);
            Assert.EndsWith("An improper request was detected.", _Client.Post("AJAX/Tile/Delete.aspx", "TileId", "-1").Text);
        }

        [Fact]
        public void LineBreakIsAddedAtTheEndOfTheCategory()
        {
            int iCategoryId = _NewCategory("Roof", "Roof");
            int iTileId = _NewTile(iCategoryId, "Shingles", "Shingles");

            // A break is appended after the category's last entry, as type 2.
            Assert.Equal("$", _Client.Post("AJAX/Tile/New_Break.aspx", "CategoryId", iCategoryId.ToString()).Text);

            DataTable oTiles = _Query("select tile_id, type_id from tiles where category_id = @p0 order by abs(order_id)", iCategoryId);
            Assert.Equal(iTileId, (int)oTiles.Rows[0]["tile_id"]);
            Assert.Equal(2, (int)oTiles.Rows[1]["type_id"]);
            Assert.Equal("!An error occurred when attempting to add a new line break.\n\nThe error is as follows:\n\nAn improper request was detected.",
                _Client.Post("AJAX/Tile/New_Break.aspx", "CategoryId", "-1").Text);
        }

        [Fact]
        public void EntriesAreReordered()
        {
            int iCategoryId = _NewCategory("Deck", "Deck");
            int iFirst = _NewTile(iCategoryId, "Rails", "Rails");
            int iSecond = _NewTile(iCategoryId, "Steps", "Steps");

            // Second, then First.
            Assert.Equal("$", _Client.Post("AJAX/Configuration/Set_Order_Tile.aspx", "Order", iSecond + "|" + iFirst).Text);

            Assert.Equal(new List<int> { iSecond, iFirst }, _TileOrder(iCategoryId));
        }

        [Fact]
        public void ListIsSortedAlphabetically()
        {
            int iTileId = _NewTile(_NewCategory("Yard", "Yard"), "Fence", "Fence");
            foreach (string sText in new[] { "Bent", "Rotten", "Good" })
            {
                // Each option gets the entry's highest order plus 10, starting from 10: Bent 10,
                // Rotten 20, Good 30.
                _Query("insert into tile_options (tile_id, order_id, description) select @p0, coalesce(max(order_id), 0) + 10, @p1 from tile_options where tile_id = @p0 returning item_id", iTileId, sText);
            }

            // Ascending "0" sorts from z to a, which gives Rotten, Good, Bent by description.
            Assert.Equal("$", _Client.Post("AJAX/Actions/Sort_List.aspx", "Global:Sort:Table", "tile_options", "Global:Sort:KeyColumn", "item_id",
                "Global:Sort:Ascending", "0", "Global:Sort:FilterColumn", "tile_id", "Global:Sort:FilterValue", iTileId.ToString(), "Global:Sort:OrderBy", "").Text);

            Assert.Equal(new[] { "Rotten", "Good", "Bent" }, _Query("select description from tile_options where tile_id = @p0 order by order_id", iTileId)
                .Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray());
            // A table outside the sortable ones, such as project, is refused.
            Assert.EndsWith("The list can't be sorted.", _Client.Post("AJAX/Actions/Sort_List.aspx", "Global:Sort:Table", "project", "Global:Sort:KeyColumn", "project_id",
                "Global:Sort:Ascending", "1").Text);
        }

        [Fact]
        public void ProjectOverridesCategoryAndEntry()
        {
            int iCategoryId = _NewCategory("Hull", "Hull");
            int iTileId = _NewTile(iCategoryId, "Keel", "Keel");
            // A bare project linked directly to the new category and entry, so that both count as
            // part of it.
            int iProjectId = (int)_Query("insert into project (create_user_id, modify_user_id) values (-1, -1) returning project_id").Rows[0][0];
            _Query("insert into project_categories (project_id, category_id) values (@p0, @p1) returning project_id", iProjectId, iCategoryId);
            _Query("insert into project_tiles (project_id, tile_id) values (@p0, @p1) returning project_id", iProjectId, iTileId);

            // With a project id the save writes overrides and leaves the global row as it was.
            Assert.Equal("$", _Client.Post("AJAX/Category/Save.aspx", "Hidden:Category:ProjectId", iProjectId.ToString(), "Hidden:Category:CategoryId", iCategoryId.ToString(),
                "Editable:Category:ProjectShort", "Hull 2", "Editable:Category:ProjectLong", "Second Hull", "Editable:Category:ProjectBreak", "1").Text);
            Assert.Equal("$", _Client.Post("AJAX/Tile/Save_Configuration.aspx", "Hidden:TileConfig:ProjectId", iProjectId.ToString(),
                "Hidden:TileConfig:TileId", iTileId.ToString(), "Hidden:TileConfig:TypeId", "1",
                "Editable:TileConfig:ProjectShort", "", "Editable:TileConfig:ProjectLong", "Keel Bolts").Text);

            Dictionary<string, string> oCategory = _Rows(_Client.Post("AJAX/Category/Load.aspx", "ProjectId", iProjectId.ToString(), "CategoryId", iCategoryId.ToString(), "Node", "")).Single();
            // The global short name stays, and the project's own name is returned beside it.
            Assert.Equal("Hull", oCategory["description_short"]);
            Assert.Equal("Hull 2", oCategory["override_description_short"]);
            Assert.Equal("1", oCategory["is_page_break"]);
            Dictionary<string, string> oTile = _Rows(_Client.Post("AJAX/Tile/Load_Configuration.aspx", "ProjectId", iProjectId.ToString(), "TileId", iTileId.ToString(), "Node", "")).Single();
            // An empty short override falls back to the global short name, while the long override
            // is kept.
            Assert.Equal("Keel", oTile["override_description_short"]);
            Assert.Equal("Keel Bolts", oTile["override_description_long"]);
            // A category not linked to the project is refused.
            Assert.Contains("The category is not part of the project.", _Client.Post("AJAX/Category/Save.aspx", "Hidden:Category:ProjectId", iProjectId.ToString(),
                "Hidden:Category:CategoryId", "100").Text);
        }

        [Fact]
        public void ConfigurationModeShowsTheEditedStructure()
        {
            int iCategoryId = _NewCategory("Mast", "Mast And Rigging");
            int iTileId = _NewTile(iCategoryId, "Stays", "Stays");
            // Configuration mode and the category are session selections that Main.aspx then
            // renders.
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Mode_Configuration.aspx").Text);
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Category.aspx", "Id", iCategoryId.ToString()).Text);

            string sPage = _Client.Get("Main.aspx").Text;

            // The page marks categories and entries with catid and tileid attributes, and lists
            // the category in a select by its long name.
            Assert.Contains("catid=\"" + iCategoryId + "\"", sPage);
            Assert.Contains("tileid=\"" + iTileId + "\"", sPage);
            Assert.Contains("<option value=\"" + iCategoryId + "\">Mast And Rigging</option>", sPage);
        }

        /// <summary>A multipart upload of the file to Configuration/Import.</summary>
        private SiteResponse _Import(byte[] abFile)
        {
            string sBoundary = "----" + Guid.NewGuid().ToString("N");
            MemoryStream oBody = new MemoryStream();
            // The file goes under Configuration:Import:File, with the name the site exports it
            // with.
            byte[] abHead = Encoding.UTF8.GetBytes("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"Configuration:Import:File\"; filename=\"FennoTia.iXconf\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            // The tail's leading CRLF ends the file bytes before the closing boundary.
            byte[] abTail = Encoding.UTF8.GetBytes("\r\n--" + sBoundary + "--\r\n");
            oBody.Write(abHead, 0, abHead.Length);
            oBody.Write(abFile, 0, abFile.Length);
            oBody.Write(abTail, 0, abTail.Length);
            return _Client.Send("POST", "AJAX/Configuration/Import.aspx", "multipart/form-data; boundary=" + sBoundary, oBody.ToArray());
        }

        private static string _Configuration()
        {
            StringBuilder oText = new StringBuilder();
            foreach (string sTable in new[] { "categories", "tiles", "tile_options" })
            {
                // Ordered by the first column, so two dumps of equal content compare equal.
                foreach (DataRow oRow in _Query("select * from " + sTable + " order by 1").Rows)
                {
                    // Every column is joined, ids included, so a matching dump also shows the ids
                    // were restored.
                    oText.AppendLine(string.Join("|", oRow.ItemArray));
                }
            }
            return oText.ToString();
        }

        [Fact]
        public void ExportedConfigurationImportsBackToTheSame()
        {
            int iCategoryId = _NewCategory("Sails", "Sails");
            int iTileId = _NewTile(iCategoryId, "Main", "Main Sail");
            _Query("insert into tile_options (tile_id, order_id, description) values (@p0, 10, 'Torn') returning item_id", iTileId);
            string sBefore = _Configuration();

            SiteResponse oFile = _Client.Post("AJAX/Configuration/Export.aspx");
            Assert.Equal("application/octet-stream", oFile.ContentType);
            // The file name ends in 17 digits and the .iXconf extension.
            Assert.Matches("attachment; filename=\"FennoTia Configuration - \\d{17}\\.iXconf\"", oFile.Headers["Content-Disposition"]);
            // Deleting the category removes it and its entry before the import.
            Assert.Equal("$", _Client.Post("AJAX/Category/Delete.aspx", "CategoryId", iCategoryId.ToString()).Text);

            Assert.Contains("parent.ConfigImportResponse( '$' );", _Import(oFile.Body).Text);

            // The import restores the rows exactly as they were, ids included.
            Assert.Equal(sBefore, _Configuration());
        }

        [Fact]
        public void ImportOfAFileThatIsNotAConfigurationLeavesItAsItWas()
        {
            _NewCategory("Galley", "Galley");
            string sBefore = _Configuration();

            // Bytes that are not a packed configuration are refused.
            Assert.Contains("parent.ConfigImportResponse( '!An error occurred when attempting to import the configuration.", _Import(Encoding.UTF8.GetBytes("not a configuration")).Text);

            // a file of the right form whose last table is no table of the database: nothing of it stays
            DataSet oData = new DataSet();
            using (MemoryStream oPlain = new MemoryStream())
            {
                // The export unpacks through Security.UnGZip into XML that reads into a DataSet,
                // schema included.
                FennoTia.Common.Security.UnGZip(new MemoryStream(_Client.Post("AJAX/Configuration/Export.aspx").Body), oPlain);
                oPlain.Position = 0;
                oData.ReadXml(oPlain);
            }
            // If this import took effect it would remove every category, so an unchanged dump
            // afterwards shows nothing of the file was kept.
            oData.Tables["categories"].Rows.Clear();
            // The table and its schema table are both renamed, and a row is added so the unknown
            // table has data to write.
            oData.Tables["tile_options_recommendation_schema"].TableName = "no_such_list_schema";
            oData.Tables["tile_options_recommendation"].TableName = "no_such_list";
            oData.Tables["no_such_list"].Rows.Add(oData.Tables["no_such_list"].NewRow());
            byte[] abFile;
            using (MemoryStream oPlain = new MemoryStream())
            using (MemoryStream oPacked = new MemoryStream())
            {
                // Written back with its schema and packed the same way as the export.
                oData.WriteXml(oPlain, XmlWriteMode.WriteSchema);
                oPlain.Position = 0;
                FennoTia.Common.Security.GZip(oPlain, oPacked);
                abFile = oPacked.ToArray();
            }

            Assert.Contains("parent.ConfigImportResponse( '!An error occurred", _Import(abFile).Text);
            // The failed import left the configuration unchanged, categories included.
            Assert.Equal(sBefore, _Configuration());

            // a settings file is refused by its first table, before anything of it is deleted
            Assert.Contains("The file holds a table that this import does not take: settings' );", _Import(_Client.Post("AJAX/Settings/Export.aspx").Body).Text);
        }
    }
}
