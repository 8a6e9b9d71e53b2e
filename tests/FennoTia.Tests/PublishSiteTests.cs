/*
 * Drives the publishing pages of a running site through SiteClient. Each test builds its own
 * project with two completed entries, a type B finding and a PNG attachment, and all tests but the
 * last then switch the session to publish mode. The tests check the report tree HTML and how it
 * remembers node states, the draft PDF, the purchase replies and the refusals. Setup mixes site
 * posts with a direct database insert, so both the site and its database must be reachable. The
 * draft check also needs poppler's pdftotext on the path and reads permissions with iTextSharp.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using GALTAVO.Framework.DataAccess;
using iTextSharp.text.pdf;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// Publishing on the running site: the report tree of publish mode, the draft PDF, and the final
    /// report behind the purchase check, with the billing stand-in answering every account as unpaid.
    /// </summary>
    public class PublishSiteTests
    {
        /// <summary>
        /// Refusal text shared by several endpoints; it is matched with Contains or EndsWith
        /// because the replies wrap it in other text.
        /// </summary>
        private const string Improper = "An improper request was detected.";
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test gets its own client.
        /// </summary>
        private readonly SiteClient _Client = new SiteClient();

        // a 4x3 PNG
        private static readonly byte[] Png = System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAAEElEQVR4nGP4z8AARww4OQD1MQv1NXv7ggAAAABJRU5ErkJggg==");

        /// <summary>
        /// A new project, selected in this session, with two entries completed (the report shows
        /// completed entries): the client, and the manufacturer with a finding and a photo published
        /// inline and in the appendix.
        /// </summary>
        private void _SelectProject()
        {
            int iProjectId = EntryTests.NewProject(_Client);
            // Each pair is a tile id and its text, posted with the same status and as multi-line;
            // a reply other than exactly "$" fails the setup at once.
            foreach (string[] asEntry in new[] { new[] { "106", "Harbor Owner" }, new[] { "101", "Zephyr Motors" } })
            {
                Assert.Equal("$", _Client.Post("AJAX/Tile/Save.aspx", "Hidden:Tile:ProjectId", iProjectId.ToString(), "Hidden:Tile:TileId", asEntry[0],
                    "Hidden:Tile:StatusId", "40", "Hidden:Tile:IsSingleLine", "false", "Editable:Tile:Multi", asEntry[1]).Text);
            }
            // With FindingId -1 and type B on tile 101, this finding is the one the tree and the
            // draft later show as B-1 with its description and recommendation.
            Assert.Equal("$", _Client.Post("AJAX/Finding/Save.aspx", "Hidden:Finding:ProjectId", iProjectId.ToString(), "Hidden:Finding:TileId", "101",
                "Hidden:Finding:FindingId", "-1", "Hidden:Finding:TypeCode", "B",
                "Editable:Finding:Description", "Paint chipped on the hood", "Editable:Finding:Recommendation", "Repaint the panel").Text);
            // The photo goes straight into project_attachment with both publish flags true, which
            // is why the draft test counts two embedded images.
            using (DbConnection oConnection = SqlServer.OpenConnection(DatabaseTests.ConnectionString))
            {
                DataBase.Execute(oConnection, "insert into project_attachment (project_id, tile_id, order_id, data, mime_type, file_extension, is_published_inline, is_published_appendix, create_user_id) values (@project_id, 101, 10, @data, 'image/png', 'png', true, true, -1)",
                    new Dictionary<string, object> { { "@project_id", iProjectId }, { "@data", Png } });
            }
        }

        /// <summary>
        /// Project setup must come first; Set_Mode_Publish then switches this session to publish
        /// mode, which every publishing test except the refusal test relies on.
        /// </summary>
        private void _SelectProjectToPublish()
        {
            _SelectProject();
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Mode_Publish.aspx").Text);
        }

        private string _PublishTree()
        {
            // The PublishContainer check fails the test early if Main.aspx did not render the
            // publish view.
            string sPage = _Client.Get("Main.aspx").Text;
            Assert.Contains("<div id=\"PublishContainer\"", sPage);
            return sPage;
        }

        /// <summary>The PDF's text, by poppler's pdftotext.</summary>
        private static string _PdfText(byte[] abPdf)
        {
            // GetTempFileName creates an empty file that WriteAllBytes overwrites; the finally
            // block deletes it even if pdftotext cannot be started.
            string sFile = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(sFile, abPdf);
                // The trailing "-" makes pdftotext write the text to standard output, which is
                // redirected; redirection needs UseShellExecute false.
                ProcessStartInfo oInfo = new ProcessStartInfo("pdftotext", "\"" + sFile + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
                using (Process oProcess = Process.Start(oInfo))
                {
                    // Reading standard output to the end before WaitForExit keeps the child from
                    // blocking on a full pipe while the test waits for it.
                    string sText = oProcess.StandardOutput.ReadToEnd();
                    oProcess.WaitForExit();
                    return sText;
                }
            }
            finally
            {
                File.Delete(sFile);
            }
        }

        [Fact]
        public void PublishModeShowsTheReportTreeAndKeepsItsNodeStates()
        {
            _SelectProjectToPublish();
            string sTree = _PublishTree();
            // The summary's category "Project Information" and the container it opens.
            string sNode = Regex.Match(sTree, "<h2 id=\"c:0:100:(\\d+)\"").Groups[1].Value;

            Assert.Contains("<span>Client Name</span>", sTree);
            Assert.Contains("Zephyr Motors<br>", sTree);
            Assert.Contains("<span class=\"publish-finding-b\">B-1</span>", sTree);
            Assert.Contains("Paint chipped on the hood<br>", sTree);
            // On a fresh project both the category's container and node_0 render collapsed.
            Assert.Contains("id=\"node_" + sNode + "\" style=\"display: none;\"", sTree);
            Assert.Contains("id=\"node_0\" style=\"display: none;\"", sTree);

            // State 1 with LastNodeId opens that node; after the reload node_0 and the category's
            // node lose the hidden style, and the focus input has no value.
            Assert.Equal("$", _Client.Post("AJAX/Publish/Set_Tree_State.aspx", "State", "1", "LastNodeId", sNode).Text);
            sTree = _PublishTree();
            Assert.Contains("id=\"node_0\">", sTree);
            Assert.Contains("id=\"node_" + sNode + "\">", sTree);
            Assert.Contains("<input id=\"PublishFocusNode\" type=\"hidden\" />", sTree);

            // State 0 collapses the listed node again while Node records it as the focus, so
            // node_0 stays open and PublishFocusNode carries the full c:0:100:<id> key.
            Assert.Equal("$", _Client.Post("AJAX/Publish/Set_Node_States.aspx", "State", "0", "List", sNode, "Node", "c:0:100:" + sNode).Text);
            sTree = _PublishTree();
            Assert.Contains("id=\"node_0\">", sTree);
            Assert.Contains("id=\"node_" + sNode + "\" style=\"display: none;\"", sTree);
            Assert.Contains("<input id=\"PublishFocusNode\" value=\"c:0:100:" + sNode + "\"", sTree);
        }

        [Fact]
        public void DraftIsAWatermarkedPdfOfTheProjectWithTheOwnerPassword()
        {
            _SelectProjectToPublish();
            // IsAppendixOnly 0 is posted here; the text checks below then find the entries and the
            // finding as well as the watermark.
            SiteResponse oDraft = _Client.Post("AJAX/Publish/Draft.aspx", "Publish:Export:IsAppendixOnly", "0");

            Assert.Equal("application/pdf", oDraft.ContentType);
            string sText = _PdfText(oDraft.Body);
            Assert.Contains("Harbor Owner", sText);
            Assert.Contains("Zephyr Motors", sText);
            Assert.Contains("Finding B-1", sText);
            Assert.Contains("Repaint the panel", sText);
            Assert.Contains("For Review Only", sText);
            // The photo, fetched by the converter through AJAX/Attachment/View.ashx: inline and in the appendix.
            Assert.Equal(2, Regex.Matches(Encoding.ASCII.GetString(oDraft.Body), "/Subtype/Image").Count);
            // It opens without a password; the database password is its owner password.
            Assert.False(new PdfReader(oDraft.Body).IsOpenedWithFullPermissions);
            Assert.True(new PdfReader(oDraft.Body, Encoding.ASCII.GetBytes("fennotia")).IsOpenedWithFullPermissions);
        }

        [Fact]
        public void UnpaidPublisherIsLedFromSignInToThePurchaseAndRefusedTheFinalReport()
        {
            _SelectProjectToPublish();

            // Before sign-in, Get_Status answers code 4 with the sign-in form.
            Assert.StartsWith("$4<form id=\"PublishSignInForm\"", _Client.Post("AJAX/Publish/Final/Get_Status.aspx").Text);
            // An account the billing side reports as unpaid gets code 1 with the purchase page,
            // whose grand total is 25.00.
            string sPurchase = _Client.Post("AJAX/Publish/Final/Control/Sign_In.aspx", "Purchase:SignIn:EmailAddress", "unpaid@example.com", "Purchase:SignIn:Password", "secret", "Purchase:SignIn:Persist", "0").Text;
            Assert.StartsWith("$1", sPurchase);
            Assert.Contains("id=\"PurchaseGrandTotal\" class=\"t5 cff6 bold right w60 nowrap\">$25.00</div>", sPurchase);
            // Applying a coupon also answers code 1, so the reply stays on the purchase page.
            Assert.StartsWith("$1", _Client.Post("AJAX/Publish/Final/Control/Coupon_Apply.aspx", "PurchaseCouponCodeEditable", "FREE").Text);
            // The charge answers code 3 with a message block; the account stays unpaid, so the
            // export that follows is refused.
            Assert.StartsWith("$3<div class=\"p20\">", _Client.Post("AJAX/Publish/Final/Control/Card_Charge.aspx", "IsFree", "0", "CouponCode", "", "GrandTotal", "25.00").Text);

            Assert.Contains(Improper, _Client.Post("AJAX/Publish/Final/Export.aspx", "Publish:Export:IsAppendixOnly", "0").Text);
        }

        [Fact]
        public void AccountPagesAnswerWithTheServiceCodes()
        {
            _SelectProjectToPublish();

            // Each reply starts with "$" and a one-digit code: 7 comes with the account form,
            // while create and reset answer only 8 and 6.
            Assert.StartsWith("$7<form id=\"PublishAccountForm\"", _Client.Post("AJAX/Publish/Final/View/New_Account.aspx").Text);
            Assert.Equal("$8", _Client.Post("AJAX/Publish/Final/Control/Account_Create.aspx", "Purchase:Account:CompanyName", "Acme", "Purchase:Account:EmailAddress", "new@example.com", "Purchase:Account:Password", "secret").Text);
            Assert.Equal("$6", _Client.Post("AJAX/Publish/Final/Control/Password_Reset.aspx", "Purchase:SignIn:EmailAddress", "new@example.com").Text);
        }

        [Fact]
        public void PublishingOutsidePublishModeIsRefused()
        {
            // Without Set_Mode_Publish the session is not in publish mode.
            _SelectProject();

            // Draft.aspx wraps the refusal in a parent.CommonError script call with escaped
            // newlines, while Get_Status only ends with the bare message.
            Assert.Contains("parent.CommonError( '!An error occurred when attempting to publish the report.\\n\\nThe error is as follows:\\n\\n" + Improper + "' );", _Client.Post("AJAX/Publish/Draft.aspx").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Publish/Final/Get_Status.aspx").Text);
        }
    }
}
