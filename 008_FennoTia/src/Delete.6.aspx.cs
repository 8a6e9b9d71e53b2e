using System;
using System.Web;
using System.Collections.Generic;
using FennoTia.WebApps;
using GALTAVO.Framework.WebApps.Extensions;
using IO = FennoTia.WebApps.IO;

/// <summary>
/// AJAX handler for the 'Delete' operation
/// </summary>
public partial class AJAX_Category_Delete : System.Web.UI.Page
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

		int iCategoryId = Request.GetFormInteger("CategoryId");

		string sFailIntro = "An error occurred when attempting to delete the category.\n\nThe error is as follows:\n\n";

		// A negative category id is refused before any delete is attempted.
		if(iCategoryId < 0) { oOperator.SetErrorResponse(sFailIntro + "An improper request was detected."); return; }

		Dictionary<string, object> dictParams = new Dictionary<string, object>();
		// Only the category id is sent; no project or user id goes with the delete.
		dictParams.Add("@category_id", iCategoryId);

		IO.SetDatabase(oOperator, sFailIntro, "set_category_delete", dictParams);
	}
}
