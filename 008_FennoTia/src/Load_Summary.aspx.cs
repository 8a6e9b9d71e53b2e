/*
 * Returns the findings of a whole project, or of one tile when TileId is zero or more, as two
 * tables. The get_project_findings query is run through a data reader and two tables are read from
 * it in turn. Both tables are written to the response after a leading '$', with a character 3
 * between them, and any exception while reading is sent back as an error response instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using GALTAVO.Framework;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.IO;

using FennoTia.WebApps;


public partial class AJAX_Finding_Load_Summary : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( Page );

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest() )
            return;

        //  extract the http request data
        var iProjectId      = Request.GetFormInteger( "ProjectId" );
        var iTileId         = Request.GetFormInteger( "TileId" );
        // A TileId of -1 or lower marks a project-wide request. Only the wording of the error text
        // depends on this, and the id itself is passed to the query either way.
        var bIsEntry        = iTileId > -1;
        var sName           = bIsEntry ? "entry " : "project";
        var sExceptionTxt   = "An error occurred when attempting to load the " + sName + " findings.\n\nThe error is as follows:\n\n";

        //  validate the http request data
        if ( iProjectId < 0 )
        {
            oOperator.SetErrorResponse( sExceptionTxt + "An improper request was detected." );
            return;
        }

        //  load the findings of the project or of the specified tile
        var oParams = new Dictionary<string, object>
        {
            { "@project_id", iProjectId },
            { "@tile_id", iTileId }
        };

        var sQuery = DataBase.GetQuery( "get_project_findings", oParams );
        var sDetail = "";

        //  process the dataset
        DbDataReader oReader = null;
        DataTable oObservations = null;
        DataTable oRecommendations = null;

        try
        {
            oReader = DataBase.OpenDataReader( oOperator.Connection, sQuery, oParams );
            oObservations = DataBase.GetDataTable( "table", oReader );
            // Both reads come from one reader in order, so the first table is taken as the
            // observations and the second as the recommendations.
            oRecommendations = DataBase.GetDataTable( "table", oReader );
        }
        catch ( Exception oException )
        {
            sDetail = Operator.GetErrorMessage( oException );
        }

        // The reader is closed after the try block, so this runs on the error path as well as on
        // success.
        DataBase.CloseDataReader( oReader );

        //  notify the recipient of any error condition
        if ( !StringHelper.IsEmpty( sDetail ) )
        {
            oOperator.SetErrorResponse( sExceptionTxt + sDetail );
            return;
        }

        oOperator.CloseConnection();

        //  prepare the response output stream
        Response.Write( "$" );

        //  process the observations data block
        var oOutput = new Output();

        oOutput.WriteTable( Response.Output, oObservations );

        //  include the section delimiter
        Response.Write( (char) 003 );

        //  process the recommendations data block
        oOutput.WriteTable( Response.Output, oRecommendations );
    }
}
