/*
 * Handles a posted request to copy a project. Once the operator's session passes the logon
 * privilege check, it reads the source project id and the target product and client from the form.
 * It passes these, with the user id, to the set_project_copy_shallow procedure through
 * IO.SetDatabase, which also gets the error prefix.
 */
using System;
using System.Collections.Generic;

using FennoTia.WebApps;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

namespace FennoTia.WebApps.App
{
public partial class AJAX_Project_Copy_Shell : System.Web.UI.Page
{

//
// EVENTS ......................................................................
//

protected void Page_Load(
		object oSender,
		EventArgs oArguments
		)
	{
	// Load Operator
	Operator oOperator = Operator.Load( Page );
	oOperator.OpenConnection();

	// Confirm Valid Request
	if ( !oOperator.IsValidRequest( true, null, Privileges.Logon ) )
		return;

	// Retrieve Query Values
	int iProjectId = Request.GetFormInteger( "Project:Create:ProjectId", -1 );
	string strProductTarget = Request.GetFormValue( "Project:Create:ProductTarget" ).Trim();
	string strClientTarget = Request.GetFormValue( "Project:Create:ClientTarget" ).Trim();

	// Setup Error
	string strError = "An error occurred when attempting to copy the project.\n\nThe error is as follows:\n\n";

	// Validate Arguments
	if ( iProjectId < 0 )
		{
		// When the form reader falls back to -1 for the project id, the request ends here with the
		// prefixed error and no database call.
		oOperator.SetErrorResponse( strError + "An improper request was detected." );
		return;
		}

	// Setup Parameters
	Dictionary<string,object> oParameters = new Dictionary<string,object>();
	oParameters.Add( "@project_id", iProjectId );
	oParameters.Add( "@user_id", oOperator.UserId );
	oParameters.Add( "@product_designation", strProductTarget );
	oParameters.Add( "@client_name", strClientTarget );
	// This is always false here, so the copy is asked to leave values out.
	oParameters.Add( "@include_values", false );

	// Copy Project
	IO.SetDatabase( oOperator, strError, "set_project_copy_shallow", oParameters, 1 );
	}

}

}
