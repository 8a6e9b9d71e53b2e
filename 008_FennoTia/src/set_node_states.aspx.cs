/*
 * Updates per-node boolean states for the publish tree kept in session. The posted List is a
 * pipe-separated set of node ids. Each id that parses to a non-negative integer is set to the
 * posted State in the dictionary from Operator.GetPublishNodeStates. The dictionary is then stored
 * back under App:PublishNodeStates, together with the posted focus node.
 */
using System;
using System.Web.Profile;
using System.Collections.Generic;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Publish_Set_Node_States : System.Web.UI.Page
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
        const String NODE_STATES  = "App:PublishNodeStates";
        const String NODE_FOCUS   = "App:PublishFocusNode";

        Boolean boState   = Request.GetFormValue("State").ToBoolean(false);
        String  stFocus   = Request.GetFormValue("Node");
        String  stList    = Request.GetFormValue("List");
        String[] lList    = stList.Split('|');

        Dictionary<Int32, Boolean> lStates = Operator.GetPublishNodeStates(this.Page);
        foreach(String stList_Item in lList)
        {
            // Entries that do not parse become -1 and are skipped; with List "4|x|9" and State
            // true, only nodes 4 and 9 are set.
            Int32 iList_Item = stList_Item.ToInteger(-1);
            if(iList_Item >= 0)
            {
                lStates[iList_Item] = boState;
            }
        }
        Session.SetObject(NODE_STATES, lStates);
        Session.SetObject(NODE_FOCUS, stFocus);

        Response.Write("$");
	}
	#endregion
	

}
