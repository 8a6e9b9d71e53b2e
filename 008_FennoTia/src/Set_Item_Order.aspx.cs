/*
 * Saves a new display order for the items of one tile. The form gives a tile id, a suffix naming
 * the item type, and a pipe-separated list of item ids in their new order. Each id is written by a
 * stored procedure whose name is built from the suffix, all inside one transaction that is rolled
 * back on the first failure. A reply of "$" marks success; failures are reported through
 * SetErrorResponse.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Web.UI;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;



public partial class AJAX_Finding_Set_Item_Order : System.Web.UI.Page
{ 
  protected void Page_Load(Object oSender, EventArgs oArguments)
  {
    Operator oOperator = Operator.Load(this.Page);     

    // Check the request
    oOperator.OpenConnection();
    
    if (!oOperator.IsValidRequest(true))
      return;
      
    int iTileId = RequestHelper.GetFormInteger(Request, "TileId", -1);
    string sOrderString = RequestHelper.GetFormValue(Request, "Order");
    // Example: an Order of 7|3|9 gives items 7, 3 and 9 the order ids 10, 20 and 30.
    string[] sOrderIds = sOrderString.Split('|');
    
    string sSuffix = RequestHelper.GetFormValue(Request, "Suffix");
    string sType = sSuffix.ToLower();
    
    string sMessage = "An error occurred when attempting to save the options list order.\n\nThe error is as follows:\n\n";

    // The suffix becomes part of the procedure name, so after lower-casing it may hold only a-z,
    // digits and underscores.
    if ((iTileId < 0) || (sOrderIds.Length < 1) || (! System.Text.RegularExpressions.Regex.IsMatch(sType, "^[a-z0-9_]+$")))
    {
      oOperator.SetErrorResponse(sMessage + "An improper request was detected.");
      return;
    }

    string sErrorMessage = null;
    int iOrderId = 10;
    
    DbTransaction oTransaction = oOperator.Connection.BeginTransaction();

    foreach (string sOrderId in sOrderIds)
    { 
      // An entry that does not read as an integer becomes -1. The helper skips it, but its order
      // id is still used up, so 7|x|9 gives item 9 the value 30.
      int iItemId = StringHelper.ToInteger(sOrderId, -1);

      sErrorMessage = _SetOrderHelper(oTransaction, sType, iTileId, iItemId, iOrderId);

      if (! sErrorMessage.IsNull())
        break;

      iOrderId += 10;
    }

    if (! sErrorMessage.IsNull())
    { 
      // Rollback undoes every order already written in this request, so the list is saved whole or
      // not at all.
      oTransaction.Rollback();
      
      oOperator.SetErrorResponse(sMessage + sErrorMessage);
      return;
    }

    oTransaction.Commit();

    oOperator.CloseConnection();
    // The single "$" is the success reply; nothing else is written on this path.
    oOperator.Page.Response.Write("$");
  }
  
  
  // ***************************************************************************

  private string _SetOrderHelper(DbTransaction oTransaction, string sType, int iTileId, int iItemId, int iOrderId)
  {
    // Check the request
    if (iItemId < 0)
      return null;

    // Set up the query
    Dictionary<string, Object> oParameters = new Dictionary<string, Object>();
 
    // Returns null when the item is skipped or the update succeeds. Otherwise it returns the text
    // from Operator.GetErrorMessage, which stops the caller's loop.
    oParameters.Add("@tile_id", iTileId);
    oParameters.Add("@item_id", iItemId);
    oParameters.Add("@order_id", iOrderId);
    
    string sProcedure = ("set_tile_option_" + sType + "_order");
    // GetQuery builds the command from the procedure name and parameters, and Execute runs it on
    // the caller's transaction.
    string sQuery = DataBase.GetQuery(sProcedure, oParameters);

    // Execute the query
    try
    {             
      DataBase.Execute(oTransaction, sQuery, oParameters);    
    }
    catch (Exception oException)
    {
      return Operator.GetErrorMessage(oException);
    }
    
    return null;      
  }  


  // ***************************************************************************
  // Web Properties
  // ***************************************************************************

  protected new System.Web.Profile.DefaultProfile Profile
  { get { return (this.Context.Profile as System.Web.Profile.DefaultProfile); } }

  protected new ASP.global_asax ApplicationInstance
  { get { return ((this.Context.ApplicationInstance) as ASP.global_asax); } }
}
