/*
 * Copies an existing project under the posted product designation and client name by calling the
 * stored procedure set_project_copy_deep. The operator is loaded and its connection opened before
 * the request is validated. The posted values are then read, the source id is checked, and the
 * parameters go to IO.SetDatabase, which runs the procedure and writes the response.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Project_Copy_Deep : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
        {
        var oOperator = Operator.Load( this.Page );

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest( true ) )
            return;

        int iProjectId = Request.GetFormInteger( "Project:Create:ProjectId" );
        string sDesignation = Request.GetFormValue( "Project:Create:ProductTarget" ).Trim();
        string sClient = Request.GetFormValue( "Project:Create:ClientTarget" ).Trim();
        string sErrorMessage = "An error occurred when attempting to copy the project.\n\nThe error is as follows:\n\n";


        // Only a negative source id is turned away; zero and above go on to the procedure.
        if ( iProjectId < 0 )
            {
            oOperator.SetErrorResponse( sErrorMessage + "An improper request was detected.", null, '!', false );

            return;
            }

        var aParameters = new Dictionary<string, object>();

        // The parameter names must match those of set_project_copy_deep, and @user_id comes from
        // the loaded operator rather than from the form.
        aParameters.Add( "@project_id", iProjectId );
        aParameters.Add( "@user_id", oOperator.UserId );
        aParameters.Add( "@product_designation", sDesignation );
        aParameters.Add( "@client_name", sClient );

        IO.SetDatabase( oOperator, sErrorMessage, "set_project_copy_deep", aParameters, 1 );
        }
}
