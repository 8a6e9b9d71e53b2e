/*
 * Saves one property through the "set_property" procedure and echoes the stored row back to the
 * caller. The request first passes the privilege check and the File access-level check, then the
 * parameter check. The first row the reader returns is written to the response as six fields
 * joined by a delimiter, so the client can split them apart. If there is no row, or any of the six
 * columns is absent, the response body stays empty.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Tile_Save : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var oOperator = FennoTia.WebApps.Operator.Load(Page);

    oOperator.OpenConnection();
    if (!oOperator.IsValidRequest(true, null, Privileges.All))
    {
      return;
    }
    if (oOperator.AccessLevel < AccessLevels.File)
    {
      oOperator.SetErrorResponse("An improper request was detected.");
      return;
    }

    var sObjectPrefix = RequestHelper.GetFormValue(Request, "ObjectPrefix").Trim();
    var iTableId = RequestHelper.GetFormInteger(Request, "TableId");
    var sTableName = RequestHelper.GetFormValue(Request, "TableName").Trim();
    var sColumnName = RequestHelper.GetFormValue(Request, "ColumnName").Trim();
    var iTargetId = RequestHelper.GetFormInteger(Request, "TargetId");
    // SiblingId, ModeValue, Contents and ObjectPrefix are not checked. ObjectPrefix is read but
    // never sent to the procedure.
    var iSiblingId = RequestHelper.GetFormInteger(Request, "SiblingId");
    var iModeId = RequestHelper.GetFormInteger(Request, "ModeId");
    var iModeValue = RequestHelper.GetFormInteger(Request, "ModeValue");
    var sContents = RequestHelper.GetFormValue(Request, "Contents").Trim();

    var sError = "An error occurred when attempting to save the property.\n\nThe error is as follows:\n\n";
    // ModeId is required here in place of the ContentId that the delete page requires.
    if (iTableId < 0 || sColumnName.IsEmpty() || iTargetId < 0 || iModeId < 0)
    {
      oOperator.SetErrorResponse(sError + "An expected parameter was not received.");
      return;
    }

    var oDictionary = new Dictionary<string, object>();
    oDictionary.Add("@table_id", iTableId);
    oDictionary.Add("@table_name", sTableName);
    oDictionary.Add("@column_name", sColumnName);
    oDictionary.Add("@target_id", iTargetId);
    oDictionary.Add("@sibling_id", iSiblingId);
    oDictionary.Add("@mode_id", iModeId);
    oDictionary.Add("@mode_value", iModeValue);
    oDictionary.Add("@contents", sContents);

    var oReader = FennoTia.WebApps.IO.GetDataReader(oOperator, sError, "set_property", oDictionary);
    // GetDataReader has already written the error response when this flag is set.
    if (oReader.HasErrorResponse)
    {
      return;
    }

    // Only the first row is read. Any further rows from the procedure are left unread when the
    // reader closes.
    if (oReader.Read() && oReader.HasProperties)
    {
      var iContentsIndex = oReader.FindProperty("contents");
      var iContentIdIndex = oReader.FindProperty("content_id");
      var iCreatedByIndex = oReader.FindProperty("created_by");
      var iCreatedOnIndex = oReader.FindProperty("created_on");
      var iModifiedByIndex = oReader.FindProperty("modified_by");
      var iModifiedOnIndex = oReader.FindProperty("modified_on");
      // FindProperty returns a negative index for a missing column. All six must be present, or
      // nothing is written at all.
      if (iContentsIndex >= 0 && iContentIdIndex >= 0 && iCreatedByIndex >= 0 && iCreatedOnIndex >= 0 && iModifiedByIndex >= 0 && iModifiedOnIndex >= 0)
      {
        // The delimiter is a newline, two pipes and a newline. Contents "abc", id 7, then the four
        // audit values give
        // "abc\n||\n7\n||\n<created_by>\n||\n<created_on>\n||\n<modified_by>\n||\n<modified_on>".
        // The client splits on this, so the field order must stay fixed.
        var oSpacer = "\n||\n";
        Response.Write(oReader[iContentsIndex].ToString());
        Response.Write(oSpacer);
        Response.Write(oReader[iContentIdIndex].ToString());
        Response.Write(oSpacer);
        Response.Write(oReader[iCreatedByIndex].ToString());
        Response.Write(oSpacer);
        Response.Write(oReader[iCreatedOnIndex].ToString());
        Response.Write(oSpacer);
        Response.Write(oReader[iModifiedByIndex].ToString());
        Response.Write(oSpacer);
        Response.Write(oReader[iModifiedOnIndex].ToString());
      }
    }

    oReader.Close();
  }
}
