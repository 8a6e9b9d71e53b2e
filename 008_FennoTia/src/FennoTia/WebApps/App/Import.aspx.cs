/*
 * Handles a posted project import request. It checks the operator's session, looks up the named
 * import provider and builds a file upload limited to that provider's extensions. When Mode is
 * "Save", it uploads the file, creates the provider's importer type by reflection and runs the
 * import. One shared parameter dictionary carries form values and results to the importer and then
 * to the importer UI, which writes the response. An unknown provider or a failed upload instead
 * writes a "0|" popup message, closes the connection and ends the response before any UI is built.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;

using GALTAVO.Framework.Utilities;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;

namespace FennoTia.WebApps.App
{
public partial class AJAX_Project_Import : System.Web.UI.Page
{

//
// EVENTS ......................................................................
//

protected void Page_Load(
		object oSender,
		EventArgs oArguments
		)
	{
	// Initialize operator object
	Operator oOperator = Operator.Load( Page );
	oOperator.OpenConnection();

	// Confirm valid session
	if ( !oOperator.IsValidRequest( true, null, Privileges.All ) )
		return;

	// Retrieve form variables
	int iProjectId = Request.GetFormInteger( "Project:Import:ProjectId", -1 );
	// A missing project id reads as -1 and a missing administrator id as 0; both go into the frame
	// parameters as read.
	int iAdminId = Request.GetFormInteger( "Project:Import:AdminId", 0 );
	string strTaskPath = Request.GetFormValue( "Project:Import:TaskPath" ).Trim();
	string strStyleSheetId = Request.GetFormValue( "Project:Import:StyleSheetId" ).Trim();

	string strMode = Request.GetFormValue( "Mode" );
	// The comparison is case sensitive, so only the exact value "Save" leads to an upload and
	// import; any other mode clears the file and shows the form.
	bool bSave = strMode.Equals( "Save" );

	// The {0} slot takes an HTML fragment, and the filled text is passed to the
	// common_popup_message query to build the popup markup.
	const string strCannotContinuePattern =
			"<h3 class=\"m0 pb5\">Import could not continue</h3>\n" +
			"<div class=\"normal\">The error is as follows: {0}</div>";

	// Validate import provider
	string strProviderId = Request.Form["Project:Import:ProviderId"] ?? "";
	Dictionary<string,object> oProviderParameters = new Dictionary<string,object>();
	oProviderParameters.Add( "@provider_name", strProviderId );
	// The provider form value, or an empty string when it is absent, is the lookup key; a null row
	// stops the request below.
	DataRow oProvider = DataLayer.QueryRow( oOperator.DataConnection, "get_project_importer_detail", oProviderParameters );

	// Handle invalid provider
	if ( oProvider == null )
		{
		// The "0|" prefix is written ahead of the popup markup; the failed-upload branch uses the
		// same form.
		Response.Write( "0|" );
		Response.Write(
				DataLayer.QueryString( oOperator.DataConnection, "common_popup_message", "@message",
				String.Format( strCannotContinuePattern, "<span class=\"normal\">The import provider was not valid.</span>" ) )
				);
		oOperator.CloseConnection();
		// The connection is closed first because Response.End stops the page, so nothing after
		// this block runs.
		Response.End();
		return;
		}

	// Retrieve data file extensions from importer provider
	string strDataFileExtensions = DataLayer.GetString( oProvider, "data_file_extensions" );
	List<string> oDataFilePatterns = new List<string>();
	List<string> oDataFilePatternDescriptions = new List<string>();
	if ( String.IsNullOrEmpty( strDataFileExtensions ) )
		{
		oDataFilePatterns.Add( "*.*" );
		oDataFilePatternDescriptions.Add( "All files (*.*)" );
		}
	else
		{
		// For example, "*.csv; *.xml" splits into "*.csv" and "*.xml", each trimmed and described
		// as "*.csv files (*.csv)"; a lone "*" keeps "*" as its pattern but gets the All files
		// description.
		string[] strDataFilePatterns = strDataFileExtensions.Split( ';' );
		for ( int iIndex = 0; iIndex < strDataFilePatterns.Length; iIndex++ )
			{
			string strPattern = strDataFilePatterns[iIndex].Trim();
			oDataFilePatterns.Add( strPattern );
			oDataFilePatternDescriptions.Add( "*" == strPattern ? "All files (*.*)" : (strPattern + " files (" + strPattern + ")") );
			}
		}
	// Patterns and descriptions are passed as parallel arrays, so both lists must grow in step.
	FileUpload oDataFileUpload = new FileUpload(
			"DataFile", Message.Add( oOperator, "project_import_prompt" ),
			oDataFilePatterns.ToArray(), oDataFilePatternDescriptions.ToArray() );

	// Adjust loaded messages
	oOperator.SetMessages();

	// Clear loaded message
	oOperator.ClearMessages();

	// Initialize frame variables
	int iFrameSelectPage = 1;
	int iOriginalFrameSelectPage = iFrameSelectPage;
	int iFrameCreateAndSelectPage = 0;

	// Initialize general frame variables
	HybridDictionary oFrameParameters = new HybridDictionary();
	// This dictionary is passed to the importer's constructor and later to the UI's constructor,
	// so keys set before the importer is created reach both.
	oFrameParameters.Add( "@data_connection", oOperator.DataConnection );
	oFrameParameters.Add( "@operator", oOperator );
	oFrameParameters.Add( "@project_id", iProjectId );
	oFrameParameters.Add( "@file_upload", oDataFileUpload );
	oFrameParameters.Add( "@frame_select_page", iFrameSelectPage );
	oFrameParameters.Add( "@frame_create_and_select_page", iFrameCreateAndSelectPage );
	oFrameParameters.Add( "@provider_id", strProviderId );
	oFrameParameters.Add( "@administrator_id", iAdminId );
	oFrameParameters.Add( "@task_path", strTaskPath );
	oFrameParameters.Add( "@style_sheet_id", strStyleSheetId );

	// Initialize import statistics
	int iCycleCount = 0;
	// These defaults are what the UI receives when no import ran; only the IMPORT_STATUS_IDS slot
	// of the status array is set.
	string strTimeStamp = "";
	bool bIsRole = false;

	// Initialize import result
	string[] strImportStatus = new string[IMPORT_STATUS_SIZE];
	strImportStatus[IMPORT_STATUS_IDS] = "";

	// Initialize importer object
	Importer oImporter = null;

	// Handle non-save data
	if ( !bSave )
		{
		// Clear data file
		oDataFileUpload.ClearFile();
		}

	// Handle valid data file upload
	else if ( oDataFileUpload.Upload( oOperator, "project_import_upload_error" ) )
		{
		// Handle empty file
		if ( oDataFileUpload.FileSize <= 0 )
			{
			// Display error
			throw new ArgumentException( "The file was empty." );
			}

		// Set import parameters
		oFrameParameters["@file_location"] = oDataFileUpload.FileLocation;
		// File details are set only after a successful upload of a non-empty file; an empty file
		// throws instead of writing a popup.
		oFrameParameters["@file_name"] = oDataFileUpload.FileName;
		oFrameParameters["@file_size"] = oDataFileUpload.FileSize;

		// Load importer
		Type oImporterType = Type.GetType( DataLayer.GetString( oProvider, "type" ) );
		// The provider's type column is resolved with Type.GetType, and the dictionary is passed
		// as the single constructor argument.
		oImporter = (Importer) Activator.CreateInstance( oImporterType, oFrameParameters );
		oImporter.Macros.Add( "IMPORT_TASK_PATH", "0" );
		oImporter.Macros.Add( "IMPORT_STYLESHEET_ID", "0" );
		oImporter.Macros.Add( "IMPORT_ADMIN_ID", "0" );

		// Process import
		strImportStatus = oImporter.Import();

		// Clear data file
		oDataFileUpload.ClearFile();

		// Retrieve import details
		iCycleCount = oImporter.CycleCount;
		// Import statistics are read after Import returns so they can be passed to the UI.
		strTimeStamp = oImporter.ImportTimeStamp;
		bIsRole = oImporter.IsImportedRole;

		// Decrement valid page number
		if ( iFrameSelectPage == iOriginalFrameSelectPage )
			{
			// Both page values start at 1 and nothing changes them before this test, so after a
			// save the select page passed on is 0.
			iFrameSelectPage--;
			}

		// Update general frame variables
		oFrameParameters["@error"] = null;
		// These assignments replace whatever the shared dictionary holds for these keys at this
		// point, with @error reset to null.
		oFrameParameters["@frame_select_page"] = iFrameSelectPage;
		oFrameParameters["@administrator_id"] = iAdminId;
		oFrameParameters["@task_path"] = strTaskPath;
		oFrameParameters["@style_sheet_id"] = strStyleSheetId;
		}

	// Handle invalid save data
	else
		{
		// Respond with valid providers
		// A failed upload reports the operator's error message in the same popup form as an
		// invalid provider.
		Response.Write( "0|" );
		Response.Write( DataLayer.QueryString( oOperator.DataConnection, "common_popup_message",
				"@message", String.Format( strCannotContinuePattern, "<span class=\"normal\">" + oOperator.Error + "</span>" ) ) );
		oOperator.CloseConnection();
		Response.End();
		return;
		}

	// Handle resolve reset
	const string strResolveResetPattern =
			"<br /><span class=\"fnn normal\">Proceed to the <span class=\"fru\">" +
			"{0}</span> step<br />and resolve any <span class=\"fru\">" +
			"errors, warnings and questions</span>.</span>";

	// Set frame parameters
	oFrameParameters.Add( "@import_provider_id", strProviderId );
	// These keys are added after the importer was built, so only the UI sees them;
	// HybridDictionary.Add throws if a key is already present.
	oFrameParameters.Add( "@import_status", strImportStatus );
	oFrameParameters.Add( "@import_cycle_count", iCycleCount );
	oFrameParameters.Add( "@import_time_stamp", strTimeStamp );
	oFrameParameters.Add( "@import_role", bIsRole );
	oFrameParameters.Add( "@resolve_reset_pattern", strResolveResetPattern );

	// Load importer UI
	Type oImporterUIType = (null != oImporter)
			? oImporter.ImporterUIType : ProjectImporterUI.TYPE_UI;
	// Without a save no importer exists and ProjectImporterUI.TYPE_UI is used; otherwise the
	// importer names its UI type, which must accept the dictionary in its constructor.
	ProjectImporterUI oImporterUI = (ProjectImporterUI) Activator.CreateInstance( oImporterUIType, oFrameParameters );
	oImporterUI.WriteResponse();

	// Handle response end
	Response.End();
	return;
	}

}

}
