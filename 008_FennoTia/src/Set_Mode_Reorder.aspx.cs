/*
 * Toggles the "App:ReorderMode" session flag and replies "$". An absent value reads as false, so
 * the first call turns the mode on.
 */
using System;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

public partial class AJAX_Actions_Set_Mode_Reorder : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var sKey = "App:ReorderMode";
    var bValue = Session[sKey].AsBoolean(false);
    SessionHelper.SetObject(Session, sKey, !bValue);

    Response.Write("$");
  }
}
