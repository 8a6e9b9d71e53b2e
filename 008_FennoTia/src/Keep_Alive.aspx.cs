/*
 * Answers an AJAX ping with 1 when the request check passes, without opening a database
 * connection.
 */
using System;

using FennoTia.WebApps;

public partial class AJAX_Framework_Keep_Alive : System.Web.UI.Page
{
	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		Operator o = FennoTia.WebApps.Operator.Load(this.Page);

		if (!o.IsValidRequest(false, null, Privileges.SkipValidation))
			return;
		Response.Write("1");
	}
}
