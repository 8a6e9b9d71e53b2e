/*
 * Saves a new order for the findings of one project from a posted ProjectId and a pipe-separated
 * Order list of finding ids. Each finding gets an order id through set_project_finding_order. All
 * updates run in one transaction that is rolled back on the first failure, and success is answered
 * with "$". The procedure name is fixed, so no suffix is read or checked.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Web.UI;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;



public partial class AJAX_Finding_Set_Order : System.Web.UI.Page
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
    
    int iProjectId = RequestHelper.GetFormInteger(Request, "ProjectId", -1);
    string sOrderString = RequestHelper.GetFormValue(Request, "Order");
    // Example: an Order of 12|5 gives finding 12 order id 10 and finding 5 order id 20.
    string[] sOrderIds = sOrderString.Split('|');
    string sMessage = "An error occurred when attempting to save the finding order.\n\nThe error is as follows:\n\n";

    // A ProjectId missing or below zero is refused before the transaction is opened.
    if ((iProjectId < 0) || (sOrderIds.Length < 1))
    {
      oOperator.SetErrorResponse(sMessage + "An improper request was detected.");
      return;
    }

    string sErrorMessage = null;
    int iOrderId = 10;
    
    DbTransaction oTransaction = oOperator.Connection.BeginTransaction();

    foreach (string sOrderId in sOrderIds)
    { 
      // A non-numeric entry becomes -1 and is skipped by the helper while still taking its order
      // id, leaving a gap of 20 in the sequence.
      int iFindingId = StringHelper.ToInteger(sOrderId, -1);

      sErrorMessage = _SetOrderHelper(oTransaction, iProjectId, iFindingId, iOrderId);

      if (! sErrorMessage.IsNull())
        break;

      iOrderId += 10;
    }

    if (! sErrorMessage.IsNull())
    { 
      // Rolling back discards the orders already set in this request, so a partial reordering is
      // not kept.
      oTransaction.Rollback();
      
      oOperator.SetErrorResponse(sMessage + sErrorMessage);
      return;
    }

    oTransaction.Commit();

    oOperator.CloseConnection();
    // The "$" reply tells the caller the order was saved.
    oOperator.Page.Response.Write("$");
  }


  // ***************************************************************************

  private string _SetOrderHelper(DbTransaction oTransaction, int iProjectId, int iFindingId, int iOrderId)
  {
    // Check the request
    if (iFindingId < 0)
      return null;

    // Set up the query
    Dictionary<string, Object> oParameters = new Dictionary<string, Object>();
 
    // Returns null for a skipped id or a successful update. Otherwise it returns the message from
    // Operator.GetErrorMessage, which ends the caller's loop.
    oParameters.Add("@project_id", iProjectId);
    oParameters.Add("@finding_id", iFindingId);
    oParameters.Add("@order_id", iOrderId);
    
    string sProcedure = "set_project_finding_order";
    string sQuery = DataBase.GetQuery(sProcedure, oParameters);

    // Execute the query
    try
    {             
      // Exceptions are caught and returned as text so the caller can roll back before replying.
      DataBase.Execute(oTransaction, sQuery, oParameters);    
    }
    catch (Exception oException)
    {
      return Operator.GetErrorMessage(oException);
    }
    
    return null;      
  }  
}
