/*
 * Resets the publish tree's per-node states in session. If State is true, every node id from 0
 * through LastNodeId is marked true; otherwise the stored map is left empty. The stored focus node
 * is always cleared, and "$" is written back.
 */
using System;
using System.Web.Profile;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Publish_Set_Tree_State : System.Web.UI.Page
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
        // Far beyond any report's tree; a larger id reads as none, as the loop below fills one state per id.
        const Int32  MAX_NODE_ID  = 100000;

        Boolean boState   = Request.GetFormValue("State").ToBoolean(false);
        Int32   iLastId   = Request.GetFormInteger("LastNodeId", -1, Int32.MinValue, MAX_NODE_ID);
        // A missing or negative LastNodeId leaves the session unchanged and writes nothing.
        if(iLastId < 0)
        {
            return;
        }

        Dictionary<Int32, Boolean> lStates = new Dictionary<Int32, Boolean>();
        if(boState == true)
        {
            // With LastNodeId 3, ids 0, 1, 2 and 3 get four true entries.
            for(Int32 i = 0; i <= iLastId; i++)
            {
                lStates[i] = true;
            }
        }
        // The whole map is replaced, so earlier per-node states are lost even when State is false.
        Session.SetObject(NODE_STATES, lStates);
        Session.Remove(NODE_FOCUS);

        Response.Write("$");
	}
	#endregion
	

}
