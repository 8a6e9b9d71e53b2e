/*
 * Returns finding counts for one tile as a data table. Any logged-on operator may call it, and the
 * "get_project_tile_finding_counts" procedure produces the rows.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Tile_Load_Finding_Counts : System.Web.UI.Page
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

    var iProjectId = RequestHelper.GetFormInteger(Request, "ProjectId");
    var iTileId = RequestHelper.GetFormInteger(Request, "TileId");

    var sError = "An error occurred when attempting to reload the entry finding counts.\n\nThe error is as follows:\n\n";
    // Only the tile id is checked, so a negative ProjectId is still passed on to the procedure
    // unchanged.
    if (iTileId < 0)
    {
      oOperator.SetErrorResponse(sError + "An improper request was detected.");
      return;
    }

    var oDictionary = new Dictionary<string, object>();
    oDictionary.Add("@project_id", iProjectId);
    oDictionary.Add("@tile_id", iTileId);
    // WriteDataTable gets the error prefix, so a database failure reaches the client under the
    // reload message.
    FennoTia.WebApps.IO.WriteDataTable(oOperator, sError, "get_project_tile_finding_counts", oDictionary);
  }
}
