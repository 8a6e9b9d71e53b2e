/*
 * Extension methods on Page. They derive a page name and window title from the request path and
 * app settings, load user controls from .ascx files under ~/Controls/, and replace the response
 * with a small HTML page that either auto-posts a form or runs a script redirect.
 * AddContentControl and AddAutoControl pick an Authenticated or Anonymous folder, while AddControl
 * uses neither; all three end in _AddControl. The redirect methods share _Redirect, which finds
 * the last page through AppRequest or the session URL history. Each response-writing method ends
 * the response, so code after the call does not run.
 */
using System.Web.UI;
using System.Collections.Specialized;
using System.Text;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.Extensions;


namespace GALTAVO.Framework.WebApps.Extensions
{
    /// <summary>
    /// Contains extensions to the System.Web.UI.Page class.
    /// </summary>
    public static class PageHelper
    {
    // Class Methods
        public static string GetName( this Page oPage )
        {
            // An unauthenticated visitor always gets the log-on name, whatever file was requested,
            // and this decides which content control AddContentControl loads.
            if ( !oPage.Session.IsAuthenticated() ) { return "Log_On"; }
            return oPage.Request.GetFileName( false );
        }

        public static string GetDisplayName( this Page oPage )
        {
            string sResult = "";
            // Reading Title can throw; any failure falls back to the path-based name below.
            try { sResult = oPage.Title.IfNull( "" ); }
            catch { }

            if ( sResult.IsEmpty() )
            {
                sResult = oPage.Request.GetRelativeFolderPath() + oPage.GetName();
                // Underscores and slashes in the folder and page name become spaces before the
                // result is capitalized.
                sResult = sResult.Replace( "_", " " ).Replace( "/", " " ).Capitalize();
            }

            return sResult;
        }

        public static string GetTitle( this Page oPage, string sOverridePageName = null, bool bDisplayApplicationOwner = true )
        {
            string sAppOwner = (bDisplayApplicationOwner ? AppConfiguration.GetValue( "Application:Owner" ).Trim() : "");
            string sAppName = AppConfiguration.GetValue( "Application:Name" ).Trim();
            // The display name is computed even when an override is given. An empty override,
            // unlike null, suppresses both the page name and its divider.
            string sPageName = sOverridePageName.IfNull( oPage.GetDisplayName() );
            string sAppDivider = (!sAppOwner.IsEmpty() && !sAppName.IsEmpty() ? " : " : "");
            string sPageDivider = (sPageName.IsEmpty() ? "" : " :: ");
            // Example: owner "Owner", app "App" and page "Home" give "Owner : App :: Home"; with
            // no owner the result is "App :: Home".
            return (sAppOwner + sAppDivider + sAppName + sPageDivider + sPageName);
        }

        public static void AddContentControl( this Page oPage, Control oControl )
        {
            // An unauthenticated request drops the folder, so it resolves to the Log_On control
            // directly under Content in the Anonymous tree.
            string sFolderPath = (oPage.Session.IsAuthenticated() ? oPage.Request.GetRelativeFolderPath() : "");
            string sControlFolderPath = "Content/" + sFolderPath;
            string sControlFileRootName = oPage.GetName();
            oPage.AddAutoControl( oControl, sControlFolderPath, sControlFileRootName, "Content" );
        }

        public static void AddAutoControl( this Page oPage, Control oControl, string sControlFolderPath = null, string sControlFileRootName = null, string sControlId = null, bool bOnlyAddIfAuthenticated = false, bool bConcatPathAndFileWhenControlIdIsNull = false )
        {
            bool bAuthenticated = oPage.Session.IsAuthenticated();
            // When the flag is set and the session is not authenticated, nothing is loaded.
            if ( bOnlyAddIfAuthenticated && !bAuthenticated ) { return; }

            sControlFolderPath = sControlFolderPath.IfNull( oPage.Request.GetRelativeFolderPath() );
            sControlFileRootName = sControlFileRootName.IfNull( oPage.Request.GetFileName( false ) );
            // Without the flag the default id is only the folder path, so two pages in one folder
            // get the same id.
            string sControlIdNameParts = sControlFolderPath + (bConcatPathAndFileWhenControlIdIsNull ? sControlFileRootName : "");
            string sParentFolder = (bAuthenticated ? "Authenticated" : "Anonymous");
            sControlId = sControlId.IfNull( sControlIdNameParts );
            oPage._AddControl( oControl, sControlId, sParentFolder, sControlFolderPath, sControlFileRootName );
        }

        /// <summary>
        /// Loads without an Authenticated or Anonymous folder and always uses folder plus file name
        /// as the id.
        /// </summary>
        public static void AddControl( this Page oPage, Control oControl, string sControlFolderPath = null, string sControlFileRootName = null )
        {
            sControlFolderPath = sControlFolderPath.IfNull( oPage.Request.GetRelativeFolderPath() );
            sControlFileRootName = sControlFileRootName.IfNull( oPage.Request.GetFileName( false ) );
            string sControlId = sControlFolderPath + sControlFileRootName;
            oPage._AddControl( oControl, sControlId, "", sControlFolderPath, sControlFileRootName );
        }

        /// <summary>
        /// Sends the browser a page that posts oPostData to sUrl as soon as it loads; each key
        /// becomes one hidden input, with its name and value HTML-encoded.
        /// </summary>
        public static void RedirectForm( this Page oPage, string sUrl, NameValueCollection oPostData )
        {
            StringBuilder oHtml = new StringBuilder();
            oHtml.AppendLine( "<html>" );
            oHtml.AppendLine( "<body onload=\"document.forms[ 0 ].submit();\">" );
            oHtml.AppendLine( "<form action=\"" + sUrl + "\" method=\"post\">" );

            foreach ( string sName in oPostData.Keys )
            {
                oHtml.AppendLine( "<input type=\"hidden\" name=\"" + sName.ToHtml( false, false ) + "\" value=\"" + oPostData[ sName ].ToHtml( false, false ) + "\" />" );
            }

            oHtml.AppendLine( "</form>" );
            oHtml.AppendLine( "</body>" );
            oHtml.AppendLine( "</html>" );

            oPage.Response.Clear();
            oPage.Response.Write( oHtml.ToString() );
            oPage.Response.End();
        }

        /// <summary>
        /// Takes the last-page URL from the session history, peeked without removal.
        /// </summary>
        public static void RedirectPost( this Page oPage, RedirectLocations oLocation = RedirectLocations.LastPage, string sRedirectUrl = null, string sMessage = null, RedirectMessageTypes oMessageType = RedirectMessageTypes.Error, RedirectActions oAction = RedirectActions.None )
        {
            _Redirect( oPage, oLocation, sRedirectUrl, sMessage, oMessageType, oAction, false );
        }

        /// <summary>
        /// Takes the last-page URL from the values PushLastUrl stored on this page's AppRequest.
        /// </summary>
        public static void RedirectGet( this Page oPage, RedirectLocations oLocation = RedirectLocations.LastPage, string sRedirectUrl = null, string sMessage = null, RedirectMessageTypes oMessageType = RedirectMessageTypes.Error, RedirectActions oAction = RedirectActions.None )
        {
            _Redirect( oPage, oLocation, sRedirectUrl, sMessage, oMessageType, oAction, true );
        }


    // Private Class Methods
        private static void _AddControl( this Page oPage, Control oControl, string sControlId, string sParentFolder, string sControlFolderPath, string sControlFileRootName )
        {
            // A null page or container quietly does nothing.
            if ( oPage.IsNull() || oControl.IsNull() ) { return; }
            // Slashes become dollar signs. An empty result falls back to the container's ID, and
            // if that is null or empty, to its UniqueID.
            sControlId = sControlId.IfNull( "" ).Replace( "/", "$" ).IfEmpty( oControl.ID ).IfNullOrEmpty( oControl.UniqueID );
            sParentFolder = sParentFolder.ToPath( false, true );
            sControlFolderPath = sControlFolderPath.ToPath( false, true );
            sControlFileRootName = sControlFileRootName.IfNull( "" );
            // The path is made of the parent folder and the control folder, each passed through
            // ToPath, then the file name with .ascx; LoadControl throws if no such file exists.
            string sPath = "~/Controls/" + sParentFolder + sControlFolderPath + sControlFileRootName + ".ascx";
            Control oContent = oPage.LoadControl( sPath );
            oContent.ID = sControlId;
            // The loaded control becomes a child of the container passed in, not of the page.
            oControl.Controls.Add( oContent );
        }

        private static void _Redirect( this Page oPage, RedirectLocations oLocation, string sRedirectUrl, string sMessage, RedirectMessageTypes oMessageType, RedirectActions oAction, bool bIsGet )
        {
            // For any other location the sRedirectUrl that was passed in is kept.
            switch ( oLocation )
            {
                case RedirectLocations.CurrentPage: sRedirectUrl = oPage.Request.GetRootFileUrl( true ); break;
                case RedirectLocations.LastPage: sRedirectUrl = (bIsGet ? AppRequest.Load( oPage ).GetLastUrl() : oPage.Session.PeekLastUrl( oPage.Request )); break;
            }

            // An empty target falls back to the application root URL.
            sRedirectUrl = sRedirectUrl.IfNullOrEmpty( oPage.Request.GetAppFolderUrl() );
            StringBuilder oHtml = new StringBuilder();
            oHtml.AppendLine( "<html>" );
            oHtml.AppendLine( "<head>" );
            oHtml.Append( "<title>" ); oHtml.Append( oPage.GetTitle() ); oHtml.AppendLine( "</title>" );
            oHtml.AppendLine( "</head>" );
            oHtml.AppendLine( "<body>" );
            oHtml.AppendLine( "<script>" );

            // A null message shows no alert, while an empty message shows an alert with only the
            // type heading.
            if ( !sMessage.IsNull() )
            {
                oHtml.Append( "alert( '***** " ); oHtml.Append( oMessageType.ToString() ); oHtml.Append( " *****\\n\\n" );
                oHtml.Append( sMessage.IfNull( "An unspecified error occurred." ).ToScript() ); oHtml.Append( "' );\n\n");
            }

            // Closing the window skips both the session actions and the navigation.
            if ( oAction == RedirectActions.CloseWindow ) { oHtml.AppendLine( "self.close();" ); }

            else
            {
                // The session change happens on the server now, before the browser runs the
                // script.
                if ( oAction == RedirectActions.EndSession ) { oPage.Session.Abandon(); }
                if ( oAction == RedirectActions.ClearSession ) { oPage.Session.Clear(); }
                oHtml.AppendLine( "self.location.href = '" + sRedirectUrl.ToScript() + "';" );
            }

            oHtml.AppendLine( "</script>" );
            oHtml.AppendLine( "</body>" );
            oHtml.AppendLine( "</html>" );

            oPage.Response.Clear();
            oPage.Response.Write( oHtml.ToString() );
            oPage.Response.End();
        }
    }
}
