/*
 * Deletes a project by passing the posted ProjectId to set_project_delete through IO.SetDatabase,
 * once the connection is open and the request has been validated.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Project_Delete : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( this.Page );

        oOperator.OpenConnection();


        if( !oOperator.IsValidRequest( true ) )
            return;


        int iProjectId = Request.GetFormInteger( "ProjectId" );
        string sErrorMessage = "An error occurred when attempting to delete the project.\n\nThe error is as follows:\n\n";


        // A negative id is answered with the error prefix plus a generic message, and nothing
        // reaches the database.
        if( iProjectId < 0 )
        {
            oOperator.SetErrorResponse( sErrorMessage + "An improper request was detected.", null, '!', false );
            return;
        }


        var aParameters = new Dictionary<string, object>();

        aParameters.Add( "@project_id", iProjectId );

        IO.SetDatabase( oOperator, sErrorMessage, "set_project_delete", aParameters, -1 );
    }
}
