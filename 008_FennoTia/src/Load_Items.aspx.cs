/*
 * Returns the checklist items of one project to an AJAX caller. After the request check it reads
 * ProjectId from the form and rejects a negative value. IO.WriteDataTable then runs the read
 * procedure and writes either its rows or an error message built from sMessage.
 */
using System;
using System.Collections.Generic;

using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

public partial class AJAX_Checklist_Load_Items : System.Web.UI.Page
{
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator o = FennoTia.WebApps.Operator.Load(this.Page);

		o.OpenConnection();
		if (!o.IsValidRequest(true, null, Privileges.SkipValidation))
			return;
		int iProjectId = Request.GetFormInteger("ProjectId", -1);
		string sMessage = "An error occurred when attempting to load the project checklist items.\n\nThe error is as follows:\n\n";

		if (iProjectId < 0)
		{
			o.SetErrorResponse((sMessage + "An improper request was detected."), null, '!');
			return;
		}

		Dictionary<string, object> oParameters = new Dictionary<string, object>();

		oParameters.Add("@project_id", iProjectId);

		IO.WriteDataTable(o, sMessage, "get_project_checklist_items", oParameters);
	}
}
