using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Text;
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
        private const string Improper = "An improper request was detected.";
        private readonly SiteClient _Client = new SiteClient();

        /// <summary>
        /// A project with every entry of the seed configuration completed (the report shows
        /// completed entries), a client, a manufacturer with a finding, selected in this session.
        /// </summary>
        private void _SelectProject()
        {
            int iProjectId;
            using (DbConnection oConnection = SqlServer.OpenConnection(DatabaseTests.ConnectionString))
            {
                iProjectId = (int)DataBase.GetDataTable(oConnection, "insert into project (create_user_id, modify_user_id) values (-1, -1) returning project_id").Rows[0][0];
                Dictionary<string, object> oParameters = new Dictionary<string, object> { { "@project_id", iProjectId } };
                DataBase.Execute(oConnection, "insert into project_categories (project_id, category_id) select @project_id, category_id from categories where order_id > 0", oParameters);
                DataBase.Execute(oConnection, "insert into project_tiles (project_id, tile_id, status_id, text_value) select @project_id, tile_id, 40, case tile_id when 106 then 'Acme Client' when 101 then 'Zephyr Motors' end from tiles where type_id = 1 and order_id > 0", oParameters);
                DataBase.Execute(oConnection, "insert into project_finding (project_id, tile_id, type_code, description, recommendation, order_id, create_user_id) values (@project_id, 101, 'B', 'Paint chipped on the hood', 'Repaint the panel', 10, -1)", oParameters);
            }
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Project.aspx", "Id", iProjectId.ToString()).Text);
        }

        private void _SelectProjectToPublish()
        {
            _SelectProject();
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Mode_Publish.aspx").Text);
        }

        private string _PublishTree()
        {
            string sPage = _Client.Get("Main.aspx").Text;
            Assert.Contains("<div id=\"PublishContainer\"", sPage);
            return sPage;
        }

        /// <summary>The PDF's text, by poppler's pdftotext.</summary>
        private static string _PdfText(byte[] abPdf)
        {
            string sFile = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(sFile, abPdf);
                ProcessStartInfo oInfo = new ProcessStartInfo("pdftotext", "\"" + sFile + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
                using (Process oProcess = Process.Start(oInfo))
                {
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

            Assert.Contains("<span>Client Name</span>", sTree);
            Assert.Contains("Zephyr Motors<br>", sTree);
            Assert.Contains("<span class=\"publish-finding-b\">B-1</span>", sTree);
            Assert.Contains("Paint chipped on the hood<br>", sTree);
            Assert.Contains("id=\"node_3\" style=\"display: none;\"", sTree);

            Assert.Equal("$", _Client.Post("AJAX/Publish/Set_Node_States.aspx", "State", "1", "List", "3|4", "Node", "c:0:100:4").Text);
            sTree = _PublishTree();
            Assert.Contains("id=\"node_3\">", sTree);
            Assert.Contains("id=\"node_4\">", sTree);
            Assert.Contains("<input id=\"PublishFocusNode\" value=\"c:0:100:4\"", sTree);

            Assert.Equal("$", _Client.Post("AJAX/Publish/Set_Tree_State.aspx", "State", "0", "LastNodeId", "20").Text);
            sTree = _PublishTree();
            Assert.Contains("id=\"node_2\" style=\"display: none;\"", sTree);
            Assert.Contains("id=\"node_4\" style=\"display: none;\"", sTree);
            Assert.Contains("<input id=\"PublishFocusNode\" type=\"hidden\" />", sTree);
        }

        [Fact]
        public void DraftIsAWatermarkedPdfOfTheProjectWithTheOwnerPassword()
        {
            _SelectProjectToPublish();
            SiteResponse oDraft = _Client.Post("AJAX/Publish/Draft.aspx", "Publish:Export:IsAppendixOnly", "0");

            Assert.Equal("application/pdf", oDraft.ContentType);
            string sText = _PdfText(oDraft.Body);
            Assert.Contains("Acme Client", sText);
            Assert.Contains("Zephyr Motors", sText);
            Assert.Contains("Finding B-1", sText);
            Assert.Contains("Repaint the panel", sText);
            Assert.Contains("For Review Only", sText);
            // It opens without a password; the database password is its owner password.
            Assert.False(new PdfReader(oDraft.Body).IsOpenedWithFullPermissions);
            Assert.True(new PdfReader(oDraft.Body, Encoding.ASCII.GetBytes("fennotia")).IsOpenedWithFullPermissions);
        }

        [Fact]
        public void UnpaidPublisherIsLedFromSignInToThePurchaseAndRefusedTheFinalReport()
        {
            _SelectProjectToPublish();

            Assert.StartsWith("$4<form id=\"PublishSignInForm\"", _Client.Post("AJAX/Publish/Final/Get_Status.aspx").Text);
            string sPurchase = _Client.Post("AJAX/Publish/Final/Control/Sign_In.aspx", "Purchase:SignIn:EmailAddress", "unpaid@example.com", "Purchase:SignIn:Password", "secret", "Purchase:SignIn:Persist", "0").Text;
            Assert.StartsWith("$1", sPurchase);
            Assert.Contains("id=\"PurchaseGrandTotal\" class=\"t5 cff6 bold right w60 nowrap\">$25.00</div>", sPurchase);
            Assert.StartsWith("$1", _Client.Post("AJAX/Publish/Final/Control/Coupon_Apply.aspx", "PurchaseCouponCodeEditable", "FREE").Text);
            Assert.StartsWith("$3<div class=\"p20\">", _Client.Post("AJAX/Publish/Final/Control/Card_Charge.aspx", "IsFree", "0", "CouponCode", "", "GrandTotal", "25.00").Text);

            Assert.Contains(Improper, _Client.Post("AJAX/Publish/Final/Export.aspx", "Publish:Export:IsAppendixOnly", "0").Text);
        }

        [Fact]
        public void AccountPagesAnswerWithTheServiceCodes()
        {
            _SelectProjectToPublish();

            Assert.StartsWith("$7<form id=\"PublishAccountForm\"", _Client.Post("AJAX/Publish/Final/View/New_Account.aspx").Text);
            Assert.Equal("$8", _Client.Post("AJAX/Publish/Final/Control/Account_Create.aspx", "Purchase:Account:CompanyName", "Acme", "Purchase:Account:EmailAddress", "new@example.com", "Purchase:Account:Password", "secret").Text);
            Assert.Equal("$6", _Client.Post("AJAX/Publish/Final/Control/Password_Reset.aspx", "Purchase:SignIn:EmailAddress", "new@example.com").Text);
        }

        [Fact]
        public void PublishingOutsidePublishModeIsRefused()
        {
            _SelectProject();

            Assert.Contains("parent.CommonError( '!An error occurred when attempting to publish the report.\\n\\nThe error is as follows:\\n\\n" + Improper + "' );", _Client.Post("AJAX/Publish/Draft.aspx").Text);
            Assert.EndsWith(Improper, _Client.Post("AJAX/Publish/Final/Get_Status.aspx").Text);
        }
    }
}
