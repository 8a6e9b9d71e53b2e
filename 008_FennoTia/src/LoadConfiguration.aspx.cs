/*
 * Returns a tile's settings as a data table. It opens the connection, requires logon privilege and
 * reads ProjectId and TileId from the form. It then queries either the tile's default
 * configuration or a project's override of it, and IO.WriteDataTable writes the result or the
 * error.
 */
using System;
using System.Collections.Generic;

using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

public partial class AJAX_Tile_Load_Configuration : System.Web.UI.Page
{
	protected void Page_Load( object oSender, EventArgs oArguments )
    {
		Operator oOperator = Operator.Load( Page );

		oOperator.OpenConnection();

        if (!oOperator.IsValidRequest(true, null, Privileges.Logon)) return;

        int iProject = Request.GetFormInteger( "ProjectId", -1 );
		int iTile = Request.GetFormInteger( "TileId", -1 );

		// An absent ProjectId reads as -1, which selects the default configuration through
		// get_tile. Any non-negative id selects get_project_tile_override. Apart from the routine,
		// the choice only changes the word used in the error text.
		bool bDefault = ( iProject < 0 );
		string sType = bDefault ? "configuration" : "properties";

		string sError = "An error occurred when attempting to load the entry " + sType + ".\n\nThe error is as follows:\n\n";

		// The focus node is set before the TileId check, so it is already set on the error path
		// below.
		oOperator.PublishFocusNode = Request.GetFormValue( "Node" );

		// An absent or negative TileId ends with an error response carrying "#" and the default
		// code, and no routine is called.
		if ( iTile < 0 ) { oOperator.SetErrorResponse( "#", null, ErrorCodes.Default, false ); return; }

		Dictionary <string, object> oArgumentList = new Dictionary <string, object>();

		string sRoutine = "get_tile";

		if ( !bDefault )
		{
			sRoutine = "get_project_tile_override";

			// Only the override routine receives a project id. get_tile gets just @tile_id.
			oArgumentList.Add( "@project_id", iProject );
		}

		oArgumentList.Add( "@tile_id", iTile );

		IO.WriteDataTable( oOperator, sError, sRoutine, oArgumentList );
    }
}
