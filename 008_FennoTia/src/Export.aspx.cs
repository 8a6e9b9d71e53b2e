/*
 * Serves a download of the global configuration. Page_Load loads the operator, opens its
 * connection and checks for the Configure privilege. It then fetches the configuration tables
 * through the get_configuration_export procedure and hands the resulting dataset to IO.ExportFile.
 */
using System;
using System.Web.UI;
using System.Web.SessionState;

using GALTAVO.Framework.Extensions;

using FennoTia.WebApps;

public class AJAX_Configuration_Export : Page, IRequiresSessionState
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
		// <summary>Exports global configuration.</summary>

		Operator oOperator = FennoTia.WebApps.Operator.Load(this.Page);

		// set page privileges to Configure

		string sErrorHandler = "CommonError";

		oOperator.OpenConnection();
		// A false result from the privilege check ends the page with no export; failures are
		// routed to the CommonError handler.
		if (oOperator.IsValidRequest(true, sErrorHandler, FennoTia.WebApps.Privileges.Configure) == false)
		{
			return;
		}

		string sExportError = "An error occurred when attempting to export the configuration.\n\nThe error is as follows:\n\n";
		string sProcedure = "get_configuration_export";
		string[] aTableNames = FennoTia.WebApps.IO.ConfigurationTables;

		// The same handler name and message prefix go to ExportData, so any export failure is
		// reported the same way.
		System.Data.DataSet oDataset = FennoTia.WebApps.IO.ExportData(oOperator, sErrorHandler, sExportError, sProcedure, aTableNames);

		// Only a non-null dataset reaches ExportFile; on null the page ends without writing a
		// file.
		if (ObjectHelper.IsNull(oDataset) == false)
		{
			FennoTia.WebApps.IO.ExportFile(this.Page, oDataset, "FennoTia Configuration", "iXconf");
		}		
	}
}
