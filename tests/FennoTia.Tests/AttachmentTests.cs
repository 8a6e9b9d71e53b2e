/*
 * Drives the site's attachment endpoints over HTTP and checks the results both in the replies and
 * directly in the project_attachment table. Each test first creates and selects a fresh project
 * through _Project. It then uploads generated PNGs or text through _Upload or _Attach, and reads
 * them back through the thumbnail list, the view handler or SQL. _Thumbnails parses the script
 * calls of the list reply into string rows, which the tests index as id, extension, flags and
 * thumbnail. Error cases are checked against the exact message text each endpoint answers with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using GALTAVO.Framework.DataAccess;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// The Attachment control's jobs on the running site, as the browser's script calls them: upload,
    /// thumbnails, view, export, rotate, invert, publish flags, order and delete, on images made here.
    /// </summary>
    public class AttachmentTests
    {
        /// <summary>
        /// The two colours differ widely in their red and blue channels, so _Near can still tell
        /// them apart after JPEG compression.
        /// </summary>
        private static readonly Color Red = Color.FromArgb(220, 20, 20);
        private static readonly Color Blue = Color.FromArgb(20, 20, 220);

        /// <summary>
        /// Every request of a test goes through this one client; _Project selects the project with
        /// it before the later calls.
        /// </summary>
        private readonly SiteClient _Client = new SiteClient();

        private static DataTable _Query(string sSql, Dictionary<string, object> oParameters = null)
        {
            // A connection is opened for each query and disposed straight after, so results come
            // back as a detached DataTable.
            using (DbConnection oConnection = SqlServer.OpenConnection(DatabaseTests.ConnectionString))
            {
                return DataBase.GetDataTable(oConnection, sSql, oParameters ?? new Dictionary<string, object>());
            }
        }

        /// <summary>A new empty project, selected in this session; read-only when asked.</summary>
        private int _Project(bool bReadOnly = false)
        {
            // Inserted with user -1 as creator and modifier. is_readonly decides whether Main.aspx
            // offers import and reordering, as the last test checks.
            int iProjectId = (int)_Query("insert into project (create_user_id, modify_user_id, is_readonly) values (-1, -1, @readonly) returning project_id",
                new Dictionary<string, object> { { "@readonly", bReadOnly } }).Rows[0][0];
            // Set_Project answers a bare "$" on success; anything else fails the test here, before
            // any attachment call.
            Assert.Equal("$", _Client.Post("AJAX/Actions/Set_Project.aspx", "Id", iProjectId.ToString()).Text);
            return iProjectId;
        }

        /// <summary>A PNG, its left half red and its right half blue (or all one colour).</summary>
        private static byte[] _Png(int iWidth, int iHeight, Color oLeft, Color oRight)
        {
            using (Bitmap oBitmap = new Bitmap(iWidth, iHeight))
            using (Graphics oGraphics = Graphics.FromImage(oBitmap))
            using (MemoryStream oStream = new MemoryStream())
            {
                // The left fill is iWidth / 2 wide and the right one takes the rest, so an odd
                // width is still covered. For example, a width of 41 gives 20 columns of the left
                // colour and 21 of the right.
                oGraphics.FillRectangle(new SolidBrush(oLeft), 0, 0, iWidth / 2, iHeight);
                oGraphics.FillRectangle(new SolidBrush(oRight), iWidth / 2, 0, iWidth - iWidth / 2, iHeight);
                oBitmap.Save(oStream, ImageFormat.Png);
                return oStream.ToArray();
            }
        }

        private static Bitmap _Image(byte[] abData)
        {
            // The stream is left open, as System.Drawing needs it for the whole life of a bitmap
            // loaded from a stream.
            return new Bitmap(new MemoryStream(abData));
        }

        /// <summary>Whether a JPEG pixel is this colour, give or take the compression.</summary>
        private static bool _Near(Color oExpected, Color oActual)
        {
            // Each channel must lie within 39 of the expected value. For example, a decoded (200,
            // 35, 10) still counts as Red (220, 20, 20).
            return Math.Abs(oExpected.R - oActual.R) < 40 && Math.Abs(oExpected.G - oActual.G) < 40 && Math.Abs(oExpected.B - oActual.B) < 40;
        }

        /// <summary>The import form's multipart POST: the ids and the files (name, type, bytes).</summary>
        private string _Upload(int iProjectId, int iTileId, int iFindingId, params Tuple<string, string, byte[]>[] aoFiles)
        {
            // The random hex suffix keeps the boundary from appearing inside the image bytes.
            string sBoundary = "----AttachmentTests" + Guid.NewGuid().ToString("N");
            MemoryStream oBody = new MemoryStream();
            Action<string> fWrite = s => { byte[] ab = Encoding.UTF8.GetBytes(s); oBody.Write(ab, 0, ab.Length); };
            // An id of int.MinValue is left out of the form, which is how a request without a
            // project is sent; -1 is sent as it is.
            foreach (var oField in new[] { Tuple.Create("ProjectId", iProjectId), Tuple.Create("TileId", iTileId), Tuple.Create("FindingId", iFindingId) })
            {
                if (oField.Item2 != int.MinValue)
                {
                    fWrite("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"Attachment:Import:" + oField.Item1 + "\"\r\n\r\n" + oField.Item2 + "\r\n");
                }
            }
            foreach (var oFile in aoFiles)
            {
                // Every file goes under the same field name with its own filename and type. The
                // raw bytes follow the blank line and are not text-encoded.
                fWrite("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"Attachment:Import:Files\"; filename=\"" + oFile.Item1 + "\"\r\nContent-Type: " + oFile.Item2 + "\r\n\r\n");
                oBody.Write(oFile.Item3, 0, oFile.Item3.Length);
                fWrite("\r\n");
            }
            // The closing boundary carries the trailing "--" that ends the multipart body.
            fWrite("--" + sBoundary + "--\r\n");
            return _Client.Send("POST", "AJAX/Attachment/Import.aspx", "multipart/form-data; boundary=" + sBoundary, oBody.ToArray()).Text;
        }

        private static Tuple<string, string, byte[]> _File(string sName, string sType, byte[] abData)
        {
            return Tuple.Create(sName, sType, abData);
        }

        /// <summary>The thumbnail list's rows: id, extension, publish flags (1 inline + 2 appendix), JPEG in base64 or icon name.</summary>
        private List<string[]> _Thumbnails(int iProjectId, int iTileId = -1, int iFindingId = -1)
        {
            string sReply = _Client.Post("AJAX/Attachment/Load_Thumbnails.aspx", "Attachment:Load:ProjectId", iProjectId.ToString(),
                "Attachment:Load:TileId", iTileId.ToString(), "Attachment:Load:FindingId", iFindingId.ToString()).Text;
            // The completion call must be present, so a failed load fails the test here instead of
            // yielding an empty list.
            Assert.Contains("parent.AttachmentPopupThumbnailsLoaded();", sReply);
            List<string[]> oRows = new List<string[]>();
            // Captures the id, the quoted extension, a one-digit flag sum (0 to 3) and the quoted
            // thumbnail, which is either base64 JPEG data or an icon name.
            foreach (Match oMatch in Regex.Matches(sReply, @"parent\.AttachmentThumbnailLoad\( (\d+), '([^']*)', (\d), '([^']*)' \);"))
            {
                // Turns each "\/" back into "/", so that base64 thumbnail data decodes.
                oRows.Add(new[] { oMatch.Groups[1].Value, oMatch.Groups[2].Value, oMatch.Groups[3].Value, oMatch.Groups[4].Value.Replace("\\/", "/") });
            }
            return oRows;
        }

        /// <summary>Uploads one project-level file and answers its attachment id.</summary>
        private int _Attach(int iProjectId, string sName, string sType, byte[] abData)
        {
            Assert.Contains("AttachmentImportResponse( '$' )", _Upload(iProjectId, -1, -1, _File(sName, sType, abData)));
            List<string[]> oRows = _Thumbnails(iProjectId);
            // The new attachment is taken to be the last row of the project-level list.
            return int.Parse(oRows[oRows.Count - 1][0]);
        }

        private SiteResponse _View(int iProjectId, int iAttachmentId)
        {
            // Query value p is the project and i is the attachment.
            return _Client.Get("AJAX/Attachment/View.ashx?&p=" + iProjectId + "&i=" + iAttachmentId);
        }

        [Fact]
        public void UploadStoresImagesAsResizedJpegWithThumbnailAndOtherFilesAsTheyAre()
        {
            // photo.png is 2400 x 600, empty.txt has no bytes and notes.txt holds "hello".
            int iProjectId = _Project();

            string sReply = _Upload(iProjectId, -1, -1, _File("photo.png", "image/png", _Png(2400, 600, Red, Blue)),
                _File("empty.txt", "text/plain", new byte[0]), _File("notes.txt", "text/plain", Encoding.ASCII.GetBytes("hello")));

            Assert.Contains("parent.AttachmentImportResponse( '$' );", sReply);
            DataTable oRows = _Query("select mime_type, file_extension, data, data_thumbnail, is_published_inline, is_published_appendix from project_attachment where project_id = @p order by order_id",
                new Dictionary<string, object> { { "@p", iProjectId } });
            // Only two rows: the empty file is dropped without failing the whole upload.
            Assert.Equal(2, oRows.Rows.Count);
            DataRow oImage = oRows.Rows[0], oText = oRows.Rows[1];
            // The PNG is stored re-encoded as JPEG, with its type and extension changed to match.
            Assert.Equal("image/jpeg", oImage["mime_type"]);
            Assert.Equal("jpg", oImage["file_extension"]);
            using (Bitmap oData = _Image((byte[])oImage["data"]))
            using (Bitmap oThumb = _Image((byte[])oImage["data_thumbnail"]))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, oData.RawFormat.Guid);
                // Scaling keeps the aspect ratio: min(1200 / 2400, 800 / 600) = 0.5 gives 1200 x
                // 300.
                Assert.Equal(new Size(1200, 300), oData.Size);   // within the settings' 1200 x 800
                // The thumbnail is a fixed 80 x 80, whatever the image's shape.
                Assert.Equal(new Size(80, 80), oThumb.Size);
            }
            // project level: the appendix flag from the project setting, not inline
            Assert.False((bool)oImage["is_published_inline"]);
            Assert.True((bool)oImage["is_published_appendix"]);
            Assert.Equal("text/plain", oText["mime_type"]);
            Assert.Equal("txt", oText["file_extension"]);
            // Non-image files keep their bytes unchanged and get no thumbnail.
            Assert.Equal("hello", Encoding.ASCII.GetString((byte[])oText["data"]));
            Assert.Equal(DBNull.Value, oText["data_thumbnail"]);
        }

        [Fact]
        public void UploadToAFindingAnswersTheFindingAndPublishesByTheInlineSetting()
        {
            int iProjectId = _Project();
            // A finding of type B on tile 106 in the new project; its id comes back through
            // returning.
            int iFindingId = (int)_Query("insert into project_finding (project_id, tile_id, type_code, order_id, create_user_id) values (@p, 106, 'B', 10, -1) returning finding_id",
                new Dictionary<string, object> { { "@p", iProjectId } }).Rows[0][0];

            string sReply = _Upload(iProjectId, 106, iFindingId, _File("a.png", "image/png", _Png(40, 20, Red, Blue)), _File("b.png", "image/png", _Png(40, 20, Blue, Red)));

            // A finding upload answers "$" followed by the finding id, rather than a bare "$".
            Assert.Contains("parent.AttachmentImportResponse( '$" + iFindingId + "' );", sReply);
            // the default inline setting is InlineOnly: inline (1), not in the appendix
            List<string[]> oRows = _Thumbnails(iProjectId, 106, iFindingId);
            Assert.Equal(2, oRows.Count);
            Assert.All(oRows, oRow => Assert.Equal("1", oRow[2]));
            // Finding attachments are absent from the project-level list, which is loaded with
            // tile and finding -1.
            Assert.Empty(_Thumbnails(iProjectId));
            // The download name is built from the project name, the names tile 106 and its
            // category carry, the finding letter and the attachment id.
            Assert.Contains("filename=\"Untitled Project - Project Information - Client Name - Finding B - [ ID=" + oRows[0][0] + " ] - ",
                _View(iProjectId, int.Parse(oRows[0][0])).Headers["Content-Disposition"]);
        }

        [Fact]
        public void UploadWithoutProjectOrFileDataIsRefused()
        {
            int iProjectId = _Project();
            byte[] abPng = _Png(40, 20, Red, Blue);

            // Without a ProjectId field the request is improper. In these replies each line break
            // is the two characters backslash and n, as written inside a script string.
            Assert.Contains("AttachmentImportResponse( '!An error occurred when attempting to attach files.\\n\\nThe error is as follows:\\n\\nAn improper request was detected.' )",
                _Upload(int.MinValue, -1, -1, _File("a.png", "image/png", abPng)));
            // No file parts at all are sent here; the next line sends one part with zero bytes.
            Assert.Contains("\\n\\nNo files were uploaded for attaching.' )", _Upload(iProjectId, -1, -1));
            Assert.Contains("\\n\\nNone of the uploaded files contained data.' )", _Upload(iProjectId, -1, -1, _File("empty.png", "image/png", new byte[0])));
            // None of the refused uploads left a row behind.
            Assert.Empty(_Thumbnails(iProjectId));
        }

        [Fact]
        public void ThumbnailsGiveImagesAsJpegAndOtherFilesAsTheirTypesIcon()
        {
            int iProjectId = _Project();
            _Upload(iProjectId, -1, -1, _File("photo.png", "image/png", _Png(40, 20, Red, Blue)),
                _File("notes.txt", "text/plain", Encoding.ASCII.GetBytes("hello")), _File("data.bin", "application/octet-stream", new byte[] { 1, 2, 3 }));

            List<string[]> oRows = _Thumbnails(iProjectId);

            Assert.Equal(3, oRows.Count);
            // Flag value 2 means appendix only, the project-level default also seen in the first
            // test.
            Assert.Equal(new[] { "jpg", "2" }, new[] { oRows[0][1], oRows[0][2] });
            using (Bitmap oThumb = _Image(Convert.FromBase64String(oRows[0][3])))
            {
                Assert.Equal(new Size(80, 80), oThumb.Size);
            }
            // Non-image files get an icon name instead of thumbnail data: Text for text/plain and
            // Unknown for application/octet-stream.
            Assert.Equal(new[] { "txt", "2", "Text" }, new[] { oRows[1][1], oRows[1][2], oRows[1][3] });
            Assert.Equal(new[] { "bin", "2", "Unknown" }, new[] { oRows[2][1], oRows[2][2], oRows[2][3] });
            // The icon name maps to a PNG under Images/Application/Thumbnails that the site
            // serves.
            Assert.Equal(System.Net.HttpStatusCode.OK, _Client.Get("Images/Application/Thumbnails/Text.png").Status);

            // A load without a ProjectId is refused through the general CommonError call, not
            // through the thumbnail callbacks.
            Assert.Contains("parent.CommonError( '!An error occurred when attempting to load attachment thumbnails.\\n\\nThe error is as follows:\\n\\nAn improper request was detected.' )",
                _Client.Post("AJAX/Attachment/Load_Thumbnails.aspx", "Attachment:Load:TileId", "-1").Text);
        }

        [Fact]
        public void ViewStreamsTheStoredImageOrImageNotFound()
        {
            int iProjectId = _Project();
            int iAttachmentId = _Attach(iProjectId, "photo.png", "image/png", _Png(40, 20, Red, Blue));

            SiteResponse oView = _View(iProjectId, iAttachmentId);

            Assert.Equal("image/jpeg", oView.ContentType);
            // View answers inline, with a filename made of the project name and the attachment id.
            Assert.StartsWith("inline; filename=\"Untitled Project - [ ID=" + iAttachmentId + " ] - ", oView.Headers["Content-Disposition"]);
            using (Bitmap oImage = _Image(oView.Body))
            {
                // A 40 x 20 image is within the size limit and keeps its size.
                Assert.Equal(new Size(40, 20), oImage.Size);
            }

            byte[] abNotFound = _Client.Get("Images/Application/Image_Not_Found.png").Body;
            // An unknown attachment, an attachment asked for under another project's id, and a
            // request without parameters all answer with the not-found PNG.
            foreach (SiteResponse oMissing in new[] { _View(iProjectId, iAttachmentId + 1000), _View(iProjectId + 1000, iAttachmentId), _Client.Get("AJAX/Attachment/View.ashx") })
            {
                Assert.Equal("image/png", oMissing.ContentType);
                Assert.Equal(abNotFound, oMissing.Body);
            }
        }

        [Fact]
        public void ExportDownloadsTheFileWithItsStoredTypeAndExtension()
        {
            int iProjectId = _Project();
            int iAttachmentId = _Attach(iProjectId, "notes.txt", "text/plain", Encoding.ASCII.GetBytes("hello"));

            SiteResponse oExport = _Client.Post("AJAX/Attachment/Export.aspx", "Attachment:View:ProjectId", iProjectId.ToString(), "Attachment:View:AttachmentId", iAttachmentId.ToString());

            Assert.Equal("text/plain", oExport.ContentType);
            // The name ends in 17 digits and the stored extension; the brackets are escaped for
            // the regular expression.
            Assert.Matches("^attachment; filename=\"Untitled Project - \\[ ID=" + iAttachmentId + " \\] - \\d{17}\\.txt\"$", oExport.Headers["Content-Disposition"]);
            Assert.Equal("hello", oExport.Text);

            // An unknown id answers with a script error call instead of a download.
            Assert.Contains("parent.AttachmentExportError( '!An error occurred when attempting to export the attachment.\\n\\nThe error is as follows:\\n\\nThe requested attachment could not be found.' )",
                _Client.Post("AJAX/Attachment/Export.aspx", "Attachment:View:ProjectId", iProjectId.ToString(), "Attachment:View:AttachmentId", (iAttachmentId + 1000).ToString()).Text);
        }

        [Fact]
        public void RotateTurnsTheImageAndItsThumbnailEitherWay()
        {
            int iProjectId = _Project();
            int iAttachmentId = _Attach(iProjectId, "photo.png", "image/png", _Png(40, 20, Red, Blue));

            // IsInline "1" turns clockwise: the red left half goes to the top
            Assert.Equal("$", _Client.Post("AJAX/Attachment/Rotate.aspx", "ProjectId", iProjectId.ToString(), "AttachmentId", iAttachmentId.ToString(), "IsInline", "1").Text);
            using (Bitmap oImage = _Image(_View(iProjectId, iAttachmentId).Body))
            using (Bitmap oThumb = _Image(Convert.FromBase64String(_Thumbnails(iProjectId)[0][3])))
            {
                // Turning swaps width and height: 40 x 20 becomes 20 x 40.
                Assert.Equal(new Size(20, 40), oImage.Size);
                // After a clockwise turn the left half ends on top, so (10, 5) is red and (10, 35)
                // is blue. The 80 x 80 thumbnail is checked at (40, 10) and (40, 70).
                Assert.True(_Near(Red, oImage.GetPixel(10, 5)) && _Near(Blue, oImage.GetPixel(10, 35)));
                Assert.True(_Near(Red, oThumb.GetPixel(40, 10)) && _Near(Blue, oThumb.GetPixel(40, 70)));
            }

            // anything else turns counter-clockwise: back where it was
            Assert.Equal("$", _Client.Post("AJAX/Attachment/Rotate.aspx", "ProjectId", iProjectId.ToString(), "AttachmentId", iAttachmentId.ToString(), "IsInline", "0").Text);
            using (Bitmap oImage = _Image(_View(iProjectId, iAttachmentId).Body))
            {
                // The opposite turn restores 40 x 20, with red at (5, 10) on the left and blue at
                // (35, 10) on the right.
                Assert.Equal(new Size(40, 20), oImage.Size);
                Assert.True(_Near(Red, oImage.GetPixel(5, 10)) && _Near(Blue, oImage.GetPixel(35, 10)));
            }
        }

        [Fact]
        public void RotateOfAFileWithoutThumbnailOrOfNoAttachmentFails()
        {
            int iProjectId = _Project();
            int iTextId = _Attach(iProjectId, "notes.txt", "text/plain", Encoding.ASCII.GetBytes("hello"));
            // These replies are plain text with real line breaks, unlike the script replies of the
            // upload.
            string sPrefix = "!An error occurred when attempting to rotate the image attachment.\n\nThe error is as follows:\n\n";

            // A text attachment has no thumbnail, and this is reported instead of a turn.
            Assert.Equal(sPrefix + "Image thumbnail contained no data.", _Client.Post("AJAX/Attachment/Rotate.aspx", "ProjectId", iProjectId.ToString(), "AttachmentId", iTextId.ToString(), "IsInline", "1").Text);
            // An unknown id reports both image and thumbnail as missing, even with IsInline
            // absent.
            Assert.Equal(sPrefix + "Image and thumbnail contained no data.", _Client.Post("AJAX/Attachment/Rotate.aspx", "ProjectId", iProjectId.ToString(), "AttachmentId", (iTextId + 1000).ToString()).Text);
            // Without an AttachmentId the request is improper.
            Assert.Equal(sPrefix + "An improper request was detected.", _Client.Post("AJAX/Attachment/Rotate.aspx", "ProjectId", iProjectId.ToString()).Text);
        }

        [Fact]
        public void InvertInvertsTheColoursOfTheImageAndItsThumbnail()
        {
            int iProjectId = _Project();
            Color oColour = Color.FromArgb(16, 32, 240);
            // Each channel is 255 minus the original: 255 - 16 = 239, 255 - 32 = 223 and 255 - 240
            // = 15.
            Color oInverse = Color.FromArgb(239, 223, 15);
            // Both halves are the same colour, so any pixel can be checked.
            int iAttachmentId = _Attach(iProjectId, "photo.png", "image/png", _Png(40, 20, oColour, oColour));

            Assert.Equal("$", _Client.Post("AJAX/Attachment/Invert.aspx", "ProjectId", iProjectId.ToString(), "AttachmentId", iAttachmentId.ToString()).Text);

            using (Bitmap oImage = _Image(_View(iProjectId, iAttachmentId).Body))
            using (Bitmap oThumb = _Image(Convert.FromBase64String(_Thumbnails(iProjectId)[0][3])))
            {
                Assert.Equal(new Size(40, 20), oImage.Size);
                // The pixel's actual colour is the failure message, to show how far off it was.
                Assert.True(_Near(oInverse, oImage.GetPixel(20, 10)), oImage.GetPixel(20, 10).ToString());
                Assert.True(_Near(oInverse, oThumb.GetPixel(40, 40)), oThumb.GetPixel(40, 40).ToString());
            }
            // A request without an AttachmentId fails with the general error prefix.
            Assert.StartsWith("!An error occurred", _Client.Post("AJAX/Attachment/Invert.aspx", "ProjectId", iProjectId.ToString()).Text);
            Assert.EndsWith("\n\nImage and thumbnail contained no data.", _Client.Post("AJAX/Attachment/Invert.aspx", "ProjectId", iProjectId.ToString(), "AttachmentId", (iAttachmentId + 1000).ToString()).Text);
        }

        [Fact]
        public void SetDisplaySetsThePublishFlags()
        {
            int iProjectId = _Project();
            int iAttachmentId = _Attach(iProjectId, "photo.png", "image/png", _Png(40, 20, Red, Blue));

            Assert.Equal("$", _Client.Post("AJAX/Attachment/Set_Display.aspx", "ProjectId", iProjectId.ToString(), "AttachmentId", iAttachmentId.ToString(), "IsInline", "true", "IsAppendix", "true").Text);
            // IsInline and IsAppendix both true give flags 1 + 2 = 3.
            Assert.Equal("3", _Thumbnails(iProjectId)[0][2]);
            Assert.Equal("$", _Client.Post("AJAX/Attachment/Set_Display.aspx", "ProjectId", iProjectId.ToString(), "AttachmentId", iAttachmentId.ToString(), "IsInline", "true", "IsAppendix", "false").Text);
            // Clearing only IsAppendix leaves 1.
            Assert.Equal("1", _Thumbnails(iProjectId)[0][2]);

            // Without an AttachmentId the request is refused as improper.
            Assert.Equal("!An error occurred when attempting set the attachment display properties.\n\nThe error is as follows:\n\nAn improper request was detected.",
                _Client.Post("AJAX/Attachment/Set_Display.aspx", "ProjectId", iProjectId.ToString(), "IsInline", "true").Text);
        }

        [Fact]
        public void SetOrderPutsTheAttachmentsInTheGivenOrder()
        {
            int iProjectId = _Project();
            int iFirst = _Attach(iProjectId, "a.txt", "text/plain", Encoding.ASCII.GetBytes("a"));
            int iSecond = _Attach(iProjectId, "b.txt", "text/plain", Encoding.ASCII.GetBytes("b"));
            int iThird = _Attach(iProjectId, "c.txt", "text/plain", Encoding.ASCII.GetBytes("c"));

            // Order is the ids joined by "|", with no project id; the list afterwards follows that
            // order.
            Assert.Equal("$", _Client.Post("AJAX/Attachment/Set_Order.aspx", "Order", iThird + "|" + iFirst + "|" + iSecond).Text);

            Assert.Equal(new[] { iThird.ToString(), iFirst.ToString(), iSecond.ToString() }, _Thumbnails(iProjectId).ConvertAll(oRow => oRow[0]));
        }

        [Fact]
        public void DeleteRemovesTheAttachment()
        {
            int iProjectId = _Project();
            int iAttachmentId = _Attach(iProjectId, "photo.png", "image/png", _Png(40, 20, Red, Blue));

            Assert.Equal("$", _Client.Post("AJAX/Attachment/Delete.aspx", "ProjectId", iProjectId.ToString(), "AttachmentId", iAttachmentId.ToString()).Text);

            Assert.Empty(_Thumbnails(iProjectId));
            // Viewing a deleted attachment falls back to the not-found PNG.
            Assert.Equal("image/png", _View(iProjectId, iAttachmentId).ContentType);
            // A delete without an AttachmentId is refused.
            Assert.Equal("!An error occurred when attempting to delete the attachment.\n\nThe error is as follows:\n\nAn improper request was detected.",
                _Client.Post("AJAX/Attachment/Delete.aspx", "ProjectId", iProjectId.ToString()).Text);
        }

        [Fact]
        public void MainPageShowsTheAttachmentControlWithImportOnlyForAnEditableProject()
        {
            _Project();
            SiteResponse oPage = _Client.Get("Main.aspx");

            // Hidden inputs carry the upload warning size and maximum size, in MB, for the page's
            // script.
            Assert.Contains("id=\"AttachmentImportWarningMB\" value=\"10\"", oPage.Text);
            Assert.Contains("id=\"AttachmentImportMaximumMB\" value=\"100\"", oPage.Text);
            Assert.True(oPage.HasElement("AttachmentsReorder"));
            Assert.Contains("Invert Image Color", oPage.Text);
            Assert.Contains("AttachmentCacheIcons();", oPage.Text);

            // A read-only project, selected in place of the first.
            _Project(true);
            oPage = _Client.Get("Main.aspx");

            // A read-only project still shows the attachments and the invert option. It shows
            // neither the import form, the attachments icon nor reordering.
            Assert.True(oPage.HasElement("AttachmentContainer"));
            Assert.Contains("Invert Image Color", oPage.Text);
            Assert.False(oPage.HasElement("AttachmentImportForm"));
            Assert.False(oPage.HasElement("AttachmentsIcon"));
            Assert.False(oPage.HasElement("AttachmentsReorder"));
        }
    }
}
