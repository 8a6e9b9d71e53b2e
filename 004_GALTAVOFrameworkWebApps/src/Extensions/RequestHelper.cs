/*
 * Extension methods on HttpRequest that read query-string and form values, with numeric parsing
 * and range checks, and build paths and URLs for the current request at three levels. The levels
 * are domain (scheme, host and port), root (from the application folder) and relative (below the
 * application folder). Each level is built from the one beneath it: domain folder = domain + root
 * folder, and root folder = app folder + relative folder. File variants append GetFileName, and
 * URL variants hand the path plus, optionally, the filtered GetQuery string to ToUrl. Cookie
 * lookup uses a sanitised name that defaults to the configured application name.
 */
using System;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Utilities;

namespace GALTAVO.Framework.WebApps.Extensions {
    public static class RequestHelper {
        /// <summary>
        /// HTTP method names are compared without regard to case, so "POST" and "post" both count.
        /// </summary>
        public static bool IsPost(this System.Web.HttpRequest Request) { return Request.HttpMethod.Equals("post", StringComparison.OrdinalIgnoreCase); }
        /// <summary>
        /// A missing parameter comes back as an empty string rather than null, so callers can chain
        /// string methods directly.
        /// </summary>
        public static string GetQueryValue(this System.Web.HttpRequest Request, string sParameter) { return Request.QueryString[sParameter].IfNull(""); }
        /// <summary>
        /// An unparsable value falls back to fDefault, and a parsed value outside [fMinimum,
        /// fMaximum] is replaced by fDefault rather than clamped: with bounds 1..10, "25" yields
        /// the default, not 10.
        /// </summary>
        public static double GetQueryDouble(this System.Web.HttpRequest Request, string sParameter, double fDefault, double fMinimum=double.MinValue, double fMaximum=double.MaxValue) { double f = Request.GetQueryValue(sParameter).ToDouble(fDefault); return (f < fMinimum || f > fMaximum) ? fDefault : f; }
        /// <summary>
        /// Parsing goes through GetQueryDouble and the result is cast back, so a fractional input
        /// is truncated toward zero: "3.7" gives 3.
        /// </summary>
        public static long GetQueryLong(this System.Web.HttpRequest Request, string sParameter, long iDefault, long iMinimum=Int64.MinValue, long iMaximum=Int64.MaxValue) { return (long)Request.GetQueryDouble(sParameter, iDefault, iMinimum, iMaximum); }
        /// <summary>
        /// Without an explicit default, a missing or out-of-range parameter gives -1.
        /// </summary>
        public static int GetQueryInteger(this System.Web.HttpRequest Request, string sParameter, int iDefault=-1, int iMinimum=Int32.MinValue, int iMaximum=Int32.MaxValue) { return (int)Request.GetQueryDouble(sParameter, iDefault, iMinimum, iMaximum); }
        
        public static string GetFormValue(this System.Web.HttpRequest Request, string sElement) { return Request.Form[sElement].IfNull(""); }
        /// <summary>
        /// Same rules as GetQueryDouble, applied to posted form fields: a parse failure or an
        /// out-of-range value returns fDefault unchanged.
        /// </summary>
        public static double GetFormDouble(this System.Web.HttpRequest Request, string sElement, double fDefault, double fMinimum=double.MinValue, double fMaximum=double.MaxValue) { double f = Request.GetFormValue(sElement).ToDouble(fDefault); return (f < fMinimum || f > fMaximum) ? fDefault : f; }
        /// <summary>
        /// Routed through GetFormDouble, so "3.7" is truncated to 3 by the cast.
        /// </summary>
        public static long GetFormLong(this System.Web.HttpRequest Request, string sElement, long iDefault, long iMinimum=Int64.MinValue, long iMaximum=Int64.MaxValue) { return (long)Request.GetFormDouble(sElement, iDefault, iMinimum, iMaximum); }
        public static int GetFormInteger(this System.Web.HttpRequest Request, string sElement, int iDefault=-1, int iMinimum=Int32.MinValue, int iMaximum=Int32.MaxValue) { return (int)Request.GetFormDouble(sElement, iDefault, iMinimum, iMaximum); }
        
        public static string GetDomainPath(this System.Web.HttpRequest Request) { var path = Request.Url.AbsoluteUri; var index = path.IndexOf(Request.Url.AbsolutePath, Request.Url.GetLeftPart(UriPartial.Scheme).Length); return path.Substring(0, index); }
        public static string GetDomainFolderPath(this System.Web.HttpRequest Request) { return Request.GetDomainPath()+Request.GetRootFolderPath(); }
        public static string GetDomainFilePath(this System.Web.HttpRequest Request, bool bIncludeFileExtension=true) { return Request.GetDomainFolderPath()+Request.GetFileName(bIncludeFileExtension); }
        public static string GetDomainFolderUrl(this System.Web.HttpRequest Request, bool bIncludeQueryString=true) { var path = Request.GetDomainFolderPath(); var query = bIncludeQueryString ? Request.GetQuery() : ""; return path.ToUrl(query); }
        public static string GetDomainFileUrl(this System.Web.HttpRequest Request, bool bIncludeQueryString=true) { var path = Request.GetDomainFilePath(); var query = bIncludeQueryString ? Request.GetQuery() : ""; return path.ToUrl(query); }
        
        /// <summary>
        /// An empty application path becomes "/", so callers always get a non-empty folder.
        /// </summary>
        public static string GetAppFolderPath(this System.Web.HttpRequest Request) { return Request.ApplicationPath.ToPath(true, true).IfEmpty("/"); }
        public static string GetAppFolderUrl(this System.Web.HttpRequest Request) { return Request.GetAppFolderPath().ToUrl(); }
        /// <summary>
        /// Root paths put the application folder in front of the relative folder, so they stay
        /// correct when the app is hosted under a virtual directory.
        /// </summary>
        public static string GetRootFolderPath(this System.Web.HttpRequest Request) { return Request.GetAppFolderPath()+Request.GetRelativeFolderPath(); }
        public static string GetRootFilePath(this System.Web.HttpRequest Request, bool bIncludeFileExtension=true) { return Request.GetRootFolderPath()+Request.GetFileName(bIncludeFileExtension); }
        public static string GetRootFolderUrl(this System.Web.HttpRequest Request, bool bIncludeQueryString=true) { var path = Request.GetRootFolderPath(); var query = bIncludeQueryString ? Request.GetQuery() : ""; return path.ToUrl(query); }
        public static string GetRootFileUrl(this System.Web.HttpRequest Request, bool bIncludeQueryString=true) { var path = Request.GetRootFilePath(); var query = bIncludeQueryString ? Request.GetQuery() : ""; return path.ToUrl(query); }

        public static string GetRelativeFolderPath(this System.Web.HttpRequest Request) {
            // Get the relative path of the current URL.
            var url    = Request.CurrentExecutionFilePath;
            // LastIndexOf returns -1 when there is no slash, which makes index 0 and the folder
            // part empty.
            var index  = url.LastIndexOf("/")+1;
            url        = (index>0) ? url.Substring(0, index) : "";
            // Remove the path of the app itself.
            index      = Request.GetAppFolderPath().Length;
            // Cuts the app folder off the front of the folder part. For "/app/sub/page.aspx" with
            // an app folder of "/app/" (5 characters), this leaves "sub/". A page directly in the
            // app folder leaves nothing.
            url        = (index<url.Length) ? url.Substring(index) : "";
            return url.ToPath(false, true);
        }
        public static string GetRelativeFilePath(this System.Web.HttpRequest Request, bool bIncludeFileExtension=true) { return Request.GetRelativeFolderPath()+Request.GetFileName(bIncludeFileExtension); }
        public static string GetRelativeFolderUrl(this System.Web.HttpRequest Request, bool bIncludeQueryString=true) { var path = Request.GetRelativeFolderPath(); var query = bIncludeQueryString ? Request.GetQuery() : ""; return path.ToUrl(query); }
        public static string GetRelativeFileUrl(this System.Web.HttpRequest Request, bool bIncludeQueryString=true) { var path = Request.GetRelativeFilePath(); var query = bIncludeQueryString ? Request.GetQuery() : ""; return path.ToUrl(query); }
        
        /// <summary>
        /// A null sPath is treated as empty. bIsFilePath is inverted into the second ToPath
        /// argument, which GetRelativeFolderPath passes as true for folders.
        /// </summary>
        public static string AppendToRootPath(this System.Web.HttpRequest Request, string sPath, bool bIsFilePath=true) { return Request.GetAppFolderPath()+sPath.IfNull("").ToPath(false, !bIsFilePath); }

        /// <summary>
        /// Takes the text after the last slash of the executing path, or the whole path if there is
        /// no slash.
        /// </summary>
        public static string GetFileName(this System.Web.HttpRequest Request, bool bIncludeExtension=true) {
            var path   = Request.CurrentExecutionFilePath;
            var index  = path.LastIndexOf("/")+1;
            var file   = (index<0) ? path : path.Substring(index);
            // The extension is cut at the last dot only, so "report.v2.aspx" becomes "report.v2".
            // A name with no dot is returned unchanged.
            index      = file.LastIndexOf(".");
            file       = (bIncludeExtension || index<0) ? file : file.Substring(0, index);
            return file;
        }
        public static string GetFileExtension(this System.Web.HttpRequest Request) { return Request.CurrentExecutionFilePathExtension; }
        /// <summary>
        /// Uri.Query keeps its leading "?". By default the x, s and r parameters are dropped before
        /// the query is reused by the URL builders in this class.
        /// </summary>
        public static string GetQuery(this System.Web.HttpRequest Request, bool bRemoveParameters=true) { var query = Request.Url.Query; return (!bRemoveParameters) ? query : query.RemoveParameter("x").RemoveParameter("s").RemoveParameter("r"); }

        /// <summary>
        /// The sort expression is read from a query parameter named after the grid, for example
        /// "Orders:Sort" for a grid whose Id is "Orders".
        /// </summary>
        public static string GetGridSortExpression(this System.Web.HttpRequest Request, TableGrid oGrid) { var key = oGrid.Id+":Sort"; return Request.GetQueryValue(key); }
        
        /// <summary>
        /// Request.Cookies returns null for an absent cookie. In that case a new cookie with the
        /// sanitised name is created but not added to any collection.
        /// </summary>
        public static System.Web.HttpCookie GetCookie(this System.Web.HttpRequest Request, string sCookieName=null) { sCookieName = _GetCookieName(sCookieName); return (System.Web.HttpCookie)Request.Cookies[sCookieName].IfNull(new System.Web.HttpCookie(sCookieName)); }
        private static string _GetCookieName(string sCookieName) { // By default, just use the Application's Name.
            // A null or blank name falls back to the "Application:Name" setting. Then every
            // character other than a letter, digit, underscore or hyphen is removed: "My App!"
            // becomes "MyApp".
            sCookieName = sCookieName.IfNull("").Trim().IfEmpty(Context.AppConfiguration.GetValue("Application:Name").Trim());
            // Clean the Name from illegal characters.
            sCookieName = System.Text.RegularExpressions.Regex.Replace(sCookieName, @"[^A-Za-z0-9_-]", "");
            // Return the clean Cookie name.
            return sCookieName;
        }
    }
}
