/*
 * Stores a new display order for the reminders or options of a tile. The Order field is a
 * "|"-separated list of item ids, and _SetOrderHelper writes each id with a rising order value
 * inside one transaction. The first failure stops the loop and rolls back every update. Otherwise
 * the transaction is committed and "$" is written.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using FennoTia.WebApps;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using Extensions = GALTAVO.Framework.WebApps.Extensions;

public partial class AJAX_Tile_Set_Item_Order : System.Web.UI.Page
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
		String sOrder = Extensions.RequestHelper.GetFormValue(Request, "Order");

		String[] asOrder = sOrder.Split('|');

		String sSuffix = Extensions.RequestHelper.GetFormValue(Request, "Suffix");
		String sType = ((sSuffix.Equals("Reminders")) ? "reminder" : "option");

		String sError = "An error occurred when attempting to save the " + sType + "s list order.\n\nThe error is as follows:\n\n";

		if ((iTileId < 0) || (asOrder.Length < 1))
		{
			oOperator.SetErrorResponse(sError + "An improper request was detected.");
			return;
		}

		String sMessage = null;

		// Order values start at 10 and rise by 10 per entry; e.g. Order "7|3|9" gives item 7 order
		// 10, item 3 order 20 and item 9 order 30.
		Int32 iScore = 10;

		DbTransaction oTransaction = oOperator.Connection.BeginTransaction();

		foreach (String sItem in asOrder)
		{
			Int32 iItemId = sItem.ToInteger();

			sMessage = _SetOrderHelper(oTransaction, sType, iTileId, iItemId, iScore);

			if (!sMessage.IsNull())
			{
				break;
			}

			iScore += 10;
		}

		if (!sMessage.IsNull())
		{
			oTransaction.Rollback();

			oOperator.SetErrorResponse(sError + sMessage);
			return;
		}

		oTransaction.Commit();

		oOperator.CloseConnection();

		oOperator.Page.Response.Write("$");
	}

	private String _SetOrderHelper(DbTransaction oTransaction, String sType, Int32 iTileId, Int32 iItemId, Int32 iOrderId)
	{
		// A negative id is skipped without a query and counts as success, yet the caller still
		// advances the score; e.g. "7|-1|9" stores orders 10 and 30.
		if (iItemId < 0)
		{
			return null;
		}

		Dictionary<String, Object> oParameters = new Dictionary<String, Object>();

		oParameters.Add("@tile_id", iTileId);
		oParameters.Add("@item_id", iItemId);
		oParameters.Add("@order_id", iOrderId);

		String sQuery = "set_tile_" + sType + "_order";
		String sScript = DataBase.GetQuery(sQuery, oParameters);

		try
		{
			DataBase.Execute(oTransaction, sScript, oParameters);
		}
		catch (Exception oException)
		{
			return Operator.GetErrorMessage(oException);
		}

		return null;
	}
}
