/*
 * Drives the organisation settings endpoints through a SiteClient in the same way the Settings
 * control's script does. Most tests read Main.aspx, scrape its Settings fields into a dictionary
 * shaped like the browser's post, change some entries and post them to Save, then read the page
 * again to check what stuck. Image and import uploads go through _Upload as hand-built multipart
 * bodies. The test e-mail tests start a one-connection SMTP server on loopback and inspect the
 * lines it received. The constructor's export and Dispose's import bracket every test, so the
 * order in which tests run doesn't matter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// The organisation settings over HTTP as the Settings control's script calls them: save,
    /// images, the test e-mail and the settings file. Each test puts the settings back as it found
    /// them (export before, import after), since the other tests share them.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        // a 4x3 PNG, and a 2x2 BMP (a type the image upload turns into JPEG)
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAAEElEQVR4nGP4z8AARww4OQD1MQv1NXv7ggAAAABJRU5ErkJggg==");
        private static readonly byte[] Bmp = Convert.FromBase64String("Qk1GAAAAAAAAADYAAAAoAAAAAgAAAAIAAAABABgAAAAAABAAAAATCwAAEwsAAAAAAAAAAAAAAAD/AAD/AAAAAP8AAP8AAA==");

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own client and its own
        /// snapshot.
        /// </summary>
        private readonly SiteClient _Client = new SiteClient();
        /// <summary>
        /// Raw bytes of the export taken before the test touches anything; Dispose posts them back
        /// exactly as received.
        /// </summary>
        private readonly byte[] _Snapshot;

        public SettingsTests()
        {
            // The export has to happen first, before settings mode or any save, so the snapshot
            // shows the state the other tests expect.
            _Snapshot = _Client.Post("AJAX/Settings/Export.aspx").Body;
            // "$" is the success reply throughout these endpoints; any other reply fails the
            // constructor, and the test body never runs.
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Mode_Settings.aspx").Text);
        }

        public void Dispose()
        {
            // The import's reply isn't checked here, so a failed restore doesn't fail the test
            // that just ran.
            _Upload("AJAX/Settings/Import.aspx", "Settings:Import:File", _Snapshot);
        }

        /// <summary>Main.aspx in settings mode (the constructor turns it on).</summary>
        private string _SettingsPage()
        {
            return _Client.Get("Main.aspx").Text;
        }

        /// <summary>The Settings control's fields as the browser would post them.</summary>
        private static Dictionary<string, string> _Form(string sPage)
        {
            Dictionary<string, string> oForm = new Dictionary<string, string>();
            // Group 1 is the element id and group 2 is the rest of the tag's attributes, which the
            // next lines search for type, checked and value.
            foreach (Match m in Regex.Matches(sPage, "<input id=\"(Settings\\w+)\"([^>]*)>"))
            {
                // An unchecked checkbox is left out, as a browser would leave it out; a checked
                // one posts its value attribute.
                if (m.Groups[2].Value.Contains("type=\"checkbox\"") && !m.Groups[2].Value.Contains("checked"))
                    continue;
                // A tag without a value attribute gives an empty string, because a failed match's
                // group value is empty. Entities are decoded so that text posts back as it was
                // stored.
                oForm[m.Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(m.Groups[2].Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            foreach (Match m in Regex.Matches(sPage, "<select id=\"(Settings\\w+)\".*?</select>", RegexOptions.Singleline))
            {
                // This uses the option marked selected, or the first option as a browser would. A
                // select with no options gets an empty value.
                Match oSelected = Regex.Match(m.Value, "<option value=\"([^\"]*)\" selected");
                oForm[m.Groups[1].Value] = (oSelected.Success ? oSelected : Regex.Match(m.Value, "<option value=\"([^\"]*)\"")).Groups[1].Value;
            }
            // Singleline lets a textarea's content span several lines; a later loop overwrites any
            // earlier entry with the same id.
            foreach (Match m in Regex.Matches(sPage, "<textarea id=\"(Settings\\w+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                oForm[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            return oForm;
        }

        private string _Save(Dictionary<string, string> oForm)
        {
            // Flattens the dictionary into alternating names and values, so {A:1, B:2} is posted
            // as "A","1","B","2".
            return _Client.Post("AJAX/Settings/Save.aspx", oForm.SelectMany(x => new[] { x.Key, x.Value }).ToArray()).Text;
        }

        /// <summary>The row number of the inspector of this name on the settings page.</summary>
        private static string _InspectorRow(Dictionary<string, string> oForm, string sName)
        {
            // Single throws when no row, or more than one row, carries the name, so a test fails
            // if the inspector went unsaved or was saved twice. For the key
            // "SettingsInspectorName_3" the result is "3".
            return oForm.Single(x => x.Key.StartsWith("SettingsInspectorName_") && x.Value == sName).Key.Substring("SettingsInspectorName_".Length);
        }

        private SiteResponse _Upload(string sPath, string sField, byte[] abFile)
        {
            // A fresh GUID makes it very unlikely that the boundary text also appears inside the
            // file bytes.
            string sBoundary = "----SettingsTests" + Guid.NewGuid().ToString("N");
            MemoryStream oBody = new MemoryStream();
            byte[] abHead = Encoding.UTF8.GetBytes("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"" + sField + "\"; filename=\"upload\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            byte[] abTail = Encoding.UTF8.GetBytes("\r\n--" + sBoundary + "--\r\n");
            oBody.Write(abHead, 0, abHead.Length);
            // The file goes into the body as raw bytes, with no text encoding, so binary images
            // arrive intact.
            oBody.Write(abFile, 0, abFile.Length);
            oBody.Write(abTail, 0, abTail.Length);
            return _Client.Send("POST", sPath, "multipart/form-data; boundary=" + sBoundary, oBody.ToArray());
        }

        [Fact]
        public void SavedSettingsShowInTheControlAndTakeEffect()
        {
            Dictionary<string, string> oForm = _Form(_SettingsPage());
            // The current count becomes the suffix of the added row, and the count is raised by
            // one. A count of 2 gives a new row "_2" and a posted count of 3.
            string sRow = oForm["SettingsInspectorCount"];
            oForm["SettingsCompanyName"] = "Acme Inspections";
            oForm["SettingsFontSize"] = "14";
            oForm["SettingsGeneralNameProperty1"] = "113";
            oForm["SettingsInspectorCount"] = (int.Parse(sRow) + 1).ToString();
            // These tests post the id -1 for each inspector row they add.
            oForm["SettingsInspectorId_" + sRow] = "-1";
            oForm["SettingsInspectorName_" + sRow] = "Ann Example";
            oForm["SettingsInspectorTitle_" + sRow] = "Chief Inspector";

            Assert.Equal("$", _Save(oForm));
            string sPage = _SettingsPage();
            Dictionary<string, string> oSaved = _Form(sPage);

            // The font size is checked in the rendered page, which shows the setting takes effect
            // and isn't only stored.
            Assert.Contains("font-size:14px", sPage);
            Assert.Equal("Acme Inspections", oSaved["SettingsCompanyName"]);
            Assert.Equal("14", oSaved["SettingsFontSize"]);
            Assert.Equal("113", oSaved["SettingsGeneralNameProperty1"]);
            // The row is looked up by name, because the saved row order need not match the posted
            // one.
            Assert.Equal("Chief Inspector", oSaved["SettingsInspectorTitle_" + _InspectorRow(oSaved, "Ann Example")]);
        }

        [Fact]
        public void SaveRefusesAnInspectorWithoutAName()
        {
            Dictionary<string, string> oForm = _Form(_SettingsPage());
            string sRow = oForm["SettingsInspectorCount"];
            oForm["SettingsCompanyName"] = "Not Saved";
            oForm["SettingsInspectorCount"] = (int.Parse(sRow) + 1).ToString();
            oForm["SettingsInspectorId_" + sRow] = "-1";
            oForm["SettingsInspectorName_" + sRow] = "";
            // The row carries image data, so it isn't empty, but it has no name.
            oForm["SettingsInspectorData_" + sRow] = Convert.ToBase64String(Png);

            string sReply = _Save(oForm);

            Assert.StartsWith("!An error occurred when attempting to save the global settings.", sReply);
            // The message counts rows from one. With a count of 2, the new row is "_2" and the
            // message reports row 3.
            Assert.EndsWith("A name was not specified for the inspector on row " + (int.Parse(sRow) + 1), sReply);
            // The whole save is refused, so the company name posted with the bad row isn't stored
            // either.
            Assert.NotEqual("Not Saved", _Form(_SettingsPage())["SettingsCompanyName"]);
        }

        [Fact]
        public void UploadedImagesComeBackAsBase64AndSavedOnesAreServed()
        {
            // The upload's reply is a script that calls parent.SettingsImageSetData with the
            // extension, MIME type and base64 data. PNG data comes back unchanged.
            string sPng = _Upload("AJAX/Settings/Get_Image_Data.aspx", "Settings:Image:Import", Png).Text;
            string sBmp = _Upload("AJAX/Settings/Get_Image_Data.aspx", "Settings:Image:Import", Bmp).Text;
            Assert.Contains("parent.SettingsImageSetData( 'png', 'image/png', '" + Convert.ToBase64String(Png) + "' );", sPng);
            // The converted JPEG can't be compared byte for byte, so only the start of its reply
            // is checked.
            Assert.Contains("parent.SettingsImageSetData( 'jpg', 'image/jpeg', '/9j/", sBmp);

            Dictionary<string, string> oForm = _Form(_SettingsPage());
            string sRow = oForm["SettingsInspectorCount"];
            // The Changed flags tell Save to store the posted image data for the logo and for the
            // new inspector.
            oForm["SettingsCompanyLogoChanged"] = "1";
            oForm["SettingsCompanyLogoData"] = Convert.ToBase64String(Png);
            oForm["SettingsCompanyLogoMimeType"] = "image/png";
            oForm["SettingsCompanyLogoExtension"] = "png";
            oForm["SettingsInspectorCount"] = (int.Parse(sRow) + 1).ToString();
            oForm["SettingsInspectorId_" + sRow] = "-1";
            oForm["SettingsInspectorName_" + sRow] = "Sam Signer";
            oForm["SettingsInspectorData_" + sRow] = Convert.ToBase64String(Png);
            oForm["SettingsInspectorMimeType_" + sRow] = "image/png";
            oForm["SettingsInspectorExtension_" + sRow] = "png";
            oForm["SettingsInspectorChanged_" + sRow] = "1";
            Assert.Equal("$", _Save(oForm));

            string sPage = _SettingsPage();
            string sSignatureRow = _InspectorRow(_Form(sPage), "Sam Signer");
            // The captured src drops its leading "/" so that the client can request it as a
            // relative path. HtmlDecode turns an escaped "&amp;" in the query back into "&".
            string sLogoUrl = WebUtility.HtmlDecode(Regex.Match(sPage, "<img id=\"SettingsCompanyLogoImage\" src=\"/([^\"]+)\"").Groups[1].Value);
            string sSignatureUrl = WebUtility.HtmlDecode(Regex.Match(sPage, "<img id=\"SettingsInspectorImage_" + sSignatureRow + "\" src=\"/([^\"]+)\"").Groups[1].Value);
            SiteResponse oLogo = _Client.Get(sLogoUrl);
            SiteResponse oSignature = _Client.Get(sSignatureUrl);

            Assert.StartsWith("AJAX/Publish/Logo.ashx", sLogoUrl);
            Assert.Equal("image/png", oLogo.ContentType);
            Assert.Equal(Png, oLogo.Body);
            Assert.StartsWith("AJAX/Settings/Signature.ashx", sSignatureUrl);
            Assert.Equal("image/png", oSignature.ContentType);
            // The expected download name is the inspector's name with its space turned into an
            // underscore, followed by the stored extension.
            Assert.Equal("inline; filename=\"Sam_Signer.png\"", oSignature.Headers["Content-Disposition"]);
            Assert.Equal(Png, oSignature.Body);
        }

        [Fact]
        public void UploadThatIsNotAnImageIsRefused()
        {
            string sReply = _Upload("AJAX/Settings/Get_Image_Data.aspx", "Settings:Image:Import", Encoding.UTF8.GetBytes("not an image")).Text;

            Assert.Contains("parent.CommonError( '!An error occurred when attempting to open the selected file.", sReply);
            Assert.Contains("The selected file is not a valid bitmap image file.' );", sReply);
        }

        /// <summary>An SMTP server on loopback for one message; it asks for AUTH LOGIN.</summary>
        private sealed class SmtpListener : IDisposable
        {
            /// <summary>
            /// Port 0 lets the operating system pick a free port; Port reads the chosen one once
            /// the listener has started.
            /// </summary>
            private readonly TcpListener _Listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly List<string> _Lines = new List<string>();
            /// <summary>
            /// The serving loop for the single connection; Received waits on it before it hands out
            /// _Lines.
            /// </summary>
            private readonly Task _Task;

            public SmtpListener()
            {
                // The listener is started before the task runs, so a client that connects early is
                // queued and not refused.
                _Listener.Start();
                _Task = Task.Run(() => _Serve());
            }

            public int Port
            {
                get { return ((IPEndPoint)_Listener.LocalEndpoint).Port; }
            }

            /// <summary>The lines the client sent.</summary>
            public List<string> Received()
            {
                // This waits up to 30 seconds for the session to end, through QUIT or a closed
                // connection. Reading _Lines only after that means the list is no longer being
                // written.
                Assert.True(_Task.Wait(30000));
                return _Lines;
            }

            private void _Serve()
            {
                using (TcpClient oClient = _Listener.AcceptTcpClient())
                using (StreamReader oReader = new StreamReader(oClient.GetStream()))
                using (StreamWriter oWriter = new StreamWriter(oClient.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    // bData means the client is in the message body until a lone "." line. iAuth
                    // tracks AUTH LOGIN: 1 while the first credential line is awaited, 2 while the
                    // second is awaited, then back to 0. Credential lines are recorded just as the
                    // client sent them.
                    bool bData = false;
                    int iAuth = 0;
                    oWriter.WriteLine("220 localhost");
                    for (string sLine; (sLine = oReader.ReadLine()) != null; )
                    {
                        _Lines.Add(sLine);
                        if (bData) { if (sLine == ".") { bData = false; oWriter.WriteLine("250 OK"); } }
                        else if (iAuth == 1) { iAuth = 2; oWriter.WriteLine("334 UGFzc3dvcmQ6"); }
                        else if (iAuth == 2) { iAuth = 0; oWriter.WriteLine("235 OK"); }
                        else if (sLine.StartsWith("EHLO")) oWriter.WriteLine("250-localhost\r\n250 AUTH LOGIN");
                        else if (sLine == "AUTH LOGIN") { iAuth = 1; oWriter.WriteLine("334 VXNlcm5hbWU6"); }
                        else if (sLine == "DATA") { bData = true; oWriter.WriteLine("354 Go on"); }
                        else if (sLine == "QUIT") { oWriter.WriteLine("221 Bye"); break; }
                        else oWriter.WriteLine("250 OK");
                    }
                }
            }

            public void Dispose()
            {
                // Only stops accepting; it doesn't wait for the serving task, which Received does.
                _Listener.Stop();
            }
        }

        private SiteResponse _TestEmail(Dictionary<string, string> oForm, int iPort)
        {
            // The server is always this machine and the given port, and the posted password is
            // always empty. Any password used therefore has to come from the stored settings.
            return _Client.Post("AJAX/Settings/Test_Email.aspx", "SettingsEmailServer", "127.0.0.1", "SettingsEmailPort", iPort.ToString(),
                "SettingsEmailUsername", oForm["SettingsEmailUsername"], "SettingsEmailPassword", "", "SettingsEmailFrom", oForm["SettingsEmailFrom"],
                "SettingsEmailCC", oForm["SettingsEmailCC"], "SettingsEmailBCC", oForm["SettingsEmailBCC"]);
        }

        [Fact]
        public void TestEmailIsSentWithTheStoredPassword()
        {
            Dictionary<string, string> oForm = _Form(_SettingsPage());
            oForm["SettingsEmailUsername"] = "mailer";
            oForm["SettingsEmailPassword"] = "secret";
            oForm["SettingsEmailFrom"] = "office@example.com";
            // This save stores the password; the form read for the test e-mail afterwards doesn't
            // post it back.
            Assert.Equal("$", _Save(oForm));

            using (SmtpListener oServer = new SmtpListener())
            {
                Assert.Equal("$", _TestEmail(_Form(_SettingsPage()), oServer.Port).Text);
                List<string> oLines = oServer.Received();

                // The two lines after AUTH LOGIN are the username and the password in base64, in
                // that order.
                Assert.Equal(new[] { "AUTH LOGIN", Convert.ToBase64String(Encoding.UTF8.GetBytes("mailer")), Convert.ToBase64String(Encoding.UTF8.GetBytes("secret")) },
                    oLines.SkipWhile(x => x != "AUTH LOGIN").Take(3));
                Assert.Contains("RCPT TO:<office@example.com>", oLines);
                Assert.Contains("Subject: FennoTia :: Email Settings Test", oLines);
            }
        }

        [Fact]
        public void TestEmailWithAUserNameAndNoPasswordStoredIsSent()
        {
            Dictionary<string, string> oForm = _Form(_SettingsPage());
            // Stores an empty username first, so the username posted afterwards is one the stored
            // settings don't hold.
            oForm["SettingsEmailUsername"] = "";
            Assert.Equal("$", _Save(oForm));
            oForm["SettingsEmailUsername"] = "mailer";
            oForm["SettingsEmailFrom"] = "office@example.com";

            using (SmtpListener oServer = new SmtpListener())
            {
                Assert.Equal("$", _TestEmail(oForm, oServer.Port).Text);
                Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("mailer")), oServer.Received());
            }
        }

        [Fact]
        public void TestEmailToAnUnreachableServerFails()
        {
            // Binds a free loopback port and then releases it, so nothing is listening there when
            // the test e-mail connects.
            TcpListener oClosed = new TcpListener(IPAddress.Loopback, 0);
            oClosed.Start();
            int iPort = ((IPEndPoint)oClosed.LocalEndpoint).Port;
            oClosed.Stop();
            Dictionary<string, string> oForm = _Form(_SettingsPage());
            oForm["SettingsEmailFrom"] = "office@example.com";

            Assert.StartsWith("!An error occurred when attempting to dispatch the test email message.", _TestEmail(oForm, iPort).Text);
        }

        [Fact]
        public void ExportedSettingsImportBack()
        {
            // The export is taken before the changes, so importing it has to undo them.
            SiteResponse oExport = _Client.Post("AJAX/Settings/Export.aspx");
            Dictionary<string, string> oBefore = _Form(_SettingsPage());
            // A copy, so oBefore keeps the scraped state for the final comparison.
            Dictionary<string, string> oChanged = new Dictionary<string, string>(oBefore);
            oChanged["SettingsCompanyName"] = "Changed After Export";
            oChanged["SettingsInspectorCount"] = (int.Parse(oBefore["SettingsInspectorCount"]) + 1).ToString();
            oChanged["SettingsInspectorId_" + oBefore["SettingsInspectorCount"]] = "-1";
            oChanged["SettingsInspectorName_" + oBefore["SettingsInspectorCount"]] = "Added After Export";
            Assert.Equal("$", _Save(oChanged));

            string sReply = _Upload("AJAX/Settings/Import.aspx", "Settings:Import:File", oExport.Body).Text;

            Assert.Equal("application/octet-stream", oExport.ContentType);
            // Only the shape of the download name is fixed here: a 17-digit part and the .iXset
            // extension.
            Assert.Matches("attachment; filename=\"FennoTia Settings - \\d{17}\\.iXset\"", oExport.Headers["Content-Disposition"]);
            Assert.Contains("parent.SettingsImportResponse( '!' );", sReply);
            // Assert.Equal compares the dictionaries entry by entry, so both the changed company
            // name and the added inspector row have to be gone.
            Assert.Equal(oBefore, _Form(_SettingsPage()));
        }
    }
}
