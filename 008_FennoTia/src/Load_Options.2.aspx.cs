/*
 * Returns the custom text options of one tile: after the request check it rejects a negative
 * TileId, then IO.WriteDataTable runs get_tile_options with that id and writes either the result
 * or an error built on sError.
 */
using System;
using System.Collections.Generic;

using FennoTia.WebApps;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using Extensions = GALTAVO.Framework.WebApps.Extensions;

public partial class AJAX_Tile_Load_Options : System.Web.UI.Page
{
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
		Operator oOperator = Operator.Load(this.Page);

		oOperator.OpenConnection();

		if (!oOperator.IsValidRequest())
		{
			return;
		}

		Int32 iTileId = Extensions.RequestHelper.GetFormInteger(Request, "TileId");
		String sError = "An error occurred when attempting to load the entry custom text options.\n\nThe error is as follows:\n\n";

		if (iTileId < 0)
		{
			oOperator.SetErrorResponse(sError + "An improper request was detected.");
			return;
		}

		Dictionary<String, Object> oParameters = new Dictionary<String, Object>();

		// Only the tile id is sent; no project or user id reaches this query.
		oParameters.Add("@tile_id", iTileId);

		IO.WriteDataTable(oOperator, sError, "get_tile_options", oParameters);
	}
}
