/*
 * Restores configuration from an uploaded backup. After the Configure privilege check, the posted
 * file and the configuration table list go to IO.ImportData. On success the operator's settings
 * are reloaded, the connection is closed and a null message is sent back through the
 * ConfigImportResponse handler.
 */
using System;
using System.Web.UI;
using System.Web.SessionState;

using FennoTia.WebApps;

/// <response>$</response>
public class AJAX_Configuration_Import : Page, IRequiresSessionState
{
	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return ((System.Web.Profile.DefaultProfile) (this.Context.Profile));
		}
	}

	protected ASP.global_asax ApplicationInstance
	{
		get
		{
			return ((ASP.global_asax) (this.Context.ApplicationInstance));
		}
	}

	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		// <summary>Imports a configuration backup.</summary>

		Operator oOperator = FennoTia.WebApps.Operator.Load(this.Page);

		// set page privileges to Configure

		string sErrorHandler = "ConfigImportResponse";

		oOperator.OpenConnection();
		if (oOperator.IsValidRequest(true, sErrorHandler, FennoTia.WebApps.Privileges.Configure) == false)
		{
			return;
		}

		string sImportError = "An error occurred when attempting to import the configuration.\n\nThe error is as follows:\n\n";
		// The upload is looked up by its form field name; if no such field was posted, the indexer
		// yields null and that null is passed to ImportData.
		System.Web.HttpPostedFile oFile = Request.Files["Configuration:Import:File"];

		if (FennoTia.WebApps.IO.ImportData(oOperator, sErrorHandler, sImportError, oFile, FennoTia.WebApps.IO.ConfigurationTables) == false)
		{
			return;
		}

		// Reached only after a successful import, so settings are reloaded from the newly imported
		// data before the connection closes.
		oOperator.ReloadSettings();
		oOperator.CloseConnection();

		// A null message with the '$' marker is the success reply to ConfigImportResponse.
		oOperator.SetErrorResponse(null, sErrorHandler, '$', false);
	}
}
