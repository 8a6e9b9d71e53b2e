using System;
using System.IO;
using System.Net;
using System.Text;

namespace FennoTia.Tests
{
    /// <summary>
    /// A browser session on the running site (scripts/test.sh starts it; FENNOTIA_SITE names it):
    /// GETs and form POSTs with the session's cookies kept between calls.
    /// </summary>
    public sealed class SiteClient
    {
        public static readonly Uri Site = new Uri(Environment.GetEnvironmentVariable("FENNOTIA_SITE") ?? "http://127.0.0.1:8080/");

        public readonly CookieContainer Cookies = new CookieContainer();

        /// <summary>GET of a path under the site, e.g. "Main.aspx".</summary>
        public SiteResponse Get(string sPath)
        {
            return Send("GET", sPath, null, null);
        }

        /// <summary>Form POST (application/x-www-form-urlencoded) of name/value pairs.</summary>
        public SiteResponse Post(string sPath, params string[] asNamesAndValues)
        {
            StringBuilder oBody = new StringBuilder();
            for (int i = 0; i + 1 < asNamesAndValues.Length; i += 2)
            {
                oBody.Append(oBody.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(asNamesAndValues[i]))
                     .Append('=').Append(Uri.EscapeDataString(asNamesAndValues[i + 1] ?? ""));
            }
            return Send("POST", sPath, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(oBody.ToString()));
        }

        /// <summary>Any request; a body needs its content type (a multipart upload, say).</summary>
        public SiteResponse Send(string sMethod, string sPath, string sContentType, byte[] abBody)
        {
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(new Uri(Site, sPath));
            oRequest.Method = sMethod;
            oRequest.CookieContainer = Cookies;
            oRequest.AllowAutoRedirect = false;
            oRequest.UserAgent = "FennoTia.Tests";   // as a browser sends one (Publisher.PDF reads it)
            oRequest.Timeout = 120000;
            if (abBody != null)
            {
                oRequest.ContentType = sContentType;
                oRequest.ContentLength = abBody.Length;
                using (Stream oStream = oRequest.GetRequestStream())
                {
                    oStream.Write(abBody, 0, abBody.Length);
                }
            }

            HttpWebResponse oResponse;
            try
            {
                oResponse = (HttpWebResponse)oRequest.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                oResponse = (HttpWebResponse)e.Response;
            }
            using (oResponse)
            using (MemoryStream oBuffer = new MemoryStream())
            {
                oResponse.GetResponseStream().CopyTo(oBuffer);
                return new SiteResponse(oResponse.StatusCode, oResponse.ContentType, oResponse.Headers, oBuffer.ToArray());
            }
        }
    }

    public sealed class SiteResponse
    {
        public readonly HttpStatusCode Status;
        public readonly string ContentType;
        public readonly WebHeaderCollection Headers;
        public readonly byte[] Body;

        public SiteResponse(HttpStatusCode oStatus, string sContentType, WebHeaderCollection oHeaders, byte[] abBody)
        {
            Status = oStatus;
            ContentType = sContentType ?? "";
            Headers = oHeaders;
            Body = abBody;
        }

        /// <summary>The body as UTF-8 text.</summary>
        public string Text
        {
            get { return Encoding.UTF8.GetString(Body); }
        }

        /// <summary>Whether the page holds an element with this id (the site renders ids as written).</summary>
        public bool HasElement(string sId)
        {
            return Text.Contains("id=\"" + sId + "\"");
        }
    }
}
