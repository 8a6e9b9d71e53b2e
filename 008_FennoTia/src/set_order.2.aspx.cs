/*
 * Opens the connection and checks the logon, then passes the operator and the name "Attachment" to
 * Button.SetOrderBase. This page itself reads no form field and writes no reply of its own.
 */
using System;
using System.Data.Common;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using FennoTia.WebApps;


public partial class AJAX_Attachment_Set_Order : System.Web.UI.Page
{
	//***************************************************************************
	// Protected methods
	//***************************************************************************
	#region Protected methods

	/// <summary>
	///   Page load event.
	/// </summary>
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
		Operator oOperator = Operator.Load(this.Page);

		oOperator.OpenConnection();

		if (!oOperator.IsValidRequest(true, null, Privileges.Logon))
		{
			return;
		}

		Button.SetOrderBase(oOperator, "Attachment");
	} // Page_Load

	#endregion
}
