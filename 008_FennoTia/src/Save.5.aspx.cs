/*
 * Saves the edited category fields posted from a form, once the operator has opened its connection
 * and accepted the request. A negative hidden ProjectId selects the global configuration save,
 * set_category, which also receives the enabled state as a multiplier and the paragraph flag. Any
 * other ProjectId selects set_project_category, which receives the project and the operator's user
 * id instead. In both cases the trimmed descriptions are passed through ToDBNull and sent to
 * IO.SetDatabase.
 */
using System;
using System.Web;
using System.Collections.Generic;
using FennoTia.WebApps;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using IO = FennoTia.WebApps.IO;

/// <summary>
/// AJAX handler for the 'Save' operation
/// </summary>
public partial class AJAX_Category_Save : System.Web.UI.Page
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

		int iProjectId = Request.GetFormInteger("Hidden:Category:ProjectId");
		int iCategoryId = Request.GetFormInteger("Hidden:Category:CategoryId");
		string sProjectShort = Request.GetFormValue("Editable:Category:ProjectShort").Trim();
		string sProjectLong = Request.GetFormValue("Editable:Category:ProjectLong").Trim();
		bool blnIsEnabled = Request.GetFormValue("Editable:Category:IsEnabled").ToBoolean();
		bool blnIsParagraph = Request.GetFormValue("Editable:Category:IsParagraph").ToBoolean();
		bool blnProjectBreak = Request.GetFormValue("Editable:Category:ProjectBreak").ToBoolean();

		// The enabled flag travels as a sign: 1 when enabled, -1 when disabled. Only the
		// configuration branch sends it.
		int iMultiplier = blnIsEnabled ? 1 : -1;

		bool blnIsConfiguration = (iProjectId < 0);
		string sRequest = (blnIsConfiguration ? "configuration" : "properties");

		string sFailIntro = "An error occurred when attempting to save the category " + sRequest + ".\n\nThe error is as follows:\n\n";

		// A negative CategoryId is rejected only for project saves. For example, ProjectId 5 with
		// CategoryId -1 fails here, while ProjectId -1 with CategoryId -1 reaches set_category.
		if(iCategoryId < 0 && !blnIsConfiguration) { oOperator.SetErrorResponse(sFailIntro + "An improper request was detected."); return; }

		Dictionary<string, object> dictParams = new Dictionary<string, object>();
		string sProcedure;
		if(blnIsConfiguration)
		{
			sProcedure = "set_category";
			// A short text equal to the long one is blanked. For example, "Roof" and "Roof" send
			// "" as the short text. The comparison is case-sensitive and runs after trimming.
			sProjectShort = (sProjectShort.Equals(sProjectLong) ? "" : sProjectShort);

			dictParams.Add("@category_id"     , iCategoryId);
			dictParams.Add("@multiplier"      , iMultiplier);
			dictParams.Add("@is_paragraph"    , blnIsParagraph);
			dictParams.Add("@is_page_break"   , blnProjectBreak);
			dictParams.Add("@description_short", sProjectShort.ToDBNull());
			dictParams.Add("@description_long", sProjectLong.ToDBNull());
		}
		else
		{
			// IsEnabled and IsParagraph are read but not sent on this branch.
			sProcedure = "set_project_category";

			dictParams.Add("@project_id"      , iProjectId);
			dictParams.Add("@user_id"         , oOperator.UserId);
			dictParams.Add("@category_id"     , iCategoryId);
			dictParams.Add("@is_page_break"   , blnProjectBreak);
			dictParams.Add("@description_short", sProjectShort.ToDBNull());
			dictParams.Add("@description_long", sProjectLong.ToDBNull());
		}

		IO.SetDatabase(oOperator, sFailIntro, sProcedure, dictParams);
	}
}
