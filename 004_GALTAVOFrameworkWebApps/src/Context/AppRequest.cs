/*
 * Keeps one request context per page, cached in Page.Items, so every caller that goes through Load
 * during one request shares the same instance. Its display flags, main form name and keep-alive
 * switch are read from app settings when the instance is built. The constructor then derives the
 * session timeout and keep-alive interval from the current session. Callers set element ids,
 * history URLs and script pieces on it, and GetPageLoadScript turns that state into the JavaScript
 * the page runs on load.
 */
using System.Web;
using System.Web.UI;
using System.Text;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;


namespace GALTAVO.Framework.WebApps.Context
{
    /// <summary>
    /// Contains application request context data.
    /// </summary>
    public sealed class AppRequest
    {
        /// <summary>
        /// Slot in Page.Items where the instance is stored; Load checks this same slot before it
        /// creates a new instance.
        /// </summary>
        private const string _Key = "App:Request";

    // Instance Private Data
        private Page _Page;
        private HttpRequest _Request;
        private int _SessionTimeout;
        private double _KeepAliveMilliseconds;

        private StringBuilder _DynamicScriptCode = new StringBuilder();
        /// <summary>
        /// Starts as the config value; the constructor combines it with its ignore argument, and
        /// SetSessionTimeout can reset it.
        /// </summary>
        private bool _KeepSessionAlive = AppConfiguration.GetValue( "Session:KeepAlive" ).ToBoolean( false );
        private bool _HasRunTimeError;
        private bool _IsPost;
        private bool _AllowBrowserKeys = AppConfiguration.GetValue( "Page:AllowBrowserKeys" ).ToBoolean( false );
        private bool _AllowRightClicking = AppConfiguration.GetValue( "Page:AllowRightClicking" ).ToBoolean( false );
        private bool _AllowTextSelecting = AppConfiguration.GetValue( "Page:AllowTextSelecting" ).ToBoolean( false );
        private string _MainFormName = AppConfiguration.GetValue( "Page:DefaultFormName" );
        /// <summary>
        /// Both element-id prefixes stay empty until the BaseControlId or BaseControl setter fills
        /// them.
        /// </summary>
        private string _BaseFormElementId = "";
        private string _BaseControlElementId = "";
        private string _InitialFocusElementId = "";
        private string _InitialFunctionCall = "";
        private string _PostBackEventHandler = "";
        private string _LastPath = "";
        private string _LastQuery = "";


    // Instance Constructor
        private AppRequest( Page oPage, bool bIgnoreKeepAlive = false )
        {
            _Page = oPage;
            _Request = _Page.Request;
            _IsPost = _Request.IsPost();
            // Must run before _SetSessionTimeout, which, called with bResetKeepAlive false, keeps
            // whatever _KeepSessionAlive holds at that point.
            _KeepSessionAlive = !bIgnoreKeepAlive && _KeepSessionAlive;
            // Passing false keeps the config and argument result rather than deciding keep-alive
            // from the timeout; the session timeout itself is not written back here.
            _SetSessionTimeout( oPage.Session.Timeout, false );
            // Registers the instance so later Load calls on the same page return it instead of
            // building a new one.
            _Page.Items[ _Key ] = this;
        }


    // Class Properties
        public static string Stamp { get { return System.DateTime.Now.ToString( "MdHmsf" ); } }


    // Instance Properties
        public Page Page { get { return _Page; } }
        public HttpRequest Request { get { return _Request; } }

        public string DynamicScriptCode
        {
            get { return _DynamicScriptCode.ToString(); }
            // Replaces all text appended so far; null gives an empty builder.
            set { _DynamicScriptCode = new StringBuilder( value.IfNull( "" ) ); }
        }

        public int SessionTimeout { get { return _SessionTimeout; } }
        public double KeepAliveMilliseconds { get { return _KeepAliveMilliseconds; } }
        public bool HasRunTimeError { get { return _HasRunTimeError; } set { _HasRunTimeError = value; } }
        public bool IsPost { get { return _IsPost; } }
        /// <summary>
        /// Setting this directly does not recompute SessionTimeout or KeepAliveMilliseconds; only
        /// SetSessionTimeout does.
        /// </summary>
        public bool KeepSessionAlive { get { return _KeepSessionAlive; } set { _KeepSessionAlive = value; } }

        public bool AllowBrowserKeys { get { return _AllowBrowserKeys; } set { _AllowBrowserKeys = value; } }
        public bool AllowRightClicking { get { return _AllowRightClicking; } set { _AllowRightClicking = value; } }
        public bool AllowTextSelecting { get { return _AllowTextSelecting; } set { _AllowTextSelecting = value; } }

        public string MainFormName { get { return _MainFormName; } set { _MainFormName = value.IfNull( "" ).Trim(); } }

        /// <summary>
        /// Write-only. Example: "ctl00$Main" gives BaseFormElementId "ctl00$Main$" and
        /// BaseControlElementId "ctl00_Main_"; a null or empty id gives "$" and "_".
        /// </summary>
        public string BaseControlId
        {
            set
            {
                _BaseFormElementId = value.IfNull( "" ).Trim() + "$";
                _BaseControlElementId = _BaseFormElementId.Replace( "$", "_" );
            }
        }
        /// <summary>
        /// Uses the control's UniqueID, the dollar-separated form the BaseControlId setter expects;
        /// null still yields the "$" and "_" prefixes.
        /// </summary>
        public Control BaseControl { set { BaseControlId = (value.IsNull() ? "" : value.UniqueID); } }
        public string BaseFormElementId { get { return _BaseFormElementId; } }
        public string BaseControlElementId { get { return _BaseControlElementId; } }

        public string InitialFocusElementId { get { return _InitialFocusElementId; } set { _InitialFocusElementId = value.IfNull( "" ).Trim(); } }
        /// <summary>
        /// Takes the UniqueID as is, without the trimming that the string setter applies; null sets
        /// "".
        /// </summary>
        public Control InitialFocusElement { set { _InitialFocusElementId = (value.IsNull() ? "" : value.UniqueID); } }

        public string InitialFunctionCall { get { return _InitialFunctionCall; } set { _InitialFunctionCall = value.IfNull( "" ).Trim(); } }
        public string PostBackEventHandler { get { return _PostBackEventHandler; } set { _PostBackEventHandler = value.IfNull( "" ).Trim(); } }

        public string LastPath { get { return _LastPath; } set { _LastPath = value.IfNull( "" ).Trim(); } }
        public string LastQuery { get { return _LastQuery; } set { _LastQuery = value.IfNull( "" ).Trim(); } }


    // Class Methods
        public static AppRequest Load( Page oPage, bool bIgnoreKeepAlive = false )
        {
            object oAppRequest = oPage.Items[ _Key ];
            // Any other object stored under the key is ignored and replaced. A new instance is
            // built without the ignore flag; the next line applies the flag to new and cached
            // instances alike.
            AppRequest oResult = ( oAppRequest is AppRequest ? (AppRequest)oAppRequest : new AppRequest( oPage ) );
            // This can only turn keep-alive off, never back on, and it leaves the computed timeout
            // values as they are.
            oResult.KeepSessionAlive = !bIgnoreKeepAlive && oResult.KeepSessionAlive;
            return oResult;
        }


    // Instance Methods
        public void AddDynamicScriptCode( string sCode, bool bIncludeLineBreak = false )
        {
            // AppendLine puts a newline after the code; otherwise pieces are joined with nothing
            // between them.
            if ( bIncludeLineBreak ) { _DynamicScriptCode.AppendLine( sCode ); }
            else { _DynamicScriptCode.Append( sCode ); }
        }

        public void SetSessionTimeout( int iSessionTimeoutMinutes, bool bResetKeepAlive = true )
        {
            // The session receives the effective timeout: the requested minutes, or the current
            // timeout when zero or a negative value was requested.
            _Page.Session.Timeout = _SetSessionTimeout( iSessionTimeoutMinutes, bResetKeepAlive );
        }

        /// <summary>
        /// The script runs in a fixed order: page globals, the optional keep-alive timer,
        /// _$PageInitialize with the three allow flags, the main form name and the focus id, the
        /// optional initial call, _$PageDynamic, and last _$PageDisplay.
        /// </summary>
        public string GetPageLoadScript( bool bIgnoreSession = false )
        {
            StringBuilder oResult = new StringBuilder();
            oResult.Append( "\t" ); oResult.Append( "$_PageStamp\t= '" ); oResult.Append( Stamp ); oResult.Append( "';\n\t" );
            oResult.Append( "$_PageSpace\t= '" ); oResult.Append( BaseFormElementId.ToScript() ); oResult.Append( "';\n\t" );
            oResult.Append( "$_PageName\t= '" ); oResult.Append( BaseControlElementId.ToScript() ); oResult.Append( "';\n\t" );
            oResult.Append( "$_PageRoot\t= '" ); oResult.Append( _Request.GetAppFolderPath().ToScript() ); oResult.Append( "';\n\t" );
            oResult.Append( "$_PagePath\t= '" ); oResult.Append( _Request.GetRootFilePath( true ).ToScript() ); oResult.Append( "';\n\t" );
            oResult.Append( "$_PageQuery\t= '" ); oResult.Append( _Request.GetQuery( true ).ToScript() ); oResult.Append( "';\n\t" );
            oResult.Append( "$_PageLastPath\t= '" ); oResult.Append( LastPath.ToScript() ); oResult.Append( "';\n\t" );
            oResult.Append( "$_PageLastQuery\t= '" ); oResult.Append( LastQuery.ToScript() ); oResult.Append( "';\n\t" );
            oResult.Append( "$_PageKeepAlive\t= " ); oResult.Append( KeepAliveMilliseconds ); oResult.AppendLine( ";\n" );
    
            if ( KeepSessionAlive )
            {
                // The timer reads the $_PageKeepAlive global assigned just above, so the globals
                // have to come first.
                oResult.Append( "\t" ); oResult.AppendLine( "setTimeout( _$KeepAlive, $_PageKeepAlive );\n" );
            }

            oResult.Append( "\t" ); oResult.Append( "_$PageInitialize( " );
            oResult.Append( AllowBrowserKeys ? "true" : "false" ); oResult.Append( ", " );
            oResult.Append( AllowRightClicking ? "true" : "false" ); oResult.Append( ", " );
            oResult.Append( AllowTextSelecting ? "true" : "false" ); oResult.Append( ", '" );
            oResult.Append( MainFormName.ToScript() ); oResult.Append( "', '" );
            oResult.Append( InitialFocusElementId.ToScript() ); oResult.AppendLine( "' );" );

            if ( !InitialFunctionCall.IsEmpty() )
            {
                // Emitted verbatim with no script encoding, unlike the quoted values above, so it
                // must already be a complete statement.
                oResult.Append( "\t" ); oResult.AppendLine( InitialFunctionCall );
            }

            oResult.Append( "\t" ); oResult.AppendLine( "_$PageDynamic();" );

            // A page that recorded a run-time error still initializes but never calls
            // _$PageDisplay.
            if ( !HasRunTimeError )
            {
                oResult.Append( "\t" ); oResult.AppendLine( "_$PageDisplay();" );
            }

            return oResult.ToString();
        }

        public string GetLastUrl( string sDefaultUrl = null, string sDefaultQuery = null )
        {
            // If no last path was recorded, both defaults are used together. Otherwise the
            // recorded path and query are used, even when the recorded query is empty.
            string sUrl = LastPath.IsEmpty() ? sDefaultUrl.IfNull( "" ) : LastPath;
            string sQuery = LastPath.IsEmpty() ? sDefaultQuery.IfNull( "" ) : LastQuery;
            // Without a URL the result is "", even if a default query was given.
            string sResult = sUrl.IsEmpty() ? "" : sUrl.ToUrl( sQuery );
            return sResult;
        }

        /// <summary>
        /// Example: 20 minutes with reset turns keep-alive on, sets SessionTimeout to 20 and an
        /// 18-minute interval of 1080000 ms. With 2 minutes, the interval of 0 is raised to 0.5
        /// minutes, which is 30000 ms. With 0 and reset, keep-alive goes off, SessionTimeout is 0,
        /// the current session timeout is returned, and the interval is still 30000 ms.
        /// </summary>
        private int _SetSessionTimeout( int iSessionTimeoutMinutes, bool bResetKeepAlive = true )
        {
            // A negative value is treated like zero.
            iSessionTimeoutMinutes = (iSessionTimeoutMinutes < 0 ? 0 : iSessionTimeoutMinutes);
            _KeepSessionAlive = (bResetKeepAlive ? (iSessionTimeoutMinutes > 0) : _KeepSessionAlive);
            // Zero means keep the session's current timeout.
            iSessionTimeoutMinutes = (iSessionTimeoutMinutes > 0 ? iSessionTimeoutMinutes : _Page.Session.Timeout);
            _SessionTimeout = (_KeepSessionAlive ? iSessionTimeoutMinutes : 0);

            double iKeepAliveMinutes = (_KeepSessionAlive ? (iSessionTimeoutMinutes - 2) : 0);
            iKeepAliveMinutes = (iKeepAliveMinutes < 1 ? 0.5 : iKeepAliveMinutes);
            _KeepAliveMilliseconds = (iKeepAliveMinutes * 60 * 1000);

            return iSessionTimeoutMinutes;
        }
    }
}
