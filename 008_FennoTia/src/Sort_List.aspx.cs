/*
 * Reorders a list through the "set_list_sorted" procedure. The table, key column, direction,
 * optional filter and ordering all come from "Global:Sort:*" form fields. Any logged-on operator
 * may call it. IO.SetDatabase performs the call and writes either the result or the error
 * response.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Actions_Sort_List : System.Web.UI.Page
{
  protected void Page_Load(
    object oSender,
    EventArgs oArguments)
  {
    var oOperator = FennoTia.WebApps.Operator.Load(Page);

    oOperator.OpenConnection();
    if (!oOperator.IsValidRequest(true, null, Privileges.Logon))
    {
      return;
    }

    var sError = "An error occurred when attempting to sort the list.\n\nThe error is as follows:\n\n";

    // None of the fields is checked here. Empty table or key names are passed on and left for the
    // procedure to reject.
    var oDictionary = new Dictionary<string, object>();
    oDictionary.Add("@table_name", RequestHelper.GetFormValue(Request, "Global:Sort:Table").Trim());
    oDictionary.Add("@key_column", RequestHelper.GetFormValue(Request, "Global:Sort:KeyColumn").Trim());
    // The ascending flag defaults to false when it is missing or cannot be read as a boolean.
    oDictionary.Add("@ascending", RequestHelper.GetFormValue(Request, "Global:Sort:Ascending").ToBoolean(false));
    // The filter column and the ordering text go through ToDBNull after trimming. The filter value
    // is always sent as an integer, even when no filter column is given.
    oDictionary.Add("@filter_column", RequestHelper.GetFormValue(Request, "Global:Sort:FilterColumn").Trim().ToDBNull());
    oDictionary.Add("@filter_value", RequestHelper.GetFormInteger(Request, "Global:Sort:FilterValue"));
    oDictionary.Add("@order_by", RequestHelper.GetFormValue(Request, "Global:Sort:OrderBy").Trim().ToDBNull());

    FennoTia.WebApps.IO.SetDatabase(oOperator, sError, "set_list_sorted", oDictionary);
  }
}
