/*
 * Small checks of framework behaviour, each building its objects directly in memory without the
 * site or a database. They cover SID bytes to text, XML byte round trips, path and query-string
 * helpers, and the password generator. They also cover page URL history in the session and the
 * rendering of grids, trees, calendars, inputs and charts. The web tests run real Page and control
 * code against hand-made HttpContext and HttpRequest objects, with one session container shared
 * across the history requests so the history persists between them. _Render and the two _Request
 * helpers hold the common setup.
 */
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.Utilities;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.Utilities;
using GALTAVO.Framework.WebApps.WebControls;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// A plain serializable object used as the subject of the XML byte round trip; the test puts
    /// angle brackets in Name to check that markup characters survive.
    /// </summary>
    [Serializable]
    public class Part
    {
        public string Name;
        public int Count;
    }

    public class DataAccessSlipsTests
    {
        [Fact]
        public void BinarySidReadsAsItsStringForm()
        {
            // The second expected form shows the authority written in hexadecimal with a 0x prefix
            // rather than in decimal.
            byte[] oAdministrators = { 1, 2, 0, 0, 0, 0, 0, 5, 32, 0, 0, 0, 32, 2, 0, 0 };
            byte[] oWideAuthority = { 1, 0, 1, 2, 3, 4, 5, 6 };
            Assert.Equal("S-1-5-32-544", ActiveDirectory.GetSid(oAdministrators));
            Assert.Equal("S-1-0x010203040506", ActiveDirectory.GetSid(oWideAuthority));
        }

        [Fact]
        public void ObjectUnloadedToBytesLoadsBack()
        {
            byte[] oBytes = XmlObject.UnloadToBytes(new Part { Name = "bolt <M6>", Count = 12 });
            Part oPart = (Part)XmlObject.LoadFromBytes(new Part(), oBytes);
            Assert.Equal("bolt <M6>", oPart.Name);
            Assert.Equal(12, oPart.Count);
        }
    }

    public class ExtensionsSlipsTests
    {
        [Fact]
        public void PathSeparatorIsTakenLiterally()
        {
            // The separator '.' is matched as a plain character, and the doubled one collapses to
            // a single separator.
            Assert.Equal("a.b", "a..b".ToPath(false, false, '.'));
        }

        [Fact]
        public void ParameterIsRemovedFromQueryWithoutQuestionMark()
        {
            // The input has no leading '?', yet the result gains one once b is removed.
            Assert.Equal("?a=1", "a=1&b=2".RemoveParameter("b"));
        }
    }

    public class UtilitiesSlipsTests
    {
        [Fact]
        public void SecondPasswordFromOneGenerator()
        {
            PasswordGenerator oGenerator = new PasswordGenerator(10);
            Assert.Equal(10, oGenerator.Create().Length);
            // The second Create runs on a task with a five-second wait, so a call that never
            // returns fails the test instead of stalling the run.
            Task<string> oSecond = Task.Run(() => oGenerator.Create());
            Assert.True(oSecond.Wait(5000), "the second Create() did not return");
            Assert.Equal(10, oSecond.Result.Length);
        }
    }

    public class WebAppsSlipsTests
    {
        /// <summary>
        /// Page that drives the session's URL history as a real request would: it pushes its own
        /// URL, reads the last query back, and then optionally peeks.
        /// </summary>
        private class HistoryPage : Page
        {
            public bool PeekLast;
            public string LastUrl;

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                Session.PushLastUrl(this);
                // Read right after the push; on the test's third request it yields the second
                // request's query.
                LastUrl = AppRequest.Load(this).LastQuery;
                // The peek's result is dropped; only its effect on the stored history matters.
                if (PeekLast) Session.PeekLastUrl(Request);
            }
        }

        private static HistoryPage _Request(HttpSessionStateContainer oSession, string sQuery, bool bPeekLast = false)
        {
            // The query goes both into the URL and into the request's query-string argument, so
            // the page sees the same values either way.
            HttpContext oContext = new HttpContext(new HttpRequest("", "http://127.0.0.1/Orders.aspx?" + sQuery, sQuery), new HttpResponse(new StringWriter()));
            // Attaches the shared container, so every call made with it sees the same session
            // values.
            SessionStateUtility.AddHttpSessionStateToContext(oContext, oSession);
            HistoryPage oPage = new HistoryPage { PeekLast = bPeekLast };
            // Runs the page's whole lifecycle, OnLoad included.
            oPage.ProcessRequest(oContext);
            return oPage;
        }

        [Fact]
        public void PeekLastUrlLeavesThePageHistoryAsItIs()
        {
            // The last argument makes the session writable, so each page can store its history in
            // it across the three requests.
            HttpSessionStateContainer oSession = new HttpSessionStateContainer("s", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            _Request(oSession, "p=1");
            _Request(oSession, "p=2", true);
            // Only the second request peeks, and the third still sees ?p=2 as the last URL, so the
            // peek removed nothing from the history.
            Assert.Equal("?p=2", _Request(oSession, "p=3").LastUrl);
        }

        private static DataTable _Amounts()
        {
            // The amounts sum to 10.5 + 1.25 + 2.0 = 13.75, the footer the sum test expects.
            DataTable oTable = new DataTable();
            oTable.Columns.Add("id", typeof(int));
            oTable.Columns.Add("name", typeof(string));
            oTable.Columns.Add("amount", typeof(double));
            oTable.Rows.Add(1, "a", 10.5);
            oTable.Rows.Add(2, "b", 1.25);
            oTable.Rows.Add(3, "c", 2.0);
            return oTable;
        }

        [Fact]
        public void GridSumIsTheSameOnEveryRender()
        {
            TableGrid oGrid = new TableGrid(_Amounts());
            oGrid.FooterType = TableBase.FooterTypes.ColumnSums;
            oGrid.SetColumn("amount", "Amount", "", TableBase.HeaderAlignTypes.Inherit, "", "", "", "", "", null, null, "", "", "", true, "n2", true);
            // Export runs before Render, yet the footer must still show the single total 13.75.
            oGrid.Export();
            string sHtml = oGrid.Render();
            // Formatted with n2 in the test's own culture, so the separators match what the grid
            // writes.
            Assert.Contains("<div>" + 13.75.ToString("n2") + "</div>", sHtml);
        }

        [Fact]
        public void GridSortsByColumnIndexBeforeItsFirstRender()
        {
            TableGrid oGrid = new TableGrid(_Amounts());
            // The sort is set before the first Render, and the rows must come out c, b, a, the
            // reverse of the order they were added.
            oGrid.Sort("1|false", "id");
            string sHtml = oGrid.Render();
            Assert.True(sHtml.IndexOf("<div>c</div>") < sHtml.IndexOf("<div>b</div>"));
            Assert.True(sHtml.IndexOf("<div>b</div>") < sHtml.IndexOf("<div>a</div>"));
        }

        [Fact]
        public void TreeTableExpandStateAfterRenderIsWhatWasRendered()
        {
            DataTable oTable = new DataTable();
            oTable.Columns.Add("name", typeof(string));
            oTable.Columns.Add("level", typeof(int));
            oTable.Rows.Add("A", 0);
            oTable.Rows.Add("A1", 1);
            oTable.Rows.Add("B", 0);
            oTable.Rows.Add("B1", 1);
            TableTree oTree = new TableTree(oTable) { IndentLevelColumn = "level", StartCollapseLevel = 2 };
            // The state is read before rendering, and rendering must leave it unchanged even
            // though the output marks a level-0 row with e="1".
            string sBefore = oTree.TreeExpandState;
            string sHtml = oTree.Render();
            Assert.Contains(" e=\"1\" l=\"0\"", sHtml);
            Assert.Equal(sBefore, oTree.TreeExpandState);
        }

        [Fact]
        public void TreeClosesTheDivsItOpensAroundAHiddenSubtree()
        {
            Tree oTree = new Tree("T", Tree.ExpandStates.All);
            oTree.AppendNode(0, 1, "A");
            // B is not rendered but its child B1 is appended beneath it; the opening and closing
            // div counts must still match.
            oTree.AppendNode(1, 1, "B", bRender: false);
            oTree.AppendNode(2, 1, "B1");
            oTree.AppendNode(1, 1, "C");
            string sHtml = oTree.Render();
            // Splitting on a tag gives one more piece than it has occurrences, so equal lengths
            // mean equal counts.
            Assert.Equal(sHtml.Split(new[] { "<div" }, StringSplitOptions.None).Length, sHtml.Split(new[] { "</div>" }, StringSplitOptions.None).Length);
        }

        private static HttpRequest _Request() { return new HttpRequest("", "http://127.0.0.1/", ""); }

        [Fact]
        public void PreviousYearImageComesFromImagePath()
        {
            // The expected src is ImagePath under the site root followed by the previous-year
            // image name.
            HtmlCalendar oCalendar = new HtmlCalendar(_Request(), 2024, 6) { NavigationFunction = "go", ImagePath = "Skin/" };
            Assert.Contains("src=\"/Skin/last_year.gif\"", oCalendar.Render());
        }

        private static string _Render(Control oControl)
        {
            // Renders one control into a string through an HtmlTextWriter, without a page.
            StringWriter oWriter = new StringWriter();
            oControl.RenderControl(new HtmlTextWriter(oWriter));
            return oWriter.ToString();
        }

        [Fact]
        public void PageCalendarPassesEnableWeekends()
        {
            PageCalendar oControl = new PageCalendar { Calendar = new HtmlCalendar(_Request(), 2024, 6), EnableWeekends = false };
            string sHtml = _Render(oControl);
            // With weekends off, Day_1, a weekend day in that month, has no element, while Day_3,
            // a weekday, keeps one.
            Assert.DoesNotContain("id=\"Day_1\"", sHtml);
            Assert.Contains("id=\"Day_3\"", sHtml);
        }

        [Fact]
        public void ControlRenderedTwiceWritesItsAttributesTwice()
        {
            PageInput oInput = new PageInput { ID = "amount", Value = "12" };
            string sFirst = _Render(oInput);
            Assert.Contains("id=\"amount\" value=\"12\"", sFirst);
            // A second render must give identical output, so the first render does not use up the
            // attributes.
            Assert.Equal(sFirst, _Render(oInput));
        }

        [Fact]
        public void BarChartErrorSpanHasAPlainClass()
        {
            // A chart given no data renders a span with the plain nowrap class first.
            Assert.StartsWith("<span class=\"nowrap\">", _Render(new BarChart()));
        }
    }
}
