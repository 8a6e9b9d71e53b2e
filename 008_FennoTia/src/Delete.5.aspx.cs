/*
 * Deletes one stored property through the "delete_property" procedure on behalf of an AJAX call.
 * The operator is loaded, its connection opened and the request validated before any form field is
 * read. The request then has to pass an access-level check and a parameter check. Only after both
 * does it reach the database, and IO.SetDatabase handles the call together with its response.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Tile_Delete : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var oOperator = FennoTia.WebApps.Operator.Load(Page);

    oOperator.OpenConnection();
    // Returning here without writing anything relies on IsValidRequest having set its own
    // response.
    if (!oOperator.IsValidRequest(true, null, Privileges.All))
    {
      return;
    }
    // Passing the general privilege check is not enough: AccessLevel must also reach at least
    // AccessLevels.File.
    if (oOperator.AccessLevel < AccessLevels.File)
    {
      oOperator.SetErrorResponse("An improper request was detected.");
      return;
    }

    var iTableId = RequestHelper.GetFormInteger(Request, "TableId");
    var sTableName = RequestHelper.GetFormValue(Request, "TableName").Trim();
    var sColumnName = RequestHelper.GetFormValue(Request, "ColumnName").Trim();
    var iTargetId = RequestHelper.GetFormInteger(Request, "TargetId");
    var iContentId = RequestHelper.GetFormInteger(Request, "ContentId");

    var sError = "An error occurred when attempting to delete the item.\n\nThe error is as follows:\n\n";
    // TableName is the only field not checked, so an empty table name still reaches the procedure.
    if (iTableId < 0 || sColumnName.IsEmpty() || iTargetId < 0 || iContentId < 0)
    {
      oOperator.SetErrorResponse(sError + "An expected parameter was not received.");
      return;
    }

    var oDictionary = new Dictionary<string, object>();
    oDictionary.Add("@table_id", iTableId);
    oDictionary.Add("@table_name", sTableName);
    oDictionary.Add("@column_name", sColumnName);
    oDictionary.Add("@target_id", iTargetId);
    oDictionary.Add("@content_id", iContentId);

    FennoTia.WebApps.IO.SetDatabase(oOperator, sError, "delete_property", oDictionary);
  }
}
