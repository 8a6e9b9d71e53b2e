/*
 * Handles a posted request to delete one item from a tile. It reads TileId, ItemId and Suffix from
 * the form and builds a stored procedure name from the suffix. It then passes both ids to
 * FennoTia.WebApps.IO.SetDatabase along with an error message prefix. The request check runs after
 * the connection is opened and before any form value is read.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Web.UI;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;



public partial class AJAX_Finding_Delete_Item : System.Web.UI.Page
{
  // ***************************************************************************
  // Web Properties
  // ***************************************************************************

  protected new System.Web.Profile.DefaultProfile Profile
  { get { return (this.Context.Profile as System.Web.Profile.DefaultProfile); } }

  protected new ASP.global_asax ApplicationInstance
  { get { return ((this.Context.ApplicationInstance) as ASP.global_asax); } }



  // ***************************************************************************

  protected void Page_Load(Object oSender, EventArgs oArguments)
  {
    Operator oOperator = Operator.Load(this.Page);     

    // Check the request
    oOperator.OpenConnection();
    
    if (!oOperator.IsValidRequest(true))
      return;
    
    int iTileId = RequestHelper.GetFormInteger(Request, "TileId", -1);
    int iItemId = RequestHelper.GetFormInteger(Request, "ItemId", -1);
    string sSuffix = RequestHelper.GetFormValue(Request, "Suffix");
    // Lower-casing comes before the pattern check below, so a suffix such as "Risk" passes and
    // yields set_tile_option_risk_delete.
    string sType = sSuffix.ToLower();
    
    string sProcedure = ("set_tile_option_" + sType + "_delete");      
    string sMessage = "An error occurred when attempting to delete the option.\n\nThe error is as follows:\n\n";

    // A TileId or ItemId left at its -1 default is refused here. The pattern keeps the procedure
    // name built above to lowercase letters, digits and underscores.
    if ((iTileId < 0) || (iItemId < 0) || (! System.Text.RegularExpressions.Regex.IsMatch(sType, "^[a-z0-9_]+$")))
    {
      oOperator.SetErrorResponse(sMessage + "An improper request was detected.");
      return;
    }
    
    // Set up the query
    Dictionary<string, Object> oParameters = new Dictionary<string, Object>();
 
    oParameters.Add("@tile_id", iTileId);
    oParameters.Add("@item_id", iItemId);
    
    // The prefix in sMessage goes along with the procedure name and both ids.
    FennoTia.WebApps.IO.SetDatabase(oOperator, sMessage, sProcedure, oParameters);    
  }
}
