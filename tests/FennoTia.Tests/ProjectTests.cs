/*
 * Exercises the site's project pages through a SiteClient. Each test makes its own project with
 * _New under a unique name, then finds it again by posting a search to Filter.aspx and pulling
 * per-row hidden values out of the returned grid with _Value. After each job _SessionProjectId
 * reads from Main.aspx which project the session holds, since create, copy and delete change it.
 * Export and import run as a round trip: the exported bytes are uploaded back as a hand-built
 * multipart form, and both files are unzipped and read into DataSets with _Read so their tables
 * can be compared.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using FennoTia.Common;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// The project jobs of the running site (AJAX/Project/*.aspx): find, create, copy, delete, lock,
    /// export and import, on projects made through the site, as the browser's script posts them.
    /// </summary>
    public class ProjectTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test has its own client and session.
        /// </summary>
        private readonly SiteClient _Client = new SiteClient();
        /// <summary>
        /// Ten random hex characters make searches by this name return only this test's projects,
        /// even when other projects sit in the same database.
        /// </summary>
        private readonly string _Name = "Project " + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>A new project through the site; returns its id (the session's project).</summary>
        private int _New(string sDesignation, string sClient)
        {
            // ProjectId -1 creates a project; ProductTarget becomes its designation and
            // ClientTarget its client, as the list checks show.
            Assert.Equal("$", _Client.Post("AJAX/Project/New.aspx", "Project:Create:ProjectId", "-1",
                "Project:Create:ProductTarget", sDesignation, "Project:Create:ClientTarget", sClient).Text);
            return _SessionProjectId();
        }

        private int _SessionProjectId()
        {
            // The pattern allows a minus sign because a session without a project shows -1, as it
            // does after a delete.
            return int.Parse(Regex.Match(_Client.Get("Main.aspx").Text, "<input id=\"ProjectId\" value=\"(-?\\d+)\"").Groups[1].Value);
        }

        /// <summary>The list's reply for a search (method 0, contains) in one column, any status.</summary>
        private string _Find(string sText, string sColumn = "designation")
        {
            return _Search("AJAX/Project/Filter.aspx", sText, sColumn).Text;
        }

        /// <summary>
        /// The path is a parameter so the same search fields can go to Filter.aspx?x=1 for the
        /// Excel download.
        /// </summary>
        private SiteResponse _Search(string sPath, string sText, string sColumn = "designation")
        {
            return _Client.Post(sPath, "Filter:Project:SearchColumn", sColumn, "Filter:Project:SearchMethod", "0",
                "Filter:Project:SearchText", sText, "Filter:Project:StatusId", "-1");
        }

        /// <summary>A hidden value the grid writes for a row: ReadOnly, Designation, Client.</summary>
        private static string _Value(string sList, string sName, int iProjectId)
        {
            // The grid writes one hidden input per row and value, with ids like "Client_" plus the
            // project id; a missing input fails with that id as the message.
            Match oMatch = Regex.Match(sList, "<input id=\"" + sName + "_" + iProjectId + "\" type=\"hidden\" value=\"([^\"]*)\"");
            Assert.True(oMatch.Success, sName + "_" + iProjectId);
            return oMatch.Groups[1].Value;
        }

        private SiteResponse _Export(int iProjectId)
        {
            return _Client.Post("AJAX/Project/Export.aspx", "Project:Export:ProjectId", iProjectId.ToString());
        }

        private SiteResponse _Import(byte[] abFile)
        {
            // The boundary is a random value prefixed with dashes, which must not occur inside the
            // file bytes.
            string sBoundary = "----" + Guid.NewGuid().ToString("N");
            // The part header names the form field Project:Import:File and a .iXproj file name;
            // the raw bytes follow the blank line unencoded.
            byte[] abHead = Encoding.UTF8.GetBytes("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"Project:Import:File\"; filename=\"Project.iXproj\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            // The closing delimiter is CRLF, then the boundary, then "--", which ends the form.
            byte[] abTail = Encoding.UTF8.GetBytes("\r\n--" + sBoundary + "--\r\n");
            // The assembled bytes are sent as they are, with the boundary carried in the content
            // type.
            return _Client.Send("POST", "AJAX/Project/Import.aspx", "multipart/form-data; boundary=" + sBoundary, abHead.Concat(abFile).Concat(abTail).ToArray());
        }

        /// <summary>An exported file read back the way the import reads it.</summary>
        private static DataSet _Read(byte[] abFile)
        {
            using (MemoryStream oData = new MemoryStream())
            {
                // The export is GZip data around XML; it is unzipped into oData, which is then
                // rewound so ReadXml reads from its start.
                Security.UnGZip(new MemoryStream(abFile), oData);
                oData.Position = 0;
                DataSet oDataSet = new DataSet();
                oDataSet.ReadXml(oData);
                return oDataSet;
            }
        }

        [Fact]
        public void NewProjectIsTheSessionsProjectAndListedWithItsValues()
        {
            // Spaces around the name are posted, and the list shows the name trimmed.
            int iProjectId = _New("  " + _Name + " ", "Acme Client");
            string sList = _Find(_Name);

            // A list reply starts with "0"; the unique name matches one project only, hence "1 of
            // 1".
            Assert.StartsWith("0", sList);
            Assert.Contains("Record&nbsp; <span class=\"bold\">1</span>&nbsp; of &nbsp;<span class=\"bold\">1</span>", sList);
            Assert.Contains("onclick=\"ProjectSelect( '" + iProjectId + "' );\"", sList);
            Assert.Equal(_Name, _Value(sList, "Designation", iProjectId));
            Assert.Equal("Acme Client", _Value(sList, "Client", iProjectId));
            // A fresh project is editable ("0") and shows 0.00 % progress.
            Assert.Equal("0", _Value(sList, "ReadOnly", iProjectId));
            Assert.Contains("<div class=\"right\">0.00 %</div>", sList);
            // Another column, and a status no new project has (Completed), find it or not.
            Assert.Contains("Designation_" + iProjectId + "\"", _Find("acme client", "client_name"));
            Assert.Equal("0\u0001", _Client.Post("AJAX/Project/Filter.aspx", "Filter:Project:SearchText", _Name, "Filter:Project:StatusId", "40").Text.Substring(0, 2));
        }

        [Fact]
        public void ProjectListDownloadsAsExcel()
        {
            _New(_Name, "Excel Client");
            // "?x=1" makes Filter.aspx send the same list as an .xls attachment instead of the
            // grid.
            SiteResponse oFile = _Search("AJAX/Project/Filter.aspx?x=1", _Name);

            Assert.Equal("application/vnd.ms-excel", oFile.ContentType);
            // The file name is "Project List - " followed by 17 digits.
            Assert.Matches("attachment; filename=\"Project List - \\d{17}\\.xls\"", oFile.Headers["Content-Disposition"]);
            Assert.Contains(_Name, oFile.Text);
            Assert.Contains("Excel Client", oFile.Text);
        }

        [Fact]
        public void CopiesTakeTheGivenNamesAndTheirShareOfTheValues()
        {
            int iSourceId = _New(_Name, "Source Client");

            // Deep and shallow copies carry the values (a name not given stays the source's), a
            // shell copy none; each copy becomes the session's project.
            string[][] aCopies = { new[] { "Copy_Deep", _Name + " Deep", "", "Source Client" },
                                   new[] { "Copy_Shallow", _Name + " Shallow", "", "Source Client" },
                                   new[] { "Copy_Shell", _Name + " Shell", "", "" } };
            foreach (string[] aCopy in aCopies)
            {
                // Each copy page takes the source id in ProjectId and the new names in the two
                // targets.
                Assert.Equal("$", _Client.Post("AJAX/Project/" + aCopy[0] + ".aspx", "Project:Create:ProjectId", iSourceId.ToString(),
                    "Project:Create:ProductTarget", aCopy[1], "Project:Create:ClientTarget", aCopy[2]).Text);
                int iCopyId = _SessionProjectId();
                string sList = _Find(aCopy[1]);

                // A copy gets a new id and replaces the source as the session's project.
                Assert.NotEqual(iSourceId, iCopyId);
                Assert.Equal(aCopy[1], _Value(sList, "Designation", iCopyId));
                // With a blank client target, deep and shallow copies keep "Source Client" while a
                // shell copy has an empty client.
                Assert.Equal(aCopy[3], _Value(sList, "Client", iCopyId));
            }
            // Copying leaves the source's own client unchanged.
            Assert.Equal("Source Client", _Value(_Find(_Name), "Client", iSourceId));
        }

        [Fact]
        public void DeletedProjectLeavesTheListAndTheSession()
        {
            int iProjectId = _New(_Name, "Delete Client");

            Assert.Equal("$", _Client.Post("AJAX/Project/Delete.aspx", "ProjectId", iProjectId.ToString()).Text);
            // Deleting the session's project leaves the session at -1, and a search no longer
            // lists the project.
            Assert.Equal(-1, _SessionProjectId());
            Assert.DoesNotContain("ProjectSelect", _Find(_Name));
        }

        [Fact]
        public void LockedProjectOpensReadOnlyUntilMadeEditable()
        {
            int iProjectId = _New(_Name, "Lock Client");

            Assert.Equal("$", _Client.Post("AJAX/Project/Set_Read_Only.aspx", "ProjectId", iProjectId.ToString()).Text);
            string sMain = _Client.Get("Main.aspx").Text;
            // Read-only shows in Main.aspx through the IsReadOnly input and through EditReadonly
            // written in place of EditEditable; the grid's ReadOnly value flips from "0" to "1"
            // and back.
            Assert.Contains("<input id=\"IsReadOnly\" value=\"true\"", sMain);
            Assert.Contains("id=\"EditReadonly\"", sMain);
            Assert.DoesNotContain("id=\"EditEditable\"", sMain);
            Assert.Equal("1", _Value(_Find(_Name), "ReadOnly", iProjectId));

            Assert.Equal("$", _Client.Post("AJAX/Project/Set_Editable.aspx", "ProjectId", iProjectId.ToString()).Text);
            sMain = _Client.Get("Main.aspx").Text;
            Assert.Contains("<input id=\"IsReadOnly\" value=\"false\"", sMain);
            Assert.Contains("id=\"EditEditable\"", sMain);
            Assert.Equal("0", _Value(_Find(_Name), "ReadOnly", iProjectId));
        }

        [Fact]
        public void ExportedProjectImportsAsAnEqualNewProject()
        {
            int iProjectId = _New(_Name, "Export Client");
            // The project is made read-only before export so the import can be checked to keep the
            // flag.
            Assert.Equal("$", _Client.Post("AJAX/Project/Set_Read_Only.aspx", "ProjectId", iProjectId.ToString()).Text);

            SiteResponse oFile = _Export(iProjectId);
            Assert.Equal("application/octet-stream", oFile.ContentType);
            // The file name is the client, a space, the designation, " - ", 17 digits and .iXproj.
            Assert.Matches("attachment; filename=\"Export Client " + _Name + " - \\d{17}\\.iXproj\"", oFile.Headers["Content-Disposition"]);

            // The import replies with a script calling parent.ProjectImportResponse, where '$'
            // means success; the session stays on the exported project rather than the new one.
            Assert.Contains("parent.ProjectImportResponse( '$' );", _Import(oFile.Body).Text);
            Assert.Equal(iProjectId, _SessionProjectId());
            string sList = _Find(_Name);
            // Both projects share the name, so the search lists two ids; the import's id is the
            // one that differs from the source's, and Single fails unless exactly one such id is
            // listed.
            int iImportId = Regex.Matches(sList, "ProjectSelect\\( '(\\d+)' \\)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).Single(i => i != iProjectId);
            Assert.Equal("Export Client", _Value(sList, "Client", iImportId));
            Assert.Equal("1", _Value(sList, "ReadOnly", iImportId));

            // The import's own export holds the same tables (the project row's dates aside).
            DataSet oSource = _Read(oFile.Body);
            DataSet oImport = _Read(_Export(iImportId).Body);
            foreach (DataTable oTable in oSource.Tables)
            {
                // For the project table only is_readonly is compared; every other table is
                // compared on all its columns and rows, in order.
                Assert.Equal(_Text(oTable, oTable.TableName == "project" ? "is_readonly" : null), _Text(oImport.Tables[oTable.TableName], oTable.TableName == "project" ? "is_readonly" : null));
            }
            // The designation also travels as an entry's text_value in project_tiles, not only in
            // the project row.
            Assert.Contains(_Name, _Text(oImport.Tables["project_tiles"], "text_value"));
        }

        /// <summary>A table's columns and rows as text (one column only, if given).</summary>
        private static string _Text(DataTable oTable, string sColumn)
        {
            // Keeps every column, or only sColumn when given; an unknown name keeps none, which
            // gives an empty header and an empty line per row.
            var aColumns = oTable.Columns.Cast<DataColumn>().Where(c => sColumn == null || c.ColumnName == sColumn).ToList();
            return string.Join(",", aColumns.Select(c => c.ColumnName)) + "\n" +
                   string.Join("\n", oTable.Rows.Cast<DataRow>().Select(r => string.Join(",", aColumns.Select(c => Convert.ToString(r[c])))));
        }

        [Fact]
        public void UnknownProjectIsRefused()
        {
            // An id taken to belong to no project; it still parses as an int for _Export.
            const string sUnknown = "2147483000";
            string sNotFound = "The error is as follows:\n\nThe project could not be found.";

            Assert.EndsWith(sNotFound, _Client.Post("AJAX/Project/Copy_Deep.aspx", "Project:Create:ProjectId", sUnknown).Text);
            Assert.EndsWith(sNotFound, _Client.Post("AJAX/Project/Copy_Shell.aspx", "Project:Create:ProjectId", sUnknown).Text);
            Assert.EndsWith(sNotFound, _Client.Post("AJAX/Project/Delete.aspx", "ProjectId", sUnknown).Text);
            Assert.EndsWith(sNotFound, _Client.Post("AJAX/Project/Set_Read_Only.aspx", "ProjectId", sUnknown).Text);
            // Export replies with a script, and the message inside it is escaped for JavaScript,
            // so its newlines appear as \n sequences.
            Assert.Contains("parent.CommonError( '!An error occurred when attempting to export the project.\\n\\nThe error is as follows:\\n\\nThe project could not be found.' );", _Export(int.Parse(sUnknown)).Text);
            // No id at all is an improper request.
            Assert.Equal("!An error occurred when attempting to delete the project.\n\nThe error is as follows:\n\nAn improper request was detected.", _Client.Post("AJAX/Project/Delete.aspx").Text);
        }

        [Fact]
        public void ImportOfAFileThatIsNotAProjectIsRefused()
        {
            string sReply = _Import(Encoding.UTF8.GetBytes("not a project file")).Text;
            // Only the shared prefix of the refusal is checked, not its reason.
            Assert.Contains("parent.ProjectImportResponse( '!An error occurred when attempting to import the project.\\n\\nThe error is as follows:\\n\\n", sReply);

            // a configuration file holds no project table
            Assert.Contains("The file holds a table that this import does not take: checklist_options' );", _Import(_Client.Post("AJAX/Configuration/Export.aspx").Body).Text);
        }
    }
}
