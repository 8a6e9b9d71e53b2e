/*
 * Handles a form post that saves one tile's settings, either as shared configuration when the
 * posted project id is negative or as a per-project override otherwise. It loads the operator,
 * opens its connection and checks logon privilege before reading any form field. It then maps the
 * form values into named parameters for one stored procedure run inside a transaction. On success
 * it commits, reloads the operator's settings and writes "$" as the whole response; on failure it
 * sends the text through the operator's error response instead.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Tile_Save_Configuration : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var oOperator = FennoTia.WebApps.Operator.Load(Page);

    oOperator.OpenConnection();
    if (!oOperator.IsValidRequest(true, null, Privileges.Logon))
    {
      return;
    }

    var iProjectId = RequestHelper.GetFormInteger(Request, "Hidden:TileConfig:ProjectId");
    var iTileId = RequestHelper.GetFormInteger(Request, "Hidden:TileConfig:TileId");
    var iTypeId = RequestHelper.GetFormInteger(Request, "Hidden:TileConfig:TypeId");
    // Type 3 is a spacer and also counts as a dash type; spacers force applicable and single-line
    // to true whatever the posted checkboxes say.
    var bIsSpacer = iTypeId == 3;
    var bIsDash = iTypeId == 1 || bIsSpacer;

    var sProjectShort = RequestHelper.GetFormValue(Request, "Editable:TileConfig:ProjectShort").Trim();
    var sProjectLong = RequestHelper.GetFormValue(Request, "Editable:TileConfig:ProjectLong").Trim();
    var iCategoryId = RequestHelper.GetFormInteger(Request, "Editable:TileConfig:CategoryId");
    var bPageBreak = RequestHelper.GetFormValue(Request, "Editable:TileConfig:ProjectBreak").ToBoolean(false);
    var bIsEnabled = RequestHelper.GetFormValue(Request, "Editable:TileConfig:IsEnabled").ToBoolean(false);
    var bIsApplicable = bIsSpacer || RequestHelper.GetFormValue(Request, "Editable:TileConfig:IsApplicable").ToBoolean(false);
    var bIsSingleLine = bIsSpacer || RequestHelper.GetFormValue(Request, "Editable:TileConfig:IsSingleLine").ToBoolean(false);
    // The enabled checkbox is sent as a sign: enabled gives 1, disabled gives -1.
    var iMultiplier = bIsEnabled ? 1 : -1;

    var bIsConfiguration = iProjectId < 0;
    var sMode = bIsConfiguration ? "configuration" : "properties";
    var sError = "An error occurred when attempting to save the entry " + sMode + ".\n\nThe error is as follows:\n\n";

    // Rejects every type other than 1 or 3, and negative tile ids on the project path: project 5
    // with tile -1 fails, while project -1 with tile -1 passes.
    if ((iTileId < 0 && !bIsConfiguration) || !bIsDash)
    {
      oOperator.SetErrorResponse(sError + "An improper request was detected.");
      return;
    }

    var oDictionary = new Dictionary<string, object>();
    string sProcedure;
    if (bIsConfiguration)
    {
      sProcedure = "set_tile";
      // A short text equal to the long text is blanked, so "Alpha"/"Alpha" sends an empty short
      // description through ToDBNull.
      sProjectShort = sProjectShort.Equals(sProjectLong) ? "" : sProjectShort;
      oDictionary.Add("@tile_id", iTileId);
      oDictionary.Add("@category_id", iCategoryId);
      oDictionary.Add("@multiplier", iMultiplier);
      oDictionary.Add("@type_id", iTypeId);
      oDictionary.Add("@is_applicable", bIsApplicable);
      oDictionary.Add("@is_single_line", bIsSingleLine);
      oDictionary.Add("@is_page_break", bPageBreak);
      oDictionary.Add("@description_short", sProjectShort.ToDBNull());
      oDictionary.Add("@description_long", sProjectLong.ToDBNull());
    }
    else
    {
      // The override path sends only the page break and the descriptions with project and user;
      // category, multiplier, type and flags are not sent.
      sProcedure = "set_project_tile_override";
      oDictionary.Add("@project_id", iProjectId);
      oDictionary.Add("@user_id", oOperator.UserId);
      oDictionary.Add("@tile_id", iTileId);
      oDictionary.Add("@is_page_break", bPageBreak);
      oDictionary.Add("@description_short", sProjectShort.ToDBNull());
      oDictionary.Add("@description_long", sProjectLong.ToDBNull());
    }

    string sMessage = "";
    int iResult = -1;

    var oTransaction = oOperator.Connection.BeginTransaction();
    // The transaction is rolled back when a message comes back, so no partial save is kept.
    FennoTia.WebApps.IO.SetDatabase(oTransaction, sProcedure, oDictionary, ref sMessage, ref iResult);
    // Any non-empty message from the procedure ends the request before the commit.
    if (!sMessage.IsEmpty())
    {
      oOperator.SetErrorResponse(sError + sMessage);
      return;
    }

    oTransaction.Commit();
    // Settings are reloaded only after a successful commit.
    oOperator.ReloadSettings();

    Response.Write("$");
  }
}
