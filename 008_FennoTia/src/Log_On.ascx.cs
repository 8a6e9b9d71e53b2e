using System;
using System.Web.UI;
using GALTAVO.Framework.IO;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.Utilities;
using FennoTia.WebApps;

/// <summary>
/// The log-on form Main shows a signed-out session (Controls/Anonymous/Content/Log_On.ascx). It posts
/// back to Main: once signed in the session goes on to the application, a refusal is told below the form.
/// </summary>
public class Controls_Log_On : UserControl
{
	protected System.Web.UI.WebControls.Label LogOnMessage;

	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		if (!Request.IsPost())
			return;

		// The password travels as its MD5 hash, the form users.password keeps (database/functions/users.sql).
		AuthenticationResults oResult = Operator.Load(this.Page).AuthenticateUser(Request.GetFormValue("LogOn:Username").Trim(), Cryptography.MD5Hash(Request.GetFormValue("LogOn:Password")));

		switch (oResult)
		{
			case AuthenticationResults.Success: Response.Redirect(Request.GetAppFolderUrl()); break;
			case AuthenticationResults.InvalidCredentials: LogOnMessage.Text = "The user name or password is not correct."; break;
			case AuthenticationResults.InactiveUserAccount: LogOnMessage.Text = "This user account is not active."; break;
			default: LogOnMessage.Text = RedirectMessages.ConnectionFailed; break;
		}
	}
}
