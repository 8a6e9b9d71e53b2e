/*
 * Returns a tile's stored values for a project: after the request and TileId checks it runs
 * get_project_tile, fills two tables from one data reader, and writes "$", the first table, a char
 * 3 separator and the second table. An exception while reading is turned into an error response
 * built on sError.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using FennoTia.WebApps;


using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using Extensions = GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.IO;

public partial class AJAX_Tile_Load : System.Web.UI.Page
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
		Int32 iTileId = Extensions.RequestHelper.GetFormInteger(Request, "TileId");

		String sError = "An error occurred when attempting to load the entry values.\n\nThe error is as follows:\n\n";

		oOperator.PublishFocusNode = Extensions.RequestHelper.GetFormValue(Request, "Node");

		if (iTileId < 0)
		{
			oOperator.SetErrorResponse(sError + "An improper request was detected.");
			return;
		}

		Dictionary<String, Object> oParameters = new Dictionary<String, Object>();

		oParameters.Add("@project_id", iProjectId);
		oParameters.Add("@tile_id", iTileId);

		String sQuery = DataBase.GetQuery("get_project_tile", oParameters);

		String sMessage = "";

		DbDataReader oReader = null;

		DataTable oEntryTable = null;
		DataTable oOptionTable = null;

		try
		{
			oReader = DataBase.OpenDataReader(oOperator.Connection, sQuery, oParameters);

			// Both calls read from the same reader in turn, so these two lines decide which result
			// goes into the entry table and which into the option table.
			oEntryTable = DataBase.GetDataTable("table", oReader);
			oOptionTable = DataBase.GetDataTable("table", oReader);
		}
		catch (Exception oException)
		{
			sMessage = Operator.GetErrorMessage(oException);
		}

		// This runs on both the success and the failure path, before the error check.
		DataBase.CloseDataReader(oReader);

		if (!StringHelper.IsEmpty(sMessage))
		{
			oOperator.SetErrorResponse(sError + sMessage);
			return;
		}

		oOperator.CloseConnection();

		Response.Write("$");

		Output oOutput = new Output();

		oOutput.WriteTable(Response.Output, oEntryTable);
		// Char 3 marks where the first table ends and the second begins in the response body.
		Response.Write((Char)3);
		oOutput.WriteTable(Response.Output, oOptionTable);
	}
}
