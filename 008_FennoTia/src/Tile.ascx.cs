/*
 * On each load, reads the page's Operator, moves the tile container below the category rows, shows
 * either the configuration panel or the tile frame, fills the tile context menu, and renders the
 * operator's tiles into the frame. The configuration panel shows only when configuration mode is
 * on and the category id is 10, while the menu's contents depend on configuration mode alone.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using FennoTia.WebApps;


public partial class Controls_Tile : UserControl
{
    protected void Page_Load( object oSender, EventArgs oEventArgs )
    {
        var oOperator = Operator.Load( Page );
        var bIsConfiguration = oOperator.IsConfigurationMode && oOperator.CategoryId == 10;

        //  position the tiles to start below the category rows
        var iTop = ( oOperator.Settings.CategoryRows * 35 ) + 108;
        // Example: with 2 category rows, iTop is 2 * 35 + 108 = 178, giving "top: 178px;".
        TileContainer.Style.Value = "top: " + iTop + "px;";

        TileConfiguration.Visible = bIsConfiguration;
        TileFrame.Visible = !bIsConfiguration;
        // The menu is built whichever panel is visible.
        _PopulateConfigurationMenu( oOperator );

        // Rendering runs whichever panel is visible.
        oOperator.Tiles.Render( TileFrame );
    }

    private void _PopulateConfigurationMenu( Operator oOperator )
    {
        var oMenu = new Menu( TileContextMenu );

        // Configuration mode gets edit, delete and add items for entries, topics and line breaks;
        // otherwise only view and override items are added.
        if ( oOperator.IsConfigurationMode )
        {
            oMenu.AddItem( "Configure Entry", "*TileConfigContextEdit", true, false );
            oMenu.AddSeparator();
            oMenu.AddItem( "Delete Entry", "*TileConfigContextDelete", true, false );
            oMenu.AddItem( "Delete Entry", "", false, false );
            oMenu.AddItem( "Configure Topic", "*TileConfigContextEdit", true, false );
            oMenu.AddSeparator();
            oMenu.AddItem( "Delete Topic", "*TileConfigContextDelete", true, false );
            oMenu.AddItem( "Delete Topic", "", false, false );
            oMenu.AddItem( "Delete Line Break", "*TileConfigContextDeleteBreak", true, false );
            oMenu.AddItem( "Add New Entry", "*TileConfigContextNew", true, false );
            oMenu.AddSeparator();
            oMenu.AddItem( "Add New Topic", "*TileConfigContextNewSub", true, false );
            oMenu.AddSeparator();
            oMenu.AddItem( "Add New Line Break", "*TileConfigContextNewBreak", true, false );
        }
        else
        {
            oMenu.AddItem( "View Entry", "*TileConfigContextView", true, false );
            oMenu.AddSeparator();
            oMenu.AddItem( "Override Configuration", "*TileConfigContextEdit", true, false );
            oMenu.AddItem( "Override Configuration", "", false, false );
        }
    }
}
