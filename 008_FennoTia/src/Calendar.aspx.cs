/*
 * Builds the default calendar popup entirely in code: a skinned PagePopup holding an empty
 * container div is attached as this user control's only child during framework initialization.
 */
using System.Web.UI;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.WebControls;
using FennoTia.WebApps;



public class Controls_Framework_Calendar
    : System.Web.UI.UserControl
{
    protected override bool SupportAutoEvents
    {
        get { return false; }
    }


    protected override void FrameworkInitialize( )
    {
        base.FrameworkInitialize( );

        // View state is off because the child popup is recreated here on every request.
        this.EnableViewState = false;


        // calendar popup with its container
        var oPopup = new PagePopup( );
        oPopup.ApplyStyleSheetSkin( this.Page );
        oPopup.DisplayID = "Popup:Calendar:Default";

        ( (IParserAccessor)oPopup ).AddParsedSubObject( new LiteralControl( "\r\n\r\n<div id=\"Calendar:Default:Container\"></div>\r\n\r\n" ) );

        ( (IParserAccessor)this ).AddParsedSubObject( oPopup );
    }
}
