/*
 * Streams one project's data by calling get_project_export with a source and a target project id.
 * Both ids are worked out from three posted values before the current id is checked, then
 * IO.GetDatabase writes the result under a name built from the source id.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Project_Export : System.Web.UI.Page
    {
    protected void Page_Load( object oSender, EventArgs oArguments )
        {
        var oOperator = Operator.Load( this.Page );

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest( true ) )
            return;

        int iCurrentProjectId = Request.GetFormInteger( "ProjectId" );
        int iSourceProjectId = Request.GetFormInteger( "ProjectImportId" );
        int iTargetProjectId = Request.GetFormInteger( "ProjectExportId" );

        // A target id of zero or more makes the current project the source; otherwise a source id
        // of zero or more makes it the target. For example, current 7, export 12 and import -1
        // give source 7, target 12 and the name Project_7. If neither id is set, both keep their
        // posted values.
        if ( iTargetProjectId >= 0 )
            iSourceProjectId = iCurrentProjectId;
        else  if ( iSourceProjectId >= 0 )
            iTargetProjectId = iCurrentProjectId;

        string sExportName = "Project_" + iSourceProjectId.ToString();
        string sErrorMessage = "An error occurred when attempting to export the project.\n\nThe error is as follows:\n\n";
        var aParameters = new Dictionary<string, object>();
        string sProcedure = "get_project_export";

        // The check comes after the ids are derived, but it returns before any parameter is added.
        if ( iCurrentProjectId < 0 )
            {
            oOperator.SetErrorResponse( sErrorMessage + "An improper request was detected.", null, '!', false );

            return;
            }

        aParameters.Add( "@target_project_id", iTargetProjectId );
        aParameters.Add( "@source_project_id", iSourceProjectId );

        IO.GetDatabase( this, oOperator, Response, sErrorMessage, sProcedure, aParameters, sExportName );
        }
}
