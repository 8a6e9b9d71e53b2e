/*
 * Handles an AJAX request that exports one project as a downloadable file. After the operator
 * validates the request, the posted project id builds a ProjectExport over the open connection.
 * Any failure is reported through the CommonError client callback under a shared message prefix.
 * On success the connection is closed, a file-name form of the project name is built from the
 * export's property values and naming-order setting, and the data is streamed with the iXproj
 * extension.
 */
using System;
using System.Data.Common;
using GALTAVO.Framework;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.Common;
using FennoTia.WebApps;

public partial class AJAX_Project_Export
    : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        // perform standard $Page_Load( ) tasks
        var oOperator = FennoTia.WebApps.Operator.Load( this.Page );

        var sErrorCallback = "CommonError";

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest( true, sErrorCallback ) )
            return;


        // retrieve the project id
        int iProjectId = Request.GetFormInteger( "Project:Export:ProjectId" );

        // The prefix ends in two line breaks so the specific reason appears as its own paragraph
        // in the error message.
        var sPrefix = "An error occurred when attempting to export the project." + ( "\n\nThe error is as follows:" + "\n\n" );

        // ensure project id was passed as expected
        if ( iProjectId < 0 )
        {
            oOperator.SetErrorResponse( sPrefix + "An improper request was detected.", sErrorCallback );

            return;
        }

        
        // initialize the export
        var oExport = new ProjectExport( oOperator.Connection, iProjectId );

        if ( oExport.HasError )
        {
            oOperator.SetErrorResponse( sPrefix + Operator.GetErrorMessage( oExport.Error ), sErrorCallback );

            return;
        }

        // Closing comes only after the export object is built, since its constructor receives the
        // connection.
        oOperator.CloseConnection();


        // get the project alias
        string sProjectName = ProjectHelper.GetName( oExport.PropertyValues, oOperator.Settings.SupportProjectNamingOrder, ProjectHelper.NameTypes.FileName );


        // stream the serialized data as a file
        FennoTia.WebApps.IO.ExportFile( this.Page, oExport.Data, sProjectName, "iXproj" );
    }
}
