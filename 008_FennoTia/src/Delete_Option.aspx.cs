/*
 * Handles an AJAX post that deletes a checklist option; unlike item deletion, it sends neither a
 * project nor a user.
 */
using System;
using System.Collections.Generic;

using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

public partial class AJAX_Checklist_Delete_Option : System.Web.UI.Page
{
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator o = FennoTia.WebApps.Operator.Load(this.Page);

		o.OpenConnection();
		if (!o.IsValidRequest(true, null, Privileges.SkipValidation))
			return;
		// The form field is named ItemId, but its value goes to the procedure as @option_id.
		int iItemId = Request.GetFormInteger("ItemId", -1);
		string sMessage = "An error occurred when attempting to delete the checklist option.\n\nThe error is as follows:\n\n";

		// The id defaults to -1, so a negative value is refused before any database call.
		if (iItemId < 0)
		{
			o.SetErrorResponse((sMessage + "An improper request was detected."), null, '!');
			return;
		}

		Dictionary<string, object> oParameters = new Dictionary<string, object>();

		oParameters.Add("@option_id", iItemId);

		IO.SetDatabase(o, sMessage, "set_checklist_option_delete", oParameters, 0);
	}
}
