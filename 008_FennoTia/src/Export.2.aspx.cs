using System;
using System.Data;
using System.Data.Common;
using System.Web;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.IO;
using FennoTia.WebApps;

public partial class AJAX_Settings_Export : System.Web.UI.Page
{

	protected void Page_Load( object oSender, EventArgs oArguments )
	{
		Operator operatorData = Operator.Load( Page );
		string strErrorResponse = "CommonError";


		//Open the connection.

		operatorData.OpenConnection();


		//Check that the request is valid.

		if ( !operatorData.IsValidRequest( true, strErrorResponse ) )
			return;


		//Get the settings export data.

		string strError = "An error occurred when attempting to export the global settings.\n\nThe error is as follows:\n\n";
		string strProcedure = "get_settings_export";
		// The stored procedure's result tables are named in order: settings, then inspectors.
		string[] tables = IO.SettingsTables;

		DataSet exportSet = IO.ExportData( operatorData, strErrorResponse, strError, strProcedure, tables );


		//Export the settings data as an .iXset file.

		if ( !exportSet.IsNull() )
			IO.ExportFile(
				Page,
				exportSet,
				"FennoTia Settings",
				"iXset" );

	}
}
