/*
 * Saves the global settings form by reading every posted field into one named-argument dictionary,
 * which a single set_settings call writes inside a new transaction on the operator's connection.
 * The same transaction then receives one set_inspector or set_inspector_delete call per posted
 * inspector row, reusing the cleared dictionary, and is committed only after every row succeeds.
 * Stored passwords are kept when their fields are left blank, and newly typed ones pass through
 * Security.Encrypt. On success the settings are reloaded and "$" is written back; failures are
 * reported through SetErrorResponse with '!'.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.IO;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.Common;
using FennoTia.WebApps;

public partial class AJAX_Settings_Save : System.Web.UI.Page
{

	protected void Page_Load( object oSender, EventArgs oArguments )
	{
		Operator operatorData = Operator.Load( Page );


		//Open the connection.

		operatorData.OpenConnection();


		//Check that the request is valid.

		if ( !operatorData.IsValidRequest( true, null ) )
			return;

		//Collect the settings data arguments.

		Dictionary<string, object> arguments = new Dictionary<string, object>();


		//Interface.

		arguments.Add( "@interface_requires_authentication", Request.GetFormValue( "SettingsRequiresAuthentication" ).ToBoolean() );
		arguments.Add( "@interface_session_timeout", Request.GetFormInteger( "SettingsSessionTimeout", 10 ) );
		arguments.Add( "@interface_font_size", Request.GetFormInteger( "SettingsFontSize", 12 ) );
		arguments.Add( "@interface_category_rows", Request.GetFormInteger( "SettingsCategoryRows", 2 ) );

		arguments.Add( "@interface_category_default_visible", Request.GetFormValue( "SettingsCategoryDefaultVisible" ).ToBoolean() );
		arguments.Add( "@interface_category_default_paragraph", Request.GetFormValue( "SettingsCategoryDefaultParagraph" ).ToBoolean() );

		arguments.Add( "@interface_tile_columns", Request.GetFormInteger( "SettingsTileColumns", 6 ) );

		arguments.Add( "@interface_tile_default_visible", Request.GetFormValue( "SettingsTileDefaultVisible" ).ToBoolean() );
		arguments.Add( "@interface_tile_default_applicable", Request.GetFormValue( "SettingsTileDefaultApplicable" ).ToBoolean() );
		arguments.Add( "@interface_tile_default_multi_line", Request.GetFormValue( "SettingsTileDefaultMultiLine" ).ToBoolean() );


		//Email client.

		string strEmailUsername = Request.GetFormValue( "SettingsEmailUsername" ).Trim();
		string strEmailPassword = Request.GetFormValue( "SettingsEmailPassword" ).Trim();

		// A blank username clears the password. A blank password with a username reuses the
		// currently loaded setting, so the stored password survives a save that leaves the field
		// empty. Only a newly typed password is passed through Security.Encrypt.
		if ( strEmailUsername.IsEmpty() )
			strEmailPassword = "";
		else if ( strEmailPassword.IsEmpty() )
			strEmailPassword = operatorData.Settings.EmailPassword;
		else
			strEmailPassword = Security.Encrypt( strEmailPassword );

		arguments.Add( "@email_enabled", Request.GetFormValue( "SettingsEmailEnabled" ).ToBoolean() );
		arguments.Add( "@email_server", Request.GetFormValue( "SettingsEmailServer" ).Trim().ToDBNull() );
		arguments.Add( "@email_port", Request.GetFormInteger( "SettingsEmailPort", 25, 0, 65535 ) );
		arguments.Add( "@email_use_ssl", Request.GetFormValue( "SettingsEmailSSL" ).ToBoolean() );
		arguments.Add( "@email_username", strEmailUsername.ToDBNull() );
		arguments.Add( "@email_password", strEmailPassword.ToDBNull() );
		arguments.Add( "@email_from_address", Request.GetFormValue( "SettingsEmailFrom" ).Trim().ToDBNull() );
		arguments.Add( "@email_cc_address", Request.GetFormValue( "SettingsEmailCC" ).Trim().ToDBNull() );
		arguments.Add( "@email_bcc_address", Request.GetFormValue( "SettingsEmailBCC" ).Trim().ToDBNull() );


		//Organization.

		string strLogoData = Request.GetFormValue( "SettingsCompanyLogoData" );
		// Starts as an empty array, so missing or malformed base64, whose exception the empty
		// catch swallows, still sends a zero-length byte array to the procedure rather than null.
		byte[] abLogoData = new byte[0];

		try
		{
			abLogoData = Cryptography.Base64StringToBytes( strLogoData );
		}
		catch
		{ }

		// The changed flag is sent alongside the logo bytes, and the bytes are sent on every save
		// whether or not the flag is set.
		arguments.Add( "@organization_logo_update", Request.GetFormValue( "SettingsCompanyLogoChanged" ).ToBoolean() );
		arguments.Add( "@organization_logo", abLogoData );
		arguments.Add( "@organization_logo_mime_type", Request.GetFormValue( "SettingsCompanyLogoMimeType" ).Trim().ToDBNull() );
		arguments.Add( "@organization_logo_extension", Request.GetFormValue( "SettingsCompanyLogoExtension" ).Trim().ToDBNull() );

		arguments.Add( "@organization_name", Request.GetFormValue( "SettingsCompanyName" ).Trim().ToDBNull() );
		arguments.Add( "@organization_slogan", Request.GetFormValue( "SettingsCompanySlogan" ).Trim().ToDBNull() );
		arguments.Add( "@organization_phone_number", Request.GetFormValue( "SettingsCompanyPhoneNumber" ).Trim().ToDBNull() );
		arguments.Add( "@organization_email_address", Request.GetFormValue( "SettingsCompanyEmailAddress" ).Trim().ToDBNull() );
		arguments.Add( "@organization_web_address", Request.GetFormValue( "SettingsCompanyWebSiteUrl" ).Trim().ToDBNull() );
		arguments.Add( "@organization_mailing_address", Request.GetFormValue( "SettingsCompanyMailingAddress" ).Trim().ToDBNull() );


		//Attachments.

		arguments.Add( "@attachments_import_warning_size_MB", Request.GetFormInteger( "SettingsImageWarning", 10, 0, 100 ) );
		arguments.Add( "@attachments_import_total_size_MB", Request.GetFormInteger( "SettingsImageUpload", 100, 0, 100 ) );

		arguments.Add( "@attachments_image_default_publish_state_project", Request.GetFormValue( "SettingsImageProject" ).ToBoolean() );
		arguments.Add( "@attachments_image_default_publish_state_inline", Request.GetFormInteger( "SettingsImageInline", 2, 0, 3 ) );

		arguments.Add( "@attachments_image_maximum_long", Request.GetFormInteger( "SettingsImageLong", 1200, 0, 4800 ) );
		arguments.Add( "@attachments_image_maximum_short", Request.GetFormInteger( "SettingsImageShort", 900, 0, 3300 ) );


		//Publishing.

		int iIncludePages = Request.GetFormInteger( "SettingsPublishingIncludePages", 0, 0, 3 );

		// The single 0 to 3 choice packs two flags: 0 gives neither page, 1 the cover page only, 2
		// the title page only, and 3 both, since 3 passes both the equality test and the
		// greater-than-one test.
		bool bIncludeCoverPage = iIncludePages == 1 || iIncludePages == 3;
		bool bIncludeTitlePage = iIncludePages > 1;

		bool bUseReportPassword = Request.GetFormValue( "SettingsPublishingReportUsePassword" ).ToBoolean();
		string strReportPassword = Request.GetFormValue( "SettingsPublishingReportPassword" ).Trim();

		// Unticking password use clears the password. Ticking it with a blank field keeps the
		// stored password only when the current settings are already protected; otherwise the
		// password stays empty. A typed password is encrypted before storage.
		if ( !bUseReportPassword )
			strReportPassword = "";
		else if ( strReportPassword.IsEmpty() )
		{
			if ( operatorData.Settings.IsReportProtected )
				strReportPassword = operatorData.Settings.PublishReportPassword;
		}
		else
			strReportPassword = Security.Encrypt( strReportPassword );

		arguments.Add( "@publishing_template", Request.GetFormValue( "SettingsPublishingTemplate" ).Trim().ToDBNull() ); //Keep for backwards compatibility!!!
		arguments.Add( "@publishing_include_cover_page", bIncludeCoverPage );
		arguments.Add( "@publishing_include_title_page", bIncludeTitlePage );
		arguments.Add( "@publishing_cover_text_logo_placement", Request.GetFormInteger( "SettingsPublishingCover", 0, 0, 5 ) );

		// Unlike the neighbouring numeric fields, these are read as text and converted with
		// ToInteger, with 1 passed as the default.
		arguments.Add( "@publishing_summary_placement", Request.GetFormValue( "SettingsSummaryPlacement" ).ToInteger( 1 ) );

		arguments.Add( "@publishing_category_force_page_breaks", Request.GetFormValue( "SettingsPublishingCategoryBreaks" ).ToBoolean() );
		arguments.Add( "@publishing_category_placement", Request.GetFormValue( "SettingsPublishingCategoryPlacement" ).ToInteger( 1 ) );
		arguments.Add( "@publishing_category_table_labels_align_right", Request.GetFormValue( "SettingsPublishingCategoryTableAlign" ).ToBoolean() );

		arguments.Add( "@publishing_entry_display_not_started", Request.GetFormValue( "SettingsPublishingEntryDisplayNotStarted" ).ToBoolean() );

		arguments.Add( "@publishing_finding_use_appendix", Request.GetFormValue( "SettingsFindingUseAppendix" ).ToBoolean() );
		arguments.Add( "@publishing_finding_appendix_include_tile_text", Request.GetFormValue( "SettingsFindingAppendixIncludeTileText" ).ToBoolean() );

		arguments.Add( "@publishing_finding_inline_links", Request.GetFormValue( "SettingsFindingInlineLinks" ).ToBoolean() );

		arguments.Add( "@publishing_finding_description_a", Request.GetFormValue( "SettingsFindingDescriptionA" ).Trim() );
		arguments.Add( "@publishing_finding_description_b", Request.GetFormValue( "SettingsFindingDescriptionB" ).Trim() );
		arguments.Add( "@publishing_finding_description_c", Request.GetFormValue( "SettingsFindingDescriptionC" ).Trim() );

		arguments.Add( "@publishing_report_password", strReportPassword.ToDBNull() );


		//Support.

		List<int> aiPropertyOrder = new List<int>();

		// Up to seven naming-property slots are read in order. Negative values, including the -1
		// default, are skipped, and a repeated property keeps only its first position, so slots 3,
		// -1, 1, 3 yield the list 3, 1.
		for ( int p = 1; p <= 7; p++ )
		{
			int iProperty = Request.GetFormInteger( "SettingsGeneralNameProperty" + p, -1 );

			if ( iProperty < 0 )
				continue;

			if ( !aiPropertyOrder.Contains( iProperty ) )
				aiPropertyOrder.Add( iProperty );
		}

		arguments.Add( "@support_update_check_interval_multiplier", Request.GetFormInteger( "SettingsGeneralUpdateInterval", 48 ) );
		arguments.Add( "@support_auto_backup_interval_multiplier", Request.GetFormInteger( "SettingsGeneralBackupInterval", 4 ) );
		// Trailing backslashes are trimmed, so a path entered as D:\Backups\ is stored as
		// D:\Backups.
		arguments.Add( "@support_auto_backup_path", Request.GetFormValue( "SettingsGeneralBackupDirectory" ).Trim().TrimEnd( '\\' ).ToDBNull() );
		// Joined with pipes, the list 3, 1 from the loop above becomes "3|1"; an empty list gives
		// an empty string.
		arguments.Add( "@support_project_naming_order", string.Join( "|", aiPropertyOrder.ToArray() ).ToDBNull() );


		//Set the settings data.

		string strError = "An error occurred when attempting to save the global settings.\n\nThe error is as follows:\n\n";
		string strDatabaseError = "";
		int iTargetId = -1;

		// One transaction spans the settings call and every inspector call, so all of them become
		// permanent together at the commit below.
		DbTransaction oTransaction = operatorData.Connection.BeginTransaction();
		// iTargetId is passed by reference as SetDatabase requires and is not read afterward in
		// this method.
		IO.SetDatabase( oTransaction, "set_settings", arguments, ref strDatabaseError, ref iTargetId );

		// A non-empty strDatabaseError holds the database error text for the failed call.
		if ( !strDatabaseError.IsEmpty() )
		{
			operatorData.SetErrorResponse( strError + strDatabaseError, null, '!' );
			return;
		}

		// Rows are posted with a zero-based suffix running from 0 to this count minus one, which
		// the loop below walks.
		int inspectorCount = Request.GetFormInteger( "SettingsInspectorCount", 0, 0 );

		for ( int i = 0; i < inspectorCount; i++ )
		{
			// The dictionary is reused, so it is cleared first to keep the settings call's or the
			// previous row's parameters out of this call.
			arguments.Clear();

			bool bDelete = Request.GetFormValue( "SettingsInspectorDelete_" + i ).ToBoolean();
			int iId = Request.GetFormInteger( "SettingsInspectorId_" + i, -1 );
			string strName = Request.GetFormValue( "SettingsInspectorName_" + i ).Trim();
			string strTitle = Request.GetFormValue( "SettingsInspectorTitle_" + i ).Trim();

			strLogoData = Request.GetFormValue( "SettingsInspectorData_" + i );
			abLogoData = new byte[0];

			try
			{
				abLogoData = Cryptography.Base64StringToBytes( strLogoData );
			}
			catch
			{ }

			// A row with neither a name nor image bytes is treated as a deletion even when its
			// delete flag is off.
			bDelete = bDelete || ( strName.IsEmpty() && abLogoData.Length == 0 );

			// Rows with a negative id have no saved record, so they are skipped without a database
			// call; saved rows are deleted by their id.
			if ( bDelete && iId < 0 )
				continue;
			else if ( bDelete )
			{
				arguments.Add( "@inspector_id", iId );
				IO.SetDatabase( oTransaction, "set_inspector_delete", arguments, ref strDatabaseError, ref iTargetId );
			}
			else
			{
				// A row with an image but no name is rejected and the whole transaction is rolled
				// back. The message numbers rows from 1, so index 0 is reported as row 1.
				if ( strName.IsEmpty() )
				{
					oTransaction.Rollback();
					operatorData.SetErrorResponse( strError + "A name was not specified for the inspector on row " + ( i + 1 ), null, '!' );
					return;
				}

				arguments.Add( "@inspector_id", iId );
				arguments.Add( "@name", strName );
				arguments.Add( "@title", strTitle.ToDBNull() );
				arguments.Add( "@data", abLogoData );
				arguments.Add( "@mime_type", Request.GetFormValue( "SettingsInspectorMimeType_" + i ).Trim().ToDBNull() );
				arguments.Add( "@extension", Request.GetFormValue( "SettingsInspectorExtension_" + i ).Trim().ToDBNull() );
				arguments.Add( "@update", Request.GetFormValue( "SettingsInspectorChanged_" + i ).ToBoolean() );
				
				IO.SetDatabase( oTransaction, "set_inspector", arguments, ref strDatabaseError, ref iTargetId );
			}

            // Checked after every row, so processing stops at the first database error.
            if (!strDatabaseError.IsEmpty())
			{
				operatorData.SetErrorResponse( strError + strDatabaseError, null, '!' );
				return;
			}
		}

		// Reached only after the settings call and every inspector row have succeeded.
		oTransaction.Commit();


		//Reload the application settings.

		operatorData.ReloadSettings();
		// Settings are reloaded after the commit so the reloaded values include this save, and the
		// single "$" marks success to the caller.
		Response.Write( "$" );

	}
}
