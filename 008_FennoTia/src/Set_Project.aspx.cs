/*
 * Stores the selected project id in the session, sets project mode from it, clears the
 * publish-node states, and replies "$".
 */
using System;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Actions_Set_Project : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var iProjectId = RequestHelper.GetFormInteger(Request, "Id");
    SessionHelper.SetObject(Session, "App:ProjectId", iProjectId);
    // Project mode follows the id's sign. A negative id such as -1 turns it on, while 0 or any
    // positive id turns it off.
    SessionHelper.SetObject(Session, "App:ProjectMode", iProjectId < 0);

    Operator.ClearPublishNodeStates(Page);

    Response.Write("$");
  }
}
