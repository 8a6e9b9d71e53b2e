using System;
using System.Web;
using System.Collections.Generic;
using FennoTia.WebApps;
using GALTAVO.Framework.WebApps.Extensions;
using IO = FennoTia.WebApps.IO;

/// <summary>
/// AJAX handler for the 'Set_Completed' operation
/// </summary>
public partial class AJAX_Category_Set_Completed : System.Web.UI.Page
{
	/// <summary>
	/// Called when the Page is loaded
	/// </summary>
	/// <param name="oSender">Sender of the event</param>
	/// <param name="oArguments">Arguments related to the event</param>
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		// The connection is opened before validation so the request check can reach the database;
		// a failed check ends the handler.
		Operator oOperator = Operator.Load(Page); oOperator.OpenConnection();
		if(!oOperator.IsValidRequest(true
			, null, Privileges.SkipValidation
	)) return;

		int iProjectId = Request.GetFormInteger("ProjectId");
		int iCategoryId = Request.GetFormInteger("CategoryId");

		string sFailIntro = "An error occurred when attempting to mark the category as 'Completed'.\n\nThe error is as follows:\n\n";

		// Both ids must be zero or more, since completion applies only to a category within a
		// project.
		if(iProjectId < 0 || iCategoryId < 0) { oOperator.SetErrorResponse(sFailIntro + "An improper request was detected."); return; }

		Dictionary<string, object> dictParams = new Dictionary<string, object>();
		dictParams.Add("@project_id", iProjectId);
		// The signed-in user's id is sent with the change.
		dictParams.Add("@user_id", oOperator.UserId);
		dictParams.Add("@category_id", iCategoryId);

		IO.SetDatabase(oOperator, sFailIntro, "set_project_category_completed", dictParams);
	}
}
