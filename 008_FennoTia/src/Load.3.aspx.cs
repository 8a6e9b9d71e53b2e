/*
 * Returns a category's stored data for a posted request, once the operator has opened its
 * connection and accepted the request. A ProjectId below zero selects the category's own
 * configuration through get_category; any other value selects its properties within that project
 * through get_project_category. The chosen procedure and its parameters go to IO.WriteDataTable.
 */
using System;
using System.Web;
using System.Collections.Generic;
using FennoTia.WebApps;
using GALTAVO.Framework.WebApps.Extensions;
using IO = FennoTia.WebApps.IO;

/// <summary>
/// AJAX handler for the 'Load' operation
/// </summary>
public partial class AJAX_Category_Load : System.Web.UI.Page
{
	/// <summary>
	/// Called when the Page is loaded
	/// </summary>
	/// <param name="oSender">Sender of the event</param>
	/// <param name="oArguments">Arguments related to the event</param>
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator oOperator = Operator.Load(Page); oOperator.OpenConnection();
		if(!oOperator.IsValidRequest(true
			, null, Privileges.SkipValidation
	)) return;

		int iProjectId = Request.GetFormInteger("ProjectId");
		int iCategoryId = Request.GetFormInteger("CategoryId");

		// A negative project id stands for "no project". For example, ProjectId -1 gives
		// "configuration" and get_category.
		bool blnIsConfiguration = (iProjectId < 0);
		string sType = (blnIsConfiguration ? "configuration" : "properties");

		string sFailIntro = "An error occurred when attempting to load the category " + sType + ".\n\nThe error is as follows:\n\n";

		// Assigned before the CategoryId check, so it is set even when the error path below is
		// taken.
		oOperator.PublishFocusNode = Request.GetFormValue("Node");

		// Unlike the other handlers' checks, this error response does not include sFailIntro.
		if(iCategoryId < 0) { oOperator.SetErrorResponse("#", null, '$'); return; }

		Dictionary<string, object> dictParams = new Dictionary<string, object>();
		string sProcedure = "get_category";
		if(!blnIsConfiguration)
		{
			sProcedure = "get_project_category";
			dictParams.Add("@project_id", iProjectId);
		}
		dictParams.Add("@category_id", iCategoryId);

		IO.WriteDataTable(oOperator, sFailIntro, sProcedure, dictParams);
	}
}
