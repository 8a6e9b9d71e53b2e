/*
 * Saves a new order for a project's checklist items from a posted, '|'-separated list of item ids,
 * then writes "$" when the save succeeds. After a logon check, each id is passed to a helper that
 * runs a stored procedure. All calls share one database transaction, and the first failure rolls
 * back every earlier call in it.
 */
using System;
using System.Data.Common;
using System.Web.Profile;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Checklist_Set_Order_Items : System.Web.UI.Page
{
	#region protected DefaultProfile Profile
	protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
	#endregion
	#region protected ASP.global_asax ApplicationInstance
	protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
	#endregion

	#region protected void Page_Load(Object oSender, EventArgs oArguments)
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
        // The operator built from this page carries the connection and the current user id, and
        // the connection is opened before the request is checked.
        Operator OPV_O = Operator.Load(this.Page);
        OPV_O.OpenConnection();

        //## ------------------------------
        //## ANALYZE REQUEST
        //## ------------------------------
        Boolean boValidate = OPV_O.IsValidRequest(true, null, Privileges.Logon);
        // When the request fails the logon check, the page returns without writing the "$" success
        // marker.
        if(boValidate == false)
        {
            return;
        }
        //## ------------------------------


        Int32    iProjectId        = Request.GetFormInteger("ProjectId",-1,Int32.MinValue,Int32.MaxValue);
        String   stOrder           = Request.GetFormValue("Order");
        String[] lOrder            = stOrder.Split('|');
        String   stMessage         = "An error occurred when attempting to save the checklist item order.\n\nThe error is as follows:\n\n";


        if(iProjectId < 0 || lOrder.Length < 1)
        {
            //## ------------------
            //## RESPONSE
            //## ------------------
            OPV_O.SetErrorResponse(stMessage + "An improper request was detected.", null, '!', false);
            return;
            //## ------------------
        }

        String    stError      = null;
        // Positions start at 10 and step by 10, so Order "7|3|9" gives item 7 position 10, item 3
        // position 20 and item 9 position 30.
        Int32     iOrderId     = 10;
        //## ------------------
        //## UPDATE
        //## -----------------
        DbTransaction oTransaction = OPV_O.Connection.BeginTransaction();
        // Every item is written through the same transaction, so either all of the new positions
        // are committed or none are.
        foreach(String stOrder_Item in lOrder)
        {
            // An entry that is not a number becomes -1, which the helper skips as a success, yet
            // iOrderId still advances, so "7|x|9" stores 7 at 10 and 9 at 30.
            Int32  iOrder_Item = stOrder_Item.ToInteger(-1);
            stError = _SetOrderHelper(oTransaction, iProjectId, OPV_O.UserId, iOrder_Item, iOrderId);
            if(stError != null)
            {
                break;
            }
            iOrderId += 10;
        }
        // The loop stops at the first error, and the rollback undoes the items already written
        // before the error message is returned.
        if(stError != null)
        {
            oTransaction.Rollback();
            OPV_O.SetErrorResponse(stMessage + stError, null, '!', false);
            return;
        }
        oTransaction.Commit();
        //## ------------------

        //## ------------------
        //## SUCCESS
        //## ------------------
        OPV_O.CloseConnection();
        // The caller treats this single "$" as the sign that the save succeeded.
        OPV_O.Page.Response.Write("$");
        //## ------------------
        //## ------------------
	}
	#endregion
	#region private String _SetOrderHelper(DbTransaction oTransaction, Int32 iProjectId, Int32 iUserId, Int32 iItemId, Int32 iOrderId)
	/// <returns>NULL = SUCCESS, OTHERWISE ERROR MESSAGE OR INFORMATIONAL MESSAGE</returns>
	private String _SetOrderHelper(DbTransaction oTransaction, Int32 iProjectId, Int32 iUserId, Int32 iItemId, Int32 iOrderId)
	{
        //## ----------------------------------------------
        //## STORED PROCEDURE
        //## ----------------------------------------------
        const String PROCEDURE_SET = "set_project_checklist_items_order";
        //## ----------------------------------------------

        //## ----------------------------------------------
        //## INSERT
        //## ----------------------------------------------
        if(iItemId < 0)
        {
            // A negative id is skipped and counts as success, so no procedure call is made for it.
            return null;
        }
        Dictionary<String,Object> lParameters = new Dictionary<String,Object>();
        lParameters.Add("@project_id"           , iProjectId);
        lParameters.Add("@user_id"              , iUserId);
        lParameters.Add("@item_id"              , iItemId);
        lParameters.Add("@order_id"             , iOrderId);
        // The query text is built from the procedure name and the parameter set, and the same
        // parameters are then bound when it runs.
        String stQuery = DataBase.GetQuery(PROCEDURE_SET, lParameters);
        try
        {
            DataBase.Execute(oTransaction, stQuery, lParameters);
        }
        catch(Exception oException)
        {
            // Any exception becomes a message, which the caller takes as a failure that stops the
            // loop and rolls back.
            return Operator.GetErrorMessage(oException);
        }
        //## ----------------------------------------------
        
        return null;
	}
	#endregion
	
}
