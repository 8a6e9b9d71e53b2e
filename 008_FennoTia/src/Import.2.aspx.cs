using System;
using System.Data.Common;

using GALTAVO.Framework.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Settings_Import : System.Web.UI.Page
{

	protected void Page_Load( object oSender, EventArgs oArguments )
	{
		Operator operatorData = Operator.Load( Page );
		string strErrorResponse = "SettingsImportResponse";


		//Open the connection.

		operatorData.OpenConnection();


		//Check that the request is valid.

		if ( !operatorData.IsValidRequest( true, strErrorResponse ) )
			return;


		//Import the settings data from the file.

		string strError = "An error occurred when attempting to import the global settings.\n\nThe error is as follows:\n\n";
		System.Web.HttpPostedFile oUploadFile = Request.Files["Settings:Import:File"];

		// ImportData writes its own error response and returns false on failure, so the page stops
		// here with nothing more to write.
		if ( !IO.ImportData( operatorData, strErrorResponse, strError, oUploadFile, IO.SettingsTables ) )
			return;


		//Reload the application settings.

		operatorData.ReloadSettings();
		// The settings are reloaded before the connection is closed so the application sees the
		// imported values.
		operatorData.CloseConnection();

		// A null message clears the error response, which the page reads as success.
		operatorData.SetErrorResponse( null, strErrorResponse );
	}
}
