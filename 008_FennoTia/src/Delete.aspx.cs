/*
 * Handles a request to delete one finding. It loads the operator for the page, opens its
 * connection and checks the request, then reads three form ids and runs set_project_finding_delete
 * with them and the operator's user id.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;


public partial class AJAX_Finding_Delete : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( Page );

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest() )
            return;

        //  extract the http request data
        var iProjectId  = Request.GetFormInteger( "ProjectId" );
        var iTileId     = Request.GetFormInteger( "TileId" );
        var iFindingId  = Request.GetFormInteger( "FindingId" );

        var sExceptionTxt  = "An error occurred when attempting to delete the" +
                            " finding.\n\nThe error is as follows:\n\n";

        //  validate the http request data
        if ( iProjectId < 0 || iTileId < 0 || iFindingId < 0 )
        {
            // All three ids must be zero or more, so a FindingId of -1 is rejected here, unlike in
            // the load and save handlers.
            oOperator.SetErrorResponse( sExceptionTxt + "An improper request was detected." );
            return;
        }

        var oParams = new Dictionary<string, object>
        {
            { "@project_id", iProjectId },
            { "@user_id", oOperator.UserId },
            { "@tile_id", iTileId },
            { "@finding_id", iFindingId }
        };

        // Node states are cleared only when SetDatabase reports success, so a failed delete leaves
        // them unchanged.
        if ( IO.SetDatabase( oOperator, sExceptionTxt, "set_project_finding_delete", oParams ) )
        {
            //  clear the focus node state
            Operator.ClearPublishNodeStates( Page );
        }
    }
}
