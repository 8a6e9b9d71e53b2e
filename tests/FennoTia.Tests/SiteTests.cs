/*
 * Checks the running site's main page over HTTP: posts to the AJAX action pages change state held
 * in the cookie session, and a following GET of Main.aspx is searched for ids, hidden inputs and
 * markup fragments. An action post answers the plain text "$" when it is accepted, so most steps
 * assert that reply before reading the page. Tests that need a project call _SelectProject, which
 * writes a new project straight into the database through DatabaseTests.ConnectionString and then
 * selects it in the session. Because the session lives in _Client's cookies, every request in one
 * test has to go through that same client.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Net;
using System.Text.RegularExpressions;
using GALTAVO.Framework.DataAccess;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// The running site's main page, its modes and navigation state, the session ping and the
    /// chart images, over HTTP as the browser's script calls them.
    /// </summary>
    public class SiteTests
    {
        /// <summary>
        /// xUnit builds a new SiteTests for each fact, so each test starts with an empty cookie
        /// container and its own site session; a mode or selection set in one test does not carry
        /// into another's session.
        /// </summary>
        private readonly SiteClient _Client = new SiteClient();

        /// <summary>
        /// A project with every enabled category and entry of the seed configuration, its client
        /// set, selected in this session.
        /// </summary>
        private int _SelectProject()
        {
            int iProjectId;
            using (DbConnection oConnection = SqlServer.OpenConnection(DatabaseTests.ConnectionString))
            {
                // The project row takes -1 for both user ids, and its generated id comes back
                // through "returning" as the first cell of the first row.
                iProjectId = (int)DataBase.GetDataTable(oConnection, "insert into project (create_user_id, modify_user_id) values (-1, -1) returning project_id").Rows[0][0];
                Dictionary<string, object> oParameters = new Dictionary<string, object> { { "@project_id", iProjectId }, { "@client", "Acme Client" } };
                DataBase.Execute(oConnection, "insert into project_categories (project_id, category_id) select @project_id, category_id from categories where order_id > 0", oParameters);
                // Only tiles of type_id 1 with order_id above zero get rows; the next update needs
                // tile 106 among them, or it changes no row and the "(Acme Client)" title check
                // later fails.
                DataBase.Execute(oConnection, "insert into project_tiles (project_id, tile_id) select @project_id, tile_id from tiles where type_id = 1 and order_id > 0", oParameters);
                DataBase.Execute(oConnection, "update project_tiles set text_value = @client where project_id = @project_id and tile_id = 106", oParameters);
            }
            // The selection is stored in the session, so it only affects later requests sent
            // through this same _Client.
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Project.aspx", "Id", iProjectId.ToString()).Text);
            return iProjectId;
        }

        /// <summary>
        /// Every page read goes through here, so an error status fails at once instead of as a
        /// missing element later; SiteClient does not follow redirects, so a redirect fails here
        /// too.
        /// </summary>
        private SiteResponse _Main()
        {
            SiteResponse oPage = _Client.Get("Main.aspx");
            Assert.Equal(HttpStatusCode.OK, oPage.Status);
            return oPage;
        }

        [Fact]
        public void MainPageOpensOnTheProjectSelection()
        {
            // A fresh session has no project selected, so the page is the project picker: the
            // filter form is there and the editing containers are not.
            SiteResponse oPage = _Main();

            Assert.Contains("<title>FennoTia : FennoTia :: Select A Project</title>", oPage.Text);
            Assert.True(oPage.HasElement("HeaderMenu"));
            Assert.True(oPage.HasElement("GlobalAboutVersionNumber"));
            Assert.True(oPage.HasElement("FilterProjectForm"));
            Assert.False(oPage.HasElement("CategoryContainer"));
            // The site's address, as scripts/start.sh prints it, is the same page.
            Assert.Contains("Select A Project</title>", _Client.Get("").Text);
        }

        [Fact]
        public void SelectedProjectOpensTheEditingControls()
        {
            int iProjectId = _SelectProject();
            SiteResponse oPage = _Main();

            // The title ends with the client name that _SelectProject wrote to tile 106, and the
            // hidden ProjectId input echoes the selected id.
            Assert.Contains("(Acme Client)</title>", oPage.Text);
            Assert.Contains("<input id=\"ProjectId\" value=\"" + iProjectId + "\"", oPage.Text);
            foreach (string sId in new[] { "CategoryContainer", "OptionsContainer", "TileContainer", "EditContainer", "SummaryContainer", "DetailContainer", "AttachmentContainer", "CheckContainer" })
            {
                // The id is passed as the failure message, so a failing run names the missing
                // container.
                Assert.True(oPage.HasElement(sId), sId);
            }
            Assert.False(oPage.HasElement("FilterProjectForm"));
        }

        [Fact]
        public void SettingsModeShowsTheSettingsControl()
        {
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Mode_Settings.aspx").Text);
            // The tab is stored in the session; the page echoes it into SettingsTabName, so this
            // post has to come before the GET.
            Assert.Equal("$", _Client.Post("AJAX/Settings/Set_Tab.aspx", "Tab", "Email").Text);
            SiteResponse oPage = _Main();

            Assert.True(oPage.HasElement("SettingsBody"));
            Assert.Contains("<input id=\"SettingsTabName\" value=\"Email\"", oPage.Text);
            Assert.Contains("CommonInitialize( 'SettingsInitialize'", oPage.Text);
            Assert.False(oPage.HasElement("FilterProjectForm"));
        }

        [Fact]
        public void ConfigurationModeShowsTheConfigurationControls()
        {
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Mode_Configuration.aspx").Text);
            // Category 101 is selected while configuration mode is on; the page is then expected
            // to hold both catid 100 and tileid 210 markup, whereas outside configuration mode
            // category 100 leaves tile 210 out.
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Category.aspx", "Id", "101").Text);
            SiteResponse oPage = _Main();

            Assert.Contains("<input id=\"IsConfigMode\" value=\"true\"", oPage.Text);
            Assert.Contains("CommonInitialize( 'ConfigInitialize'", oPage.Text);
            Assert.Contains("catid=\"100\"", oPage.Text);
            Assert.Contains("tileid=\"210\"", oPage.Text);
            Assert.Contains("<option value=\"101\">Report Pages</option>", oPage.Text);
            Assert.True(oPage.HasElement("TileConfigDefaultVisible"));
        }

        [Fact]
        public void ReorderModeTurnsOnInConfiguration()
        {
            // The reply to this post is not checked here;
            // ConfigurationModeShowsTheConfigurationControls covers it. Reorder mode is turned on
            // only after it.
            _Client.Post("AJAX/Actions/Set_Mode_Configuration.aspx");
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Mode_Reorder.aspx").Text);
            SiteResponse oPage = _Main();

            Assert.Contains("<input id=\"IsReorderMode\" value=\"true\"", oPage.Text);
            Assert.Contains("Exit Button Reorder Mode", oPage.Text);
            Assert.Contains("Images/Application/Reorder_On.png", oPage.Text);
        }

        [Fact]
        public void PublishModeOffersThePublishMenu()
        {
            // The menu is checked as absent first, so the test shows that the publish post adds it
            // rather than the page always having it.
            Assert.DoesNotContain("Publish Final Full Report", _Main().Text);
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Mode_Publish.aspx").Text);

            Assert.Contains("Publish Final Full Report", _Main().Text);
        }

        [Fact]
        public void ProjectModeReturnsToTheProjectSelection()
        {
            // A project is selected first, so the later return to the picker comes from the mode
            // post and not from an empty session.
            _SelectProject();
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Mode_Project.aspx").Text);
            SiteResponse oPage = _Main();

            Assert.True(oPage.HasElement("FilterProjectForm"));
            Assert.False(oPage.HasElement("CategoryContainer"));
            // The exit label sits in an inline handler whose quote the page writes as &#39;, so
            // the expected text includes that entity.
            Assert.Contains("Set_Mode_Project&#39; );\">Exit Project Selection Mode", oPage.Text);
        }

        [Fact]
        public void SelectedCategoryShowsItsEntries()
        {
            _SelectProject();
            // The first applicable category, "All Entries", holds every entry.
            Assert.Contains("<input id=\"CategoryId\" value=\"10\"", _Main().Text);
            // Moving from category 10 to 100 narrows the entries: tile 106 stays on the page and
            // tile 210 does not.
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Category.aspx", "Id", "100").Text);
            SiteResponse oPage = _Main();

            Assert.Contains("<input id=\"CategoryId\" value=\"100\"", oPage.Text);
            Assert.Contains("tileid=\"106\"", oPage.Text);
            Assert.DoesNotContain("tileid=\"210\"", oPage.Text);
        }

        [Fact]
        public void FilterSetsTheEntryFilter()
        {
            _SelectProject();
            // Filter 40 is expected to render as the Completed icon and the "Filter: Completed"
            // title.
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Filter.aspx", "Id", "40").Text);
            SiteResponse oPage = _Main();

            Assert.Contains("Images/Application/Filter_Completed.png", oPage.Text);
            Assert.Contains("title=\"Filter: Completed\"", oPage.Text);
        }

        [Fact]
        public void KeepAliveAnswersOne()
        {
            // No project is selected here; the ping is expected to answer "1" on a fresh session.
            SiteResponse oReply = _Client.Get("AJAX/Framework/Keep_Alive.aspx");

            Assert.Equal(HttpStatusCode.OK, oReply.Status);
            Assert.Equal("1", oReply.Text);
        }

        [Fact]
        public void HeaderBarChartImageIsARecolouredPng()
        {
            _SelectProject();
            string sMain = _Main().Text;
            // The capture takes the img src just after the HeaderProjectBarChart element's opening
            // tag and leaves out the leading "/", so new Uri(Site, path) resolves it under Site's
            // own path rather than at the host root.
            string sSource = Regex.Match(sMain, "id=\"HeaderProjectBarChart\"[^>]*><img src=\"/([^\"]+)\"").Groups[1].Value;
            Assert.StartsWith("Framework/Get_PNG.ashx?image=Bar_Chart|bevel|", sSource);

            SiteResponse oImage = _Client.Get(sSource);
            // The same image with other parameters after "bevel|"; the final check expects
            // different bytes, which shows the parameters change the rendered image.
            SiteResponse oShifted = _Client.Get("Framework/Get_PNG.ashx?image=Bar_Chart|bevel|-135|100");

            Assert.Equal("image/png", oImage.ContentType);
            // A PNG file begins with the signature byte 0x89 followed by the ASCII letters "PNG".
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { oImage.Body[0], oImage.Body[1], oImage.Body[2], oImage.Body[3] });
            Assert.Equal("image/png", oShifted.ContentType);
            Assert.NotEqual(oImage.Body, oShifted.Body);
        }

        [Fact]
        public void GetOfAPostOnlyPageIsRefused()
        {
            SiteResponse oReply = _Client.Get("AJAX/Checklist/Load_Items.aspx");

            // The refusal comes back as status 200 with text starting with "!", so only the body
            // tells it apart from a success.
            Assert.Equal(HttpStatusCode.OK, oReply.Status);
            Assert.Equal("!An improper request was detected.", oReply.Text);
        }
    }
}
