/*
 * Toggles the "App:ProjectMode" session flag and always switches publish mode off, whichever way
 * the toggle went.
 */
using System;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

public partial class AJAX_Actions_Set_Mode_Project : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var sKey = "App:ProjectMode";
    // A missing value counts as false, so the first call turns project mode on.
    var bValue = Session[sKey].AsBoolean(false);
    SessionHelper.SetObject(Session, sKey, !bValue);

    SessionHelper.SetObject(Session, "App:PublishMode", false);

    Response.Write("$");
  }
}
