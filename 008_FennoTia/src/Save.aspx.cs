/*
 * Saves a finding's description and recommendation for a project tile from the posted form. The
 * ids and type code come from hidden fields, and the two texts come from editable fields with
 * leading whitespace trimmed. set_project_finding receives them along with the operator's user id,
 * and for a new finding the publish node states are cleared after a successful save.
 */
using System;
using System.Collections.Generic;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;


public partial class AJAX_Finding_Save : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( Page );

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest() )
            return;

        //  extract the http request data
        var iProjectId  = Request.GetFormInteger( "Hidden:Finding:ProjectId" );
        var iTileId     = Request.GetFormInteger( "Hidden:Finding:TileId" );
        var iFindingId  = Request.GetFormInteger( "Hidden:Finding:FindingId" );
        var sTypeCode   = Request.GetFormValue( "Hidden:Finding:TypeCode" );
        // TrimStart drops only leading whitespace, so trailing spaces and line breaks stay in the
        // saved text.
        var sDescText   = Request.GetFormValue( "Editable:Finding:Description" ).TrimStart();
        var sRecsText   = Request.GetFormValue( "Editable:Finding:Recommendation" ).TrimStart();

        var sExceptionTxt  = "An error occurred when attempting to save the" +
                            " finding.\n\nThe error is as follows:\n\n";

        //  validate the http request data
        if ( iProjectId < 0 || iTileId < 0 )
        {
            oOperator.SetErrorResponse( sExceptionTxt + "An improper request was detected." );
            return;
        }

        var oParams = new Dictionary<string, object>
        {
            { "@project_id", iProjectId },
            { "@user_id", oOperator.UserId },
            { "@tile_id", iTileId },
            { "@finding_id", iFindingId },
            { "@type_code", sTypeCode },
            { "@description", sDescText.ToDBNull() },
            { "@recommendation", sRecsText.ToDBNull() }
        };

        var bResult = IO.SetDatabase( oOperator, sExceptionTxt, "set_project_finding", oParams );

        //  if this is a new observation then clear the finding data
        if ( iFindingId < 0 )
        {
            // A FindingId below zero marks a new finding. Saving an existing finding never clears
            // the node states, whatever the result.
            if ( bResult )
            {
                //  clear the focus node state
                Operator.ClearPublishNodeStates( Page );
            }
        }
    }
}
