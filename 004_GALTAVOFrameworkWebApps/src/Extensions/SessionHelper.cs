/*
 * Session extension methods for a log-on flag and a short history of visited URLs, kept as a stack
 * under "Url:History". PushLastUrl records the current page on each visit, dropping a duplicate of
 * it from the top, and copies the previous entry into the page's AppRequest. PeekLastUrl reads
 * that previous entry without changing the stored history, and PopLastUrl removes the top entry.
 * Session writes happen under the session's SyncRoot lock, and Start sets the flag and clears the
 * history.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.Extensions;


namespace GALTAVO.Framework.WebApps.Extensions
{
    /// <summary>
    /// Contains extensions to the System.Web.SessionState.HttpSessionState class.
    /// </summary>
    public static class SessionHelper
    {
        /// <summary>
        /// A default value, such as new _Url(), has null fields, because creating a struct with no
        /// arguments does not run the optional-parameter constructor; that is why IsEmpty checks
        /// for null.
        /// </summary>
        private struct _Url
        {
            public readonly string Path;
            public readonly string Query;
            public string Url { get { return Path.ToUrl( Query ); } }
            /// <summary>
            /// Only the path decides emptiness, so an entry with a query but no path counts as
            /// empty.
            /// </summary>
            public bool IsEmpty { get { return Path.IsNullOrEmpty(); } }

            public _Url( string sPath = null, string sQuery = null )
            {
                Path = sPath.IfNull( "" );
                Query = sQuery.IfNull( "" );
            }
        }


    // Class Methods
        public static void Start( this HttpSessionState Session )
        {
            lock ( Session.SyncRoot )
            {
                Session[ "Session:Authenticated" ] = true;
                // A fresh log-on starts with an empty URL history.
                Session.Remove( "Url:History" );
            }
        }

        public static void End( this HttpSessionState Session, HttpContext Context )
        {
            try { Session.Abandon(); }
            catch { }

            try { Context.Response.Redirect( Context.Request.GetAppFolderUrl() ); }
            catch { }
        }

        public static bool IsAuthenticated( this HttpSessionState Session )
        {
            // When the authenticate setting is not true, every session counts as authenticated.
            if ( !AppConfiguration.GetValue( "Application:Authenticate" ).ToBoolean( false ) ) { return true; }

            bool bResult = false;
            try
            {
                object oValue = Session[ "Session:Authenticated" ];
                // Anything other than a stored bool, including a missing value, means not
                // authenticated.
                bResult = (oValue is bool ? (bool)oValue : bResult);
            }
            catch { }

            return bResult;
        }

        public static string PeekLastUrl( this HttpSessionState Session, HttpRequest Request, string sDefaultUrl = null, string sDefaultQuery = null )
        {
            // A copy in the same order, so the session's own history keeps the entry peeked at.
            Stack<_Url> oHistory = new Stack<_Url>( new Stack<_Url>( _GetUrlHistoryStack( Session ) ) );
            // Skips the top entry when it is the current URL, so the result is the page before
            // this one.
            _Url oLastUrl = _GetLastHistoryUrl( Request, oHistory );
            oLastUrl = (oLastUrl.IsEmpty ? new _Url( sDefaultUrl, sDefaultQuery ) : oLastUrl);
            if ( !oLastUrl.IsEmpty ) { return oLastUrl.Url; }

            // Falls back to the application root when neither the history nor the defaults give a
            // path.
            return Request.GetAppFolderUrl();
        }

        public static void PopLastUrl( this HttpSessionState Session )
        {
            Stack<_Url> oHistory = _GetUrlHistoryStack( Session );
            _PopUrlHistoryStack( oHistory );
            lock ( Session.SyncRoot ) { Session[ "Url:History" ] = oHistory; }
        }

        public static void PushLastUrl( this HttpSessionState Session, AppRequest oAppRequest )
        {
            // A request whose query contains "&x=" is not recorded and leaves LastPath and
            // LastQuery unchanged.
            if ( oAppRequest.Request.GetQuery( false ).Contains( "&x=") ) { return; }

            string sPath = oAppRequest.Request.GetRootFilePath( true );
            string sQuery = oAppRequest.Request.GetQuery( true );

            Stack<_Url> oHistory = _GetUrlHistoryStack( Session );
            // Runs before the push: if the current URL is already on top, as after a postback, it
            // is popped so it is not duplicated, and the entry below becomes the last URL.
            _Url oLastUrl = _GetLastHistoryUrl( oAppRequest.Request, oHistory );
            oHistory.Push( new _Url( sPath, sQuery ) );

            // Example: the 11th push leaves entries 1 to 11 with 11 on top; trimming keeps 3 to
            // 11, still with 11 on top, so the history never holds more than 10 entries.
            if ( oHistory.Count > 10 )
            {
                List<_Url> oList = new List<_Url>( oHistory );
                // The list enumerates newest first, so removing from the end drops the oldest
                // entries.
                while ( oList.Count > 9 ) { oList.RemoveAt( oList.Count - 1 ); }
                // Reversing makes the new stack push the oldest entry first, which leaves the
                // newest on top.
                oList.Reverse();
                oHistory = new Stack<_Url>( oList );
            }

            lock ( Session.SyncRoot ) { Session[ "Url:History" ] = oHistory; }

            // Null fields from an empty history become "" through the AppRequest setters.
            oAppRequest.LastPath = oLastUrl.Path;
            oAppRequest.LastQuery = oLastUrl.Query;
        }

        public static void PushLastUrl( this HttpSessionState Session, Page oPage )
        {
            AppRequest oAppRequest = AppRequest.Load( oPage, false );
            PushLastUrl( Session, oAppRequest );
        }

        public static object GetObject( this HttpSessionState Session, string sKey )
        {
            return Session[ sKey ];
        }

        public static void SetObject( this HttpSessionState Session, string sKey, object oValue )
        {
            lock ( Session.SyncRoot ) { Session[ sKey ] = oValue; }
        }


    // Private Class Methods
        private static Stack<_Url> _GetUrlHistoryStack( HttpSessionState Session )
        {
            object oValue = Session[ "Url:History" ];
            Stack<_Url> oValueAsStack = (oValue is Stack<_Url> ? (Stack<_Url>)oValue : new Stack<_Url>());
            return oValueAsStack;
        }

        private static _Url _PeekUrlHistoryStack( Stack<_Url> oStack )
        {
            if ( oStack.Count > 0 ) { return oStack.Peek(); }
            return new _Url();
        }

        private static void _PopUrlHistoryStack( Stack<_Url> oStack )
        {
            if ( oStack.Count > 0 ) { oStack.Pop(); }
        }

        private static _Url _GetLastHistoryUrl( HttpRequest Request, Stack<_Url> oStack )
        {
            _Url oLastUrl = _PeekUrlHistoryStack( oStack );
            string sLastUrl = oLastUrl.Path + oLastUrl.Query;
            string sCurrentUrl = Request.GetRootFilePath( true ) + Request.GetQuery( true );

            // Path and query are compared joined together and case-insensitively.
            if ( sCurrentUrl.Equals( sLastUrl, System.StringComparison.OrdinalIgnoreCase ) )
            {
                _PopUrlHistoryStack( oStack );
                oLastUrl = _PeekUrlHistoryStack( oStack );
            }

            return oLastUrl;
        }
    }
}
