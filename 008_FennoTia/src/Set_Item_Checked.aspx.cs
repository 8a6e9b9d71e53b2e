/*
 * Records whether one project checklist item is ticked. After the request check it reads two ids
 * and a Checked flag from the form and rejects negative ids. It then passes them with the user id
 * to a stored procedure through IO.SetDatabase.
 */
using System;
using System.Collections.Generic;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

public partial class AJAX_Checklist_Set_Item_Checked : System.Web.UI.Page
{
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator o = FennoTia.WebApps.Operator.Load(this.Page);

		o.OpenConnection();
		if (!o.IsValidRequest(true, null, Privileges.SkipValidation))
			return;
		int iProjectId = Request.GetFormInteger("ProjectId", -1);
		int iItemId = Request.GetFormInteger("ItemId", -1);
		// A Checked value that ToBoolean cannot turn into a boolean becomes false, so the item is
		// stored as unticked.
		bool bIsChecked = Request.GetFormValue("Checked").ToBoolean(false);
		string sMessage = "An error occurred when attempting to set the checklist item state.\n\nThe error is as follows:\n\n";

		if (iProjectId < 0 || iItemId < 0)
		{
			o.SetErrorResponse((sMessage + "An improper request was detected."), null, '!');
			return;
		}

		Dictionary<string, object> oParameters = new Dictionary<string, object>();

		oParameters.Add("@project_id", iProjectId);
		oParameters.Add("@user_id", o.UserId);
		oParameters.Add("@item_id", iItemId);
		oParameters.Add("@is_checked", bIsChecked);

		IO.SetDatabase(o, sMessage, "set_project_checklist_item_checked", oParameters, 0);
	}
}
