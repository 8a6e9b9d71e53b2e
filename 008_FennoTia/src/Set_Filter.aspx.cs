/*
 * Stores the posted filter id in the session as a Statuses value under "App:Filter" and replies
 * "$".
 */
using System;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Actions_Set_Filter : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    // The third argument, 5, is the value the filter uses when no Id is given.
    var iFilter = RequestHelper.GetFormInteger(Request, "Id", 5);
    // Enum.ToObject accepts any integer, so values that are not named Statuses members are stored
    // as they are.
    var oFilter = (Statuses)Enum.ToObject(typeof(Statuses), iFilter);

    SessionHelper.SetObject(Session, "App:Filter", oFilter);

    Response.Write("$");
  }
}
