/*
 * Saves a new order of checklist options, read from a pipe-separated Order field, inside one
 * database transaction. Page_Load walks the ids in sequence, and _SetOrderHelper calls the order
 * procedure for each one with order values 10, 20, 30 and so on. The first error rolls every
 * change back; otherwise the transaction commits and $ is written as the reply.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

public partial class AJAX_Checklist_Set_Order_Options : System.Web.UI.Page
{
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator o = FennoTia.WebApps.Operator.Load(this.Page);

		o.OpenConnection();
		if (!o.IsValidRequest(true, null, Privileges.SkipValidation))
			return;
		string sOrder = Request.GetFormValue("Order");
		string[] asIds = sOrder.Split('|');
		string sMessage = "An error occurred when attempting to save the checklist options order.\n\nThe error is as follows:\n\n";

		if (asIds.Length < 1)
		{
			o.SetErrorResponse((sMessage + "An improper request was detected."), null, '!');
			return;
		}

		string sOrderMessage = null;
		// Steps of 10 give "4|7|2" the order values 10, 20 and 30; a skipped id still uses up its
		// step.
		int iBaseOrderId = 10;
		DbTransaction oTransaction = o.Connection.BeginTransaction();

		foreach (string sId in asIds)
		{
			int iItemId = sId.ToInteger(-1);

			sOrderMessage = _SetOrderHelper(oTransaction, iItemId, iBaseOrderId);
			if (!sOrderMessage.IsNull()) break;
			iBaseOrderId += 10;
		}

		if (!sOrderMessage.IsNull())
		{
			oTransaction.Rollback();
			o.SetErrorResponse((sMessage + sOrderMessage), null, '!');
			return;
		}

		oTransaction.Commit();

		o.CloseConnection();
		o.Page.Response.Write("$");
	}

	private string _SetOrderHelper(DbTransaction oTransaction, int iItemId, int iOrderId)
	{
		// Ids that do not parse arrive as -1 and are skipped without error.
		if (iItemId < 0) return(null);
		Dictionary<string, object> oParameters = new Dictionary<string, object>();

		oParameters.Add("@option_id", iItemId);
		oParameters.Add("@order_id", iOrderId);

		string sProcedure = "set_checklist_options_order";
		string sQuery = DataBase.GetQuery(sProcedure, oParameters);

		try
		{
			DataBase.Execute(oTransaction, sQuery, oParameters, 5);
		}
		catch (Exception e)
		{
			return (Operator.GetErrorMessage(e));
		}

		return (null);
	}
}
