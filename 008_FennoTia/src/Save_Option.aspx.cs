/*
 * Saves a checklist option's text from the same Item:Edit: form fields that items use, sending
 * only the id and description to one stored procedure.
 */
using System;
using System.Collections.Generic;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

public partial class AJAX_Checklist_Save_Option : System.Web.UI.Page
{
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator o = FennoTia.WebApps.Operator.Load(this.Page);

		o.OpenConnection();
		if (!o.IsValidRequest(true, null, Privileges.SkipValidation))
			return;
		// The ItemId field holds the option id. It defaults to -1 and, unlike the text, is not
		// checked before it is sent as @option_id.
		int iItemId = Request.GetFormInteger("Item:Edit:ItemId", -1);
		string sDescription = Request.GetFormValue("Item:Edit:Text");
		string sMessage = "An error occurred when attempting to save the checklist option.\n\nThe error is as follows:\n\n";

		if (sDescription.Trim().IsEmpty())
		{
			o.SetErrorResponse((sMessage + "An improper request was detected."), null, '!');
			return;
		}

		Dictionary<string, object> oParameters = new Dictionary<string, object>();

		oParameters.Add("@option_id", iItemId);
		oParameters.Add("@description", sDescription.ToDBNull());

		IO.SetDatabase(o, sMessage, "set_checklist_option", oParameters, 0);
	}
}
