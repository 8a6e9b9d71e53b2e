/*
 * Saves a checklist item's text for a project from an AJAX edit form whose fields are prefixed
 * Item:Edit:. It passes the project, user, item id and text to one stored procedure through
 * IO.SetDatabase.
 */
using System;
using System.Collections.Generic;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

public partial class AJAX_Checklist_Save_Item : System.Web.UI.Page
{
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator o = FennoTia.WebApps.Operator.Load(this.Page);

		o.OpenConnection();
		if (!o.IsValidRequest(true, null, Privileges.SkipValidation))
			return;
		int iProjectId = Request.GetFormInteger("Item:Edit:ProjectId", -1);
		int iItemId = Request.GetFormInteger("Item:Edit:ItemId", -1);
		// The text is trimmed only for the check below; the value sent to the database keeps its
		// surrounding spaces.
		string sDescription = Request.GetFormValue("Item:Edit:Text");
		string sMessage = "An error occurred when attempting to save the checklist item.\n\nThe error is as follows:\n\n";

		// The item id is not checked here, so a value of -1 reaches the procedure as @item_id.
		if (iProjectId < 0 || sDescription.Trim().IsEmpty())
		{
			o.SetErrorResponse((sMessage + "An improper request was detected."), null, '!');
			return;
		}

		Dictionary<string, object> oParameters = new Dictionary<string, object>();

		oParameters.Add("@project_id", iProjectId);
		oParameters.Add("@user_id", o.UserId);
		oParameters.Add("@item_id", iItemId);
		oParameters.Add("@description", sDescription.ToDBNull());

		IO.SetDatabase(o, sMessage, "set_project_checklist_item", oParameters, 0);
	}
}
