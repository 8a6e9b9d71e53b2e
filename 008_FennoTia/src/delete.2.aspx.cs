/*
 * Deletes one project attachment for the logged-on user. After the logon check, it reads the
 * project and attachment ids from the form and rejects either one if it is below zero. It then
 * passes both ids and the user id to IO.SetDatabase, which runs the delete query and reports any
 * error with the prefix built here.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;


public partial class AJAX_Attachment_Delete: System.Web.UI.Page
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
		Operator                                    oOperator       = Operator.Load(this.Page);
		// Every error reply from this page starts with this prefix, and the specific reason is
		// appended after it.
		String                                      sMessage        = "An error occurred when attempting to delete the attachment.\n\nThe error is as follows:\n\n";

		oOperator.OpenConnection();

		if (!oOperator.IsValidRequest(true, null, Privileges.Logon))
		{
			return;
		}

		// A value that is not posted takes the default of -1, so the range check below rejects it.
		int                                         iProjectId      = Request.GetFormInteger("ProjectId", -1);
		int                                         iAttachmentId   = Request.GetFormInteger("AttachmentId", -1);

		// Validate.
		if (iProjectId < 0 || iAttachmentId < 0)
		{
			oOperator.SetErrorResponse(sMessage + "An improper request was detected.");
			return;
		}

		Dictionary<String, Object>                  oProps          = new Dictionary<String, Object>();

		oProps.Add("@project_id",    iProjectId);
		oProps.Add("@user_id",       oOperator.UserId);
		oProps.Add("@attachment_id", iAttachmentId);

		// Query the database to perform the delete.
		IO.SetDatabase(oOperator, sMessage, "set_project_attachment_delete", oProps);
	} // Page_Load

	#endregion
}
