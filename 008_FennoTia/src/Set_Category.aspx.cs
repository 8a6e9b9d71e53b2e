/*
 * Stores the posted category id in the session as "App:CategoryId", exactly as received, and
 * replies "$".
 */
using System;
using GALTAVO.Framework.WebApps.Extensions;

public partial class AJAX_Actions_Set_Category : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var iCategoryId = RequestHelper.GetFormInteger(Request, "Id");
    SessionHelper.SetObject(Session, "App:CategoryId", iCategoryId);

    Response.Write("$");
  }
}
