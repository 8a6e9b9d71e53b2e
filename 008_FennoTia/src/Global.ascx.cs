/*
 * Fills the shared popups and editors of this user control on each page load. It sets the version
 * number, the sort menu and the category and tile select lists. It shows the edit-item and client
 * popups only when a project is open outside configuration and settings mode. It fills the client
 * name, phone and email rows from the project's properties. Lists and defaults needed only for
 * configuration are built after an early return, so other modes skip them and their database
 * query.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GALTAVO.Framework.Utilities;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.Utilities;
using GALTAVO.Framework.DataAccess;

using FennoTia.WebApps;
using FennoTia.Common;

public partial class Controls_Global : System.Web.UI.UserControl
{
    protected void Page_Load( object oSender, EventArgs oEventArgs )
    {
        var oOperator = Operator.Load( this.Page );
        // This flag gates both popups and every _AddProperty call; those calls read
        // oOperator.Project, so they run only when HasProject is true.
        var bProject = !oOperator.IsConfigurationMode && !oOperator.IsSettingsMode && oOperator.HasProject;

        GlobalAboutVersionNumber.InnerText = FennoTia.WebApps.Operator.GetVersion();

        var oSortContextMenu = new FennoTia.WebApps.Menu( SortContextMenu );

        oSortContextMenu.AddItem( "Sort Alphabetically A-Z", "*ListSortAZ", true );
        oSortContextMenu.AddItem( "Sort Alphabetically Z-A", "*ListSortZA", true );

        PopupEditItem.Visible = bProject;
        PopupGlobalClient.Visible = bProject;

        if ( bProject )
        {
            _AddProperty( GlobalClientNameContainer, GlobalClientName, oOperator, Properties.ClientName );
            _AddProperty( GlobalClientPhoneContainer, GlobalClientPhone, oOperator, Properties.ClientPhoneNumber );
            _AddProperty( GlobalClientEmailContainer, GlobalClientEmail, oOperator, Properties.ClientEmailAddress, true );
        }

        var oEditableCategoryProjectBreak = new SelectList();
        var oEditableCategoryIsParagraph = new SelectList();

        // Each option value is "0" or "1" for a false or true flag; the hidden default fields
        // below use the same pair so they match these options.
        oEditableCategoryProjectBreak.AddListItem( "Do Not Break Before Category", "0" );
        oEditableCategoryProjectBreak.AddListItem( "Always Break Before Category", "1" );
        oEditableCategoryIsParagraph.AddListItem( "Display Entries As Table Rows", "0" );
        oEditableCategoryIsParagraph.AddListItem( "Display Entries As Paragraphs", "1" );

        EditableCategoryProjectBreak.List = oEditableCategoryProjectBreak;
        EditableCategoryIsParagraph.List = oEditableCategoryIsParagraph;

        var oEditableTileConfigProjectBreak = new SelectList();

        oEditableTileConfigProjectBreak.AddListItem( "Do Not Break Before Entry", "0" );
        oEditableTileConfigProjectBreak.AddListItem( "Always Break Before Entry", "1" );

        EditableTileConfigProjectBreak.List = oEditableTileConfigProjectBreak;

        // Returning here skips the visibility lists, the defaults and the category query outside
        // configuration mode.
        if ( !oOperator.IsConfigurationMode )
        {
            return;
        }

        var oEditableCategoryIsEnabled = new SelectList();

        oEditableCategoryIsEnabled.AddListItem( "Hidden", "0" );
        oEditableCategoryIsEnabled.AddListItem( "Visible", "1" );

        EditableCategoryIsEnabled.List = oEditableCategoryIsEnabled;

        CatgegoryConfigDefaultVisible.Value = oOperator.Settings.CategoryDefaultVisible ? "1" : "0";
        CatgegoryConfigDefaultParagraph.Value = oOperator.Settings.CategoryDefaultParagraph ? "1" : "0";

        // Runs the get_category_list procedure on the operator's connection; its rows become the
        // category choices for a tile.
        var oCategoryTable = DataBase.GetDataTable( "Table",
                                                                   oOperator.Connection,
                                                                    "exec get_category_list" );
        var oEditableTileConfigCategoryId = new SelectList( oCategoryTable );

        var oEditableTileConfigIsEnabled = new SelectList();
        var oEditableTileConfigIsApplicable = new SelectList();
        var oEditableTileConfigIsSingleLine = new SelectList();

        oEditableTileConfigIsEnabled.AddListItem( "Hidden", "0" );
        oEditableTileConfigIsEnabled.AddListItem( "Visible", "1" );

        oEditableTileConfigIsApplicable.AddListItem( "Not Applicable", "0" );
        oEditableTileConfigIsApplicable.AddListItem( "Applicable", "1" );

        oEditableTileConfigIsSingleLine.AddListItem( "Multiple Line", "0" );
        oEditableTileConfigIsSingleLine.AddListItem( "Single Line", "1" );

        EditableTileConfigCategoryId.List = oEditableTileConfigCategoryId;
        EditableTileConfigIsEnabled.List = oEditableTileConfigIsEnabled;
        EditableTileConfigIsApplicable.List = oEditableTileConfigIsApplicable;
        EditableTileConfigIsSingleLine.List = oEditableTileConfigIsSingleLine;

        TileConfigDefaultVisible.Value = oOperator.Settings.TileDefaultVisible ? "1" : "0";
        TileConfigDefaultApplicable.Value = oOperator.Settings.TileDefaultApplicable ? "1" : "0";
        // This default is inverted: TileDefaultMultiLine true gives "0", which is the "Multiple
        // Line" option in the single-line list.
        TileConfigDefaultSingleLine.Value = oOperator.Settings.TileDefaultMultiLine ? "0" : "1";
    }

    /// <summary>
    /// Adds one block per value of the given project property to oCell and shows oRow only when
    /// there is at least one value. With bIsEmail, each value becomes a clickable span instead of
    /// plain text.
    /// </summary>
    private void _AddProperty( HtmlTableRow oRow, HtmlTableCell oCell, Operator oOperator, Properties oProperty, bool bIsEmail = false )
    {
        var aProperty = oOperator.Project.GetPropertyArray( oProperty );

        // An empty array hides the row and adds nothing to the cell; two phone numbers show the
        // row with two stacked blocks.
        oRow.Visible = ( aProperty.Length > 0 );

        foreach ( var sProperty in aProperty )
        {
            var oDiv = new Div( true );

            if ( bIsEmail )
            {
                // The span passes itself to the client-side CommonClientSendMail, which lets that
                // script read the address from the span's text.
                var oLink = new Span( false );

                oLink.Attributes[ "onclick" ] = "CommonClientSendMail( this );";
                oLink.Attributes[ "class" ] = "link hand";
                oLink.InnerText = sProperty;

                oDiv.Controls.Add( oLink );
            }
            else
            {
                oDiv.InnerText = sProperty;
            }

            oCell.Controls.Add( oDiv );
        }
    }
}
