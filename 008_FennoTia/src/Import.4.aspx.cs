/*
 * Imports an uploaded project file into the database inside one transaction. The file is parsed
 * into a DataSet, then each of its tables, in the DataSet's order, is written through
 * IX.SetImportDataTable. iProjectId is passed by reference, so an id set while importing one table
 * carries into the calls for later tables. The first error rolls back the transaction and sends a
 * '!' response; success commits and sends '$' with no message.
 */
using System;
using System.Web;
using System.Data;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.Utilities;
using FennoTia.WebApps;
using IX = FennoTia.WebApps.IO;
using System.Data.Common;

public partial class AJAX_Project_Import : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( this.Page );
        const string sResponseType = "ProjectImportResponse";

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest( true, sResponseType ) )
            return;

        string sErrorMessage = "An error occurred when attempting to import the project.\n\nThe error is as follows:\n\n";
        string sErrorDetail = null;
        var oFile = Request.Files["Project:Import:File"];
        // sErrorDetail stays null on success; any non-null value ends the request before a
        // transaction is opened.
        var oProjectData = IX.GetImportDataSet( oFile, out sErrorDetail );

        if ( !sErrorDetail.IsNull() )
            {
            oOperator.SetErrorResponse( sErrorMessage + sErrorDetail, sResponseType, '!', false );

            return;
            }

        var oTransaction = oOperator.Connection.BeginTransaction();
        int iProjectId = -1;
        // The tables that a project export (FennoTia.Common.ProjectExport) writes; the file may hold no other.
        var aTables = new string[] { "project", "project_categories", "project_tiles", "project_checklist_items", "project_finding", "project_attachment" };

        // Uses the same transaction as the table writes that follow.
        IX.SetImportMapTable( oTransaction );

        foreach ( DataTable oTable in oProjectData.Tables )
            {
            string sTable = oTable.TableName.ToLower();

            // Tables whose names end in "_schema" are skipped rather than imported or rejected;
            // names are compared in lower case, so "Project" matches "project".
            if ( sTable.EndsWith( "_schema" ) )
                continue;

            if ( Array.IndexOf( aTables, sTable ) < 0 )
                sErrorDetail = "The file holds a table that this import does not take: " + oTable.TableName;
            else
                sErrorDetail = IX.SetImportDataTable( oTransaction, oProjectData, sTable, oOperator.UserId, ref iProjectId );

            if ( !sErrorDetail.IsNull() )
                {
                oTransaction.Rollback();
                oOperator.SetErrorResponse( sErrorMessage + sErrorDetail, sResponseType, '!', false );

                return;
                }
            }

        oTransaction.Commit();
        oOperator.CloseConnection();


        oOperator.SetErrorResponse( null, sResponseType, '$', false );
    }
}
