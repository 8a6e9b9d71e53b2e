/*
 * Returns every checklist option to an AJAX caller. The read procedure takes no parameters, so
 * null is passed and no form field is read.
 */
using System;
using GALTAVO.Framework.DataAccess;
using FennoTia.WebApps;

public partial class AJAX_Checklist_Load_Options : System.Web.UI.Page
{
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator o = FennoTia.WebApps.Operator.Load(this.Page);

		o.OpenConnection();
		if (!o.IsValidRequest(true, null, Privileges.SkipValidation))
			return;
		string sMessage = "An error occurred when attempting to load the checklist options.\n\nThe error is as follows:\n\n";

		IO.WriteDataTable(o, sMessage, "get_checklist_options", null);
	}
}
