/*
 * Saves the text of one tile reminder or option: Item:Edit:Suffix picks which, the ids and text
 * come from Item:Edit fields, and set_tile_reminder or set_tile_option receives tile id, item id
 * and text through IO.SetDatabase.
 */
using System;
using System.Collections.Generic;

using FennoTia.WebApps;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using Extensions = GALTAVO.Framework.WebApps.Extensions;

public partial class AJAX_Tile_Save_Item : System.Web.UI.Page
{
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
		Operator oOperator = Operator.Load(this.Page);

		oOperator.OpenConnection();

		if (!oOperator.IsValidRequest())
		{
			return;
		}

		Int32 iTileId = Extensions.RequestHelper.GetFormInteger(Request, "Item:Edit:TileId");
		Int32 iItemId = Extensions.RequestHelper.GetFormInteger(Request, "Item:Edit:ItemId");
		String sText = Extensions.RequestHelper.GetFormValue(Request, "Item:Edit:Text");

		String sSuffix = Extensions.RequestHelper.GetFormValue(Request, "Item:Edit:Suffix");
		String sType = ((sSuffix.Equals("Reminders")) ? "reminder" : "option");
		// "Reminders" gives set_tile_reminder; any other suffix gives set_tile_option.
		String sQuery = "set_tile_" + sType;

		String sError = "An error occurred when attempting to save the " + sType + ".\n\nThe error is as follows:\n\n";

		// Text that is blank after Trim is refused, but text that passes is stored as sent,
		// without trimming.
		if ((iTileId < 0) || sText.Trim().IsEmpty())
		{
			oOperator.SetErrorResponse(sError + "An improper request was detected.");
			return;
		}

		Dictionary<String, Object> oParameters = new Dictionary<String, Object>();

		oParameters.Add("@tile_id", iTileId);
		oParameters.Add("@item_id", iItemId);
		oParameters.Add("@description", sText.ToDBNull());

		IO.SetDatabase(oOperator, sError, sQuery, oParameters);
	}
}
