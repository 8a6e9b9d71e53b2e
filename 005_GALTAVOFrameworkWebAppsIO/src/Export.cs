/*
 * Sends one generated document to the browser, either as a download or inline. A caller builds
 * Export with the current Page, sets one content field (PDF object, raw bytes, table or HTML
 * string) plus naming and type options, then calls Stream. Stream picks the extension and MIME
 * type, sets the headers and a cookie holding the request's export key, writes the content and
 * ends the response. GetHtmlOpen and AppendHtmlClose are static helpers that wrap HTML markup in
 * an outer page declaring the Excel office namespace.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.Utilities;

namespace GALTAVO.Framework.WebApps.IO
{
    public sealed class Export
    {
        public enum Extension : int { Unknown = -1, Csv = 0, Galtavo = 1, GZip = 2, Html = 3, Pdf = 4, Txt = 5, Xls = 6, Xlsx = 7, Zip = 8 }

        /// <summary>
        /// Used only when PdfContent is not set; a PDF always forces the Pdf extension in Stream.
        /// </summary>
        public Extension FileExtension = Extension.Xls;
        public string CustomFileExtension = "";
        public string CustomMimeType = "";

        public PdfFileBase PdfContent;
        public TableBase TableContent;
        public byte[] BinaryContent;
        public string HtmlContent;

        public string BaseFileName = "";
        /// <summary>
        /// Evaluated once when the object is constructed, so the timestamp reflects construction
        /// time, not streaming time. Null or empty drops the " - suffix" part from the file name.
        /// </summary>
        public string FileNameSuffix = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        public bool IsAttachment = true;

        private Page _Page;
        /// <summary>
        /// Maps known Extension values to MIME types; Unknown has no entry, so Stream falls back to
        /// application/octet-stream for it.
        /// </summary>
        private Dictionary<Extension, string> _MimeTypes;

        public Export(Page oPage)
        {
            _Page = oPage;
            _MimeTypes = new Dictionary<Extension, string>();

            _MimeTypes[Extension.Csv] = "text/csv";
            _MimeTypes[Extension.Galtavo] = "application/msword";
            _MimeTypes[Extension.GZip] = "application/x-gzip";
            _MimeTypes[Extension.Html] = "text/html";
            _MimeTypes[Extension.Pdf] = "application/pdf";
            _MimeTypes[Extension.Txt] = "text/plain";
            _MimeTypes[Extension.Xls] = "application/vnd.ms-excel";
            _MimeTypes[Extension.Xlsx] = "application/vnd.ms-excel";
            _MimeTypes[Extension.Zip] = "application/zip";
        }

        /// <summary>
        /// Returns a builder already holding the doctype, the head (UTF-8 meta plus sInlineCode, or
        /// nothing when it is null) and the opening body tag. The caller appends its markup and
        /// then calls AppendHtmlClose on the same builder.
        /// </summary>
        public static System.Text.StringBuilder GetHtmlOpen(HttpRequest Request, string sInlineCode = null, bool bMakePathsAbsolute = false)
        {
            string sDomainPath = bMakePathsAbsolute ? RequestHelper.GetDomainPath(Request) : "";
            string sAppFolder = RequestHelper.GetAppFolderPath(Request);

            System.Text.StringBuilder oHtml = new System.Text.StringBuilder();

            oHtml.AppendLine("<!DOCTYPE html>\n");
            oHtml.AppendLine("<html xmlns:x=\"urn:schemas-microsoft-com:office:excel\">\n");

            #region Head

            oHtml.AppendLine("<head>\n");
            oHtml.AppendLine("<meta charset=\"UTF-8\">\n");
            oHtml.AppendLine(sInlineCode.IfNull(""));
            oHtml.AppendLine("\n</head>\n");

            #endregion

            oHtml.AppendLine("<body>\n");

            return oHtml;
        }
        public static void AppendHtmlClose(System.Text.StringBuilder oHtml)
        {
            oHtml.AppendLine("</body>\n");
            oHtml.AppendLine("</html>");
        }

        /// <summary>
        /// Joins query values s and r with a colon, treating a missing value as empty; for example,
        /// s=12 with no r gives "12:".
        /// </summary>
        public static string GetExportKey(HttpRequest Request)
        {
            string sFuncId = Request.QueryString["s"].IfNull("");
            string sReqId = Request.QueryString["r"].IfNull("");

            string sKey = sFuncId + ":" + sReqId;

            return sKey;
        }

        public void Stream()
        {
            bool bUsesTable = !TableContent.IsNull();
            Extension oExt = FileExtension;

            bool bIsPdf = false;
            string sFileExt; 
            string sMimeType;

            // A PDF object wins over every other setting, and the extension becomes pdf whatever
            // FileExtension says.
            if (!PdfContent.IsNull())
            {
                bIsPdf = true;
                oExt = Extension.Pdf;

                sFileExt = oExt.ToString().ToLower();
                sMimeType = _MimeTypes[oExt];
            }
            else
            {
                // Without a custom extension, the file gets no named extension and a generic
                // binary MIME type.
                if (CustomFileExtension.IsNull())
                {
                    sFileExt = "";
                    sMimeType = "application/octet-stream";
                }
                else
                {
                    // An empty custom extension falls back to the lowercased enum name, so Xlsx
                    // gives "xlsx". A non-empty CustomMimeType then replaces the mapped type.
                    sFileExt = CustomFileExtension.IfEmpty(oExt.ToString().ToLower());
                    sMimeType = _MimeTypes.ContainsKey(oExt) ? _MimeTypes[oExt] : "application/octet-stream";
                    sMimeType = CustomMimeType.IfNullOrEmpty(sMimeType);
                }
            }

            // Ensures a leading dot, so "csv" and ".csv" both become ".csv".
            sFileExt = sFileExt.StartsWith(".") ? sFileExt : "." + sFileExt;
                                    
            string sConfigTimeout = AppConfiguration.GetValue("Export:Timeout");
            // An unset or non-numeric config value gives 600, which becomes the request's script
            // timeout in seconds.
            int iTimeout = sConfigTimeout.ToInteger(600);

            _Page.Server.ScriptTimeout = iTimeout;

            string sSuffix = this.FileNameSuffix.IfNull("");
            string sSuffixPref = sSuffix.IsEmpty() ? "" : " - " + sSuffix;

            // With BaseFileName "Report", suffix "A1" and extension ".csv", the name is "Report -
            // A1.csv"; an empty suffix gives "Report.csv".
            string sFileName = this.BaseFileName + sSuffixPref + sFileExt;

            string sRespKey = GetExportKey(_Page.Request);
            string sContDispHeader = this.IsAttachment ? "attachment" : "inline";

            _Page.Response.ClearHeaders();
            // Unbuffered output sends content as it is written instead of holding the whole export
            // in server memory first.
            _Page.Response.BufferOutput = false;
            _Page.Response.ContentType = sMimeType;            
            _Page.Response.AppendHeader("X-Content-Type-Options", "nosniff");
            _Page.Response.AppendHeader("Content-Disposition", sContDispHeader + "; filename=\"" + sFileName + "\"");
                        
            if (!sRespKey.IsEmpty())
            {
                // The cookie returns the s:r export key together with the file response.
                _Page.Response.Cookies.Add(new HttpCookie("##EXPORT_RESPONSE_KEY##", sRespKey));
            }

            // Content is chosen in this order: PDF, byte array, table, then HTML. A null HTML
            // string is written as an empty body.
            if (bIsPdf)
            {
                this.PdfContent.Stream(_Page.Response.OutputStream);
            }
            else if (!this.BinaryContent.IsNull())
            {
                _Page.Response.BinaryWrite(BinaryContent);
            }
            else if (bUsesTable)
            {
                this.TableContent.Export(_Page.Response.Output);
            }
            else
            {
                string h = this.HtmlContent.IfNull("");                
                _Page.Response.Write(h);
            }

            // Ends the response so that no page markup follows the exported content.
            _Page.Response.End();
        }
    }
}
