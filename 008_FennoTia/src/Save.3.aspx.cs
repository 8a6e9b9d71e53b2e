/*
 * Saves the text entry of a tile in a project. It reads the project, tile and status ids from
 * hidden form fields and picks the single-line or multi-line editor field by the IsSingleLine
 * flag. It then stores the text with the current user id through set_project_tile.
 */
using System;
using System.Collections.Generic;

using FennoTia.WebApps;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using Extensions = GALTAVO.Framework.WebApps.Extensions;

public partial class AJAX_Tile_Save : System.Web.UI.Page
{
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
		Operator oOperator = Operator.Load(this.Page);

		oOperator.OpenConnection();

		if (!oOperator.IsValidRequest())
		{
			return;
		}

		Int32 iProjectId = Extensions.RequestHelper.GetFormInteger(Request, "Hidden:Tile:ProjectId");
		Int32 iTileId = Extensions.RequestHelper.GetFormInteger(Request, "Hidden:Tile:TileId");
		Int32 iStatusId = Extensions.RequestHelper.GetFormInteger(Request, "Hidden:Tile:StatusId");

		Boolean bSingleLine = StringHelper.ToBoolean(Extensions.RequestHelper.GetFormValue(Request, "Hidden:Tile:IsSingleLine"));

		// Only one editor's value is read; e.g. IsSingleLine true reads Editable:Tile:Single and
		// ignores Editable:Tile:Multi.
		String sEntryId = ((bSingleLine) ? "Editable:Tile:Single" : "Editable:Tile:Multi");
		// TrimStart removes only leading whitespace, so trailing spaces and line breaks of a
		// multi-line entry are kept.
		String sEntry = Extensions.RequestHelper.GetFormValue(Request, sEntryId).TrimStart();

		String sError = "An error occurred when attempting to save the entry.\n\nThe error is as follows:\n\n";

		if ((iProjectId < 0) || (iTileId < 0))
		{
			oOperator.SetErrorResponse(sError + "An improper request was detected.");
			return;
		}

		Dictionary<String, Object> oParameters = new Dictionary<String, Object>();

		oParameters.Add("@project_id", iProjectId);
		oParameters.Add("@user_id", oOperator.UserId);
		oParameters.Add("@tile_id", iTileId);
		oParameters.Add("@status_id", iStatusId);
		oParameters.Add("@text_value", sEntry.ToDBNull());

		IO.SetDatabase(oOperator, sError, "set_project_tile", oParameters);
	}
}
