/*
 * Serves an AJAX request for the project list: it merges posted search criteria into a
 * session-held filter, fetches the matching rows, and writes either a paged grid or a file
 * download. Page_Load drives the flow and calls GetTableGrid, which adds the configurable columns
 * through _AddColumn in the order set by the operator's settings. The filter is saved to the
 * session before the query runs, so the criteria persist even when no table comes back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.Utilities;
using FennoTia.Common;
using FennoTia.WebApps;
using IX = FennoTia.WebApps.IO;

public partial class AJAX_Project_Filter : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( this.Page );

        if ( !oOperator.IsValidRequest( true ) )
            return;

        oOperator.OpenConnection();

        // Load filter settings and apply updated search criteria, if applicable, then save filter state...

        var oFilter = GALTAVO.Framework.WebApps.Utilities.Filter.Load( Session, "Project" );
        // Any query value "x" that converts to true turns the response into a file export, and the
        // same flag picks the export date formats in GetTableGrid.
        bool bRequestExport = Request.GetQueryValue( "x" ).ToBoolean();

        // Form values are read only when UpdateCriteria returns true; otherwise the saved criteria
        // stand. An empty SearchColumn falls back to "designation", a missing SearchMethod to 0
        // and a missing StatusId to -1.
        if ( oFilter.UpdateCriteria( Request, "modify_date" ) )
            {
            oFilter.SetString( "SearchColumn", Request.GetFormValue( oFilter.GetElementName( "SearchColumn" ) ).IfEmpty( "designation" ) );
            oFilter.SetInteger( "SearchMethod", Request.GetFormInteger( oFilter.GetElementName( "SearchMethod" ), 0 ) );
            oFilter.SetString( "SearchText", Request.GetFormValue( oFilter.GetElementName( "SearchText" ) ) );
            oFilter.SetInteger( "StatusId", Request.GetFormInteger( oFilter.GetElementName( "StatusId" ), -1 ) );
            }

        // Set on every request, before saving, so the page size is ten whatever the stored filter
        // held.
        oFilter.RecordsPerPage = 10;
        oFilter.Save( Session );

        // Retrieve data...

        DataTable oTable = FennoTia.WebApps.Project.Filter( oOperator, oFilter, bRequestExport );

        if ( oTable.IsNull() )
            return;

        oOperator.CloseConnection();

        // Generate grid...

        int iRowCount = oTable.Rows.Count;
        // The total comes from the record_count column of the first row, not from Rows.Count, so
        // it can exceed the rows returned; an empty table gives zero without touching Rows[0].
        int iRecordCount = ( iRowCount == 0 ) ? 0 : (int)oTable.Rows[0]["record_count"];

        const string sFileName = "Project List";

        oFilter.ResetPageNumber( iRecordCount );

        var oGrid = this.GetTableGrid( oOperator, oTable, bRequestExport );

        oGrid.SetSortExpression( oFilter.SortColumn, oFilter.SortAscending );

        var oMultiPage = FennoTia.WebApps.Default.GetMultiPageControl( oFilter, iRecordCount, true, 5 );
        bool bHasRecords = ( iRowCount > 0 );


        if ( bRequestExport )
            {
            var oExport = new Export( this.Page );

            oExport.TableContent = oGrid;
            oExport.BaseFileName = sFileName;
            oExport.Stream();
            }
        else
            {
            // The leading "0" and the pager come before the char 1 separator and the grid markup
            // after it; the pager is left out when nothing matched.
            Response.Write( "0" );

            if ( bHasRecords )
                oMultiPage.Render( this.Response.Output );

            Response.Write( (char)1 );

            oGrid.Render( this.Response.Output );
            }
    }


    private TableGrid GetTableGrid( Operator oOperator, DataTable oTable, bool bExport )
    {
        var oGrid = FennoTia.WebApps.Default.GetGrid( oTable, true, "" );

        // Exports get day-first dates with 24-hour time; the screen gets month-first dates with
        // 12-hour time and an AM/PM marker.
        string sDateFormat = bExport ? "dd-MMM-yyyy" : "MMM dd, yyyy";
        string sTimeFormat = bExport ? "HH:mm" : "hh:mm tt";
        string sFormat = sDateFormat + " " + sTimeFormat;
        var oSettings = oOperator.Settings;

        oGrid.Id = "Project";
        // TableGrid fills the numbered placeholders in these handler templates; the click, hover
        // and context-menu handlers all use placeholder {2}.
        oGrid.OnClick = "ProjectSelect( '{2}' );";
        oGrid.OnHover = "ProjectRow( '{0}', {1}, {2}, {3}, {4} );";
        oGrid.OnContextMenu = "ProjectContextMenu( event, this, '{2}' );";
        oGrid.ClickColumnName = "project_id";

        // Add visible project columns per user settings...

        var aColumnMap = new Dictionary<Properties, string>
            {
            { Properties.ClientName, "client_name" },
            { Properties.ProductYear, "year" },
            { Properties.ProductStyle, "style" },
            { Properties.ProductManufacturer, "make" },
            { Properties.ProductModel, "model" },
            { Properties.ProductDesignation, "designation" },
            { Properties.InspectionDate, "inspection_date" },
            { Properties.InspectedBy, "inspected_by" }
            };

        // Only properties listed in SupportProjectNamingOrder become columns, in that order, ahead
        // of the fixed columns below.
        foreach ( Properties eProperty in oSettings.SupportProjectNamingOrder )
            this._AddColumn( oOperator, oGrid, aColumnMap, eProperty );

        oGrid.AddColumn( "percent_completed", "% Completed", TableGrid.HeaderAlignTypes.Center, "right", "p2" );
        oGrid.AddColumn( "is_readonly", "Read-Only", TableGrid.HeaderAlignTypes.Left, "", "",
            "percent_completed", "", "{8}<input id=\"ReadOnly_{11}\" type=\"hidden\" value=\"{6}\" /><input id=\"Percent_{11}\" type=\"hidden\" value=\"{12}\" /><input id=\"Designation_{11}\" type=\"hidden\" value=\"{20}\" /><input id=\"Client_{11}\" type=\"hidden\" value=\"{21}\" />", "designation", "client_name" );
        oGrid.AddColumn( "create_date", "Created On", TableGrid.HeaderAlignTypes.Left, "right", sFormat );
        oGrid.AddColumn( "modify_date", "Modified On", TableGrid.HeaderAlignTypes.Left, "right", sFormat );

        return oGrid;
    }


    private void _AddColumn( Operator oOperator, TableGrid oGrid, Dictionary<Properties, string> oColumnMap, Properties oProperty )
    {
        // Both indexers throw KeyNotFoundException when the property is absent, so every property
        // in the naming order needs an entry in this map and in ProjectProperties.
        string sColumnName = oColumnMap[oProperty];
        string sColumnText = oOperator.Settings.ProjectProperties[oProperty];

        oGrid.AddColumn( sColumnName, sColumnText, TableGrid.HeaderAlignTypes.Left, "project-column" );
    }
}
