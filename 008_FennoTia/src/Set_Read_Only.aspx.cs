/*
 * Marks a project as read-only by sending the posted ProjectId to set_project_read_only through
 * IO.SetDatabase, after the connection is opened and the request validated.
 */
using System;
using System.Web;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Project_Set_Read_Only : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( this.Page );

        oOperator.OpenConnection();


        if( !oOperator.IsValidRequest( true ) )
            return;


        int iProjectId = Request.GetFormInteger( "ProjectId" );
        string sErrorMessage = "An error occurred when attempting to mark the project as 'Read-Only'.\n\nThe error is as follows:\n\n";


        // A negative id gets the error prefix with a generic message, and the procedure is not
        // called.
        if( iProjectId < 0 )
        {
            oOperator.SetErrorResponse( sErrorMessage + "An improper request was detected.", null, '!', false );
            return;
        }


        var aParameters = new Dictionary<string, object>();

        aParameters.Add( "@project_id", iProjectId );

        IO.SetDatabase( oOperator, sErrorMessage, "set_project_read_only", aParameters, 0 );
    }
}
