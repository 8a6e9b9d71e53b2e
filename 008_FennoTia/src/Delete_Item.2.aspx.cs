/*
 * Handles an AJAX post that deletes one checklist item of a project. After the request check it
 * reads two form ids and rejects bad ones, then passes them with the operator's user id to a
 * stored procedure through IO.SetDatabase.
 */
using System;
using System.Collections.Generic;

using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

public partial class AJAX_Checklist_Delete_Item : System.Web.UI.Page
{
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator o = FennoTia.WebApps.Operator.Load(this.Page);

		o.OpenConnection();
		if (!o.IsValidRequest(true, null, Privileges.SkipValidation))
			return;
		int iProjectId = Request.GetFormInteger("ProjectId", -1);
		int iItemId = Request.GetFormInteger("ItemId", -1);
		string sMessage = "An error occurred when attempting to delete the checklist item.\n\nThe error is as follows:\n\n";

		// Both ids default to -1, so a negative value is refused here before any database call.
		if (iProjectId < 0 || iItemId < 0)
		{
			o.SetErrorResponse((sMessage + "An improper request was detected."), null, '!');
			return;
		}

		Dictionary<string, object> oParameters = new Dictionary<string, object>();

		oParameters.Add("@project_id", iProjectId);
		oParameters.Add("@user_id", o.UserId);
		oParameters.Add("@item_id", iItemId);

		IO.SetDatabase(o, sMessage, "set_project_checklist_item_delete", oParameters, 0);
	}
}
