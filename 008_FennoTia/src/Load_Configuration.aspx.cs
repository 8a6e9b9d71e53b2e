/*
 * Returns the tile settings of a project to an administrator or manager. After the request check
 * it rejects a negative ProjectId or an unauthenticated caller, and answers any other user with a
 * "privilege" error. It then runs get_tile_settings with the project and user ids and writes "$"
 * followed by the table.
 */
using System;
using System.Collections.Generic;
using System.Data;

using FennoTia.WebApps;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;

public partial class AJAX_Tile_Load_Configuration : System.Web.UI.Page
{
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
		Operator oOperator = Operator.Load(this.Page);

		oOperator.OpenConnection();

		if (!oOperator.IsValidRequest())
		{
			return;
		}

		Int32 iProjectId = Extensions.RequestHelper.GetFormInteger(Request, "ProjectId");
		String sError = "An error occurred when attempting to load the project tile configuration.\n\nThe error is as follows:\n\n";

		if ((iProjectId < 0) || !oOperator.IsAuthenticated)
		{
			oOperator.SetErrorResponse(sError + "An improper request was detected.");
			return;
		}

		// The authentication test above runs first, so this only sees signed-in users; either role
		// alone is enough to pass.
		if(!oOperator.IsAdministrator && !oOperator.IsManager)
		{
			FennoTia.WebApps.IO.SetErrorResponse(oOperator, "privilege");
			return;
		}

		Dictionary<String, Object> oParameters = new Dictionary<String, Object>();

		oParameters.Add("@project_id", iProjectId);
		oParameters.Add("@user_id", oOperator.UserId);

		String sQuery = DataBase.GetQuery("get_tile_settings", oParameters);

		String sMessage = "";

		DataTable oTable = null;

		try
		{
			oTable = DataBase.GetDataTable(oOperator.Connection, sQuery, oParameters);
		}
		catch (Exception oException)
		{
			sMessage = Operator.GetErrorMessage(oException);
		}

		if (!StringHelper.IsEmpty(sMessage))
		{
			oOperator.SetErrorResponse(sError + sMessage);
			return;
		}

		oOperator.CloseConnection();

		// The "$" is written only after a successful read; every error path writes through
		// SetErrorResponse instead.
		Response.Write("$");
		(new GALTAVO.Framework.WebApps.IO.Output()).WriteTable(Response.Output, oTable);
	}
}
