/*
 * Adds a line break to a tile category. After opening the connection and requiring logon
 * privilege, it passes the form's CategoryId to the set_tile_new_break routine through
 * IO.SetDatabase.
 */
using System;
using System.Collections.Generic;

using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

public partial class AJAX_Tile_New_Break : System.Web.UI.Page
{
	protected void Page_Load( object oSender, EventArgs oArguments )
    {
		Operator oOperator = Operator.Load( Page );

		oOperator.OpenConnection();

        if (!oOperator.IsValidRequest(true, null, Privileges.Logon)) return;

        int iId = Request.GetFormInteger( "CategoryId", -1 );

		string sError = "An error occurred when attempting to add a new line break.\n\nThe error is as follows:\n\n";

		// An absent or negative CategoryId is reported as an improper request, and nothing is
		// written to the database.
		if ( iId < 0 ) { oOperator.SetErrorResponse( sError + "An improper request was detected.", null, ErrorCodes.Notification, false ); return; }
		
		Dictionary < string, object > oArgumentList = new Dictionary< string, object >();

		oArgumentList.Add( "@category_id", iId );

		IO.SetDatabase( oOperator, sError, "set_tile_new_break", oArgumentList, 0 );
    }
}
