/*
 * Toggles the "App:PublishMode" session flag and replies "$".
 */
using System;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

public partial class AJAX_Actions_Set_Mode_Publish : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var sKey = "App:PublishMode";
    var bValue = Session[sKey].AsBoolean(false);
    SessionHelper.SetObject(Session, sKey, !bValue);
    // The focus node is dropped on every toggle, so publish mode starts without a focus each time
    // it is switched on.
    Session.Remove("App:PublishFocusNode");

    Response.Write("$");
  }
}
