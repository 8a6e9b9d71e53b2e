/*
 * Returns one finding of a project tile as a data table. After the operator's connection is opened
 * and the request is checked, the form ids are read, the posted Node is recorded as the publish
 * focus node, and get_project_finding is run and written out.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using GALTAVO.Framework;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.IO;

using FennoTia.WebApps;


public partial class AJAX_Finding_Load : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( Page );

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest() )
            return;

        //  extract the http request data
        var iProjectId = Request.GetFormInteger( "ProjectId" );
        var iTileId = Request.GetFormInteger( "TileId" );
        var iFindingId = Request.GetFormInteger( "FindingId" );
        var sExceptionTxt = "An error occurred when attempting to load the entry finding.\n\nThe error is as follows:\n\n";

        // The focus node is set before validation, so it is recorded even when the request is then
        // rejected.
        oOperator.PublishFocusNode = Request.GetFormValue( "Node" );

        //  validate the http request data
        if ( iProjectId < 0 || iTileId < 0 )
        {
            oOperator.SetErrorResponse( sExceptionTxt + "An improper request was detected." );
            return;
        }

        //  load the specified finding of the project tile
        var oParams = new Dictionary<string, object>
        {
            { "@project_id", iProjectId },
            { "@tile_id", iTileId },
            { "@finding_id", iFindingId }
        };

        // Only ProjectId and TileId are checked above, so FindingId goes into the parameters as
        // read, whether or not it is negative.
        IO.WriteDataTable( oOperator, sExceptionTxt, "get_project_finding", oParams );
    }
}
