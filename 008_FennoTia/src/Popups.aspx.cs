/*
 * Adds the page's three standard dialog popups (error, warning and success) as child controls
 * during framework initialization, with line-break literals between them. Each comes from
 * _CreateDialog, which skins a PagePopup, sets its display id and color theme, and marks it as a
 * dialog.
 */
using System.Web.UI;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.WebControls;
using FennoTia.WebApps;



public class Controls_Framework_Popups
    : System.Web.UI.UserControl
{
    protected override bool SupportAutoEvents
    {
        get { return false; }
    }


    protected override void FrameworkInitialize( )
    {
        base.FrameworkInitialize( );

        this.EnableViewState = false;

        var oParser = (IParserAccessor)this;


        // standard dialogs
        oParser.AddParsedSubObject( _CreateDialog( "Popup:Dialog:Error", "red", "_$NavigatorContinue( false );" ) );
        oParser.AddParsedSubObject( new LiteralControl( "\r\n\r\n" ) );
        oParser.AddParsedSubObject( _CreateDialog( "Popup:Dialog:Warning", "orange", "_$NavigatorContinue( false );" ) );
        oParser.AddParsedSubObject( new LiteralControl( "\r\n\r\n" ) );
        // Success passes null, so _CreateDialog leaves its CloseHandler at the PagePopup default,
        // while error and warning call _$NavigatorContinue( false ) when closed.
        oParser.AddParsedSubObject( _CreateDialog( "Popup:Dialog:Success", "green", null ) );
        oParser.AddParsedSubObject( new LiteralControl( "\r\n" ) );
    }


    // Internal Operations

    private PagePopup _CreateDialog( string sDisplayId, string sTheme, string sCloseHandler )
    {
        var oPopup = new PagePopup( );
        oPopup.ApplyStyleSheetSkin( this.Page );
        oPopup.DisplayID = sDisplayId;
        oPopup.Theme = sTheme;
        oPopup.IsDialog = true;

        if ( sCloseHandler != null )
            oPopup.CloseHandler = sCloseHandler;

        return oPopup;
    }
}
