/*
 * Renders the page-wide dimmer and a notification frame whose centered table cell holds the
 * processing animation image. The markup is split across two literals, so the image must be added
 * between them to land inside that cell.
 */
using System.Web.UI;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.WebControls;
using FennoTia.WebApps;



public class Controls_Framework_System
    : System.Web.UI.UserControl
{
    protected override bool SupportAutoEvents
    {
        get { return false; }
    }


    protected override void FrameworkInitialize( )
    {
        base.FrameworkInitialize( );

        // View state is disabled because all children are rebuilt here on every request.
        this.EnableViewState = false;

        var oParser = (IParserAccessor)this;


        // page dimmer and notification frame
        oParser.AddParsedSubObject( new LiteralControl( "\r\n\r\n<div id=\"Page:Dimmer\" class=\"page-bounds page-dimmer\" ontouchmove=\"CommonNoDrag( event );\"></div>\r\n\r\n<div id=\"Page:Notification\" class=\"page-bounds page-notification\">\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"center\">\r\n\r\n" ) );


        // processing animation
        var oImage = new PageImage( );
        oImage.ApplyStyleSheetSkin( this.Page );
        ( (IAttributeAccessor)oImage ).SetAttribute( "src", "Images/System/processing.png" );
        ( (IAttributeAccessor)oImage ).SetAttribute( "class", "page-animation" );

        oParser.AddParsedSubObject( oImage );


        oParser.AddParsedSubObject( new LiteralControl( "\r\n\r\n</td>\r\n</tr>\r\n</table>\r\n\r\n</div>" ) );
    }
}
