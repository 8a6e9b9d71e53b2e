/*
 * Toggles the "App:SettingsMode" session flag, clears Operator's publish-node states, and replies
 * "$".
 */
using System;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Actions_Set_Mode_Settings : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var sKey = "App:SettingsMode";
    // When the key is missing it reads as false, so the first request sets settings mode to true.
    var bValue = Session[sKey].AsBoolean(false);
    SessionHelper.SetObject(Session, sKey, !bValue);

    Operator.ClearPublishNodeStates(Page);

    Response.Write("$");
  }
}
