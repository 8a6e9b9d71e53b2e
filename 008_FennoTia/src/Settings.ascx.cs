/*
 * Fills a settings form, when the page loads, from the signed-in operator's stored settings.
 * Page_Load loads the Operator and caches its Settings in _Settings, then runs one setter per
 * section (general, interface, email, organization, inspectors, attachments, publishing); all of
 * them read _Settings, so it must be assigned first. Most setters build SelectList option sets
 * whose item values mirror the stored setting, mark the stored value, and hand each list to a page
 * control. The inspector section builds table rows in code, suffixing every control ID with a
 * zero-based row number and recording the row count in a hidden field. Page_Load also restores the
 * last active tab from session and names a client-side initialize function.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.WebControls;
using GALTAVO.Framework.WebApps.Utilities;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.Extensions;
using FennoTia.WebApps;
using FennoTia.Common;

public partial class Controls_Settings : UserControl {
	/// <summary>
	/// Operator for the current page, assigned in Page_Load before any section setter runs.
	/// </summary>
	private Operator _Operator;
	/// <summary>
	/// Settings taken from _Operator; every _Set method and _AddProperty read from this field.
	/// </summary>
	private Settings _Settings;

	protected void Page_Load( Object oSender, EventArgs oEventArgs ) {
		// Must come before the section setters, since each of them dereferences _Settings.
		_Operator       = Operator.Load( Page );
		_Settings       = _Operator.Settings;

		_SetGeneral();
		_SetInterface();
		_SetEmail();
		_SetOrganization();
		_SetInspectors();
		_SetAttachments();
		_SetPublishing();

		// Builds the SettingsContextMenu control with two entries, select-file and clear,
		// separated by a rule.
		FennoTia.WebApps.Menu oContextMenu = new FennoTia.WebApps.Menu( SettingsContextMenu );
		oContextMenu.AddItem( "-", "*SettingsImageSelectFile", true, false );
		oContextMenu.AddSeparator();
		oContextMenu.AddItem( "-", "*SettingsImageClear", true, false );

		string sTabKey     = "App:SettingsTab";
		// A missing or empty session value under "App:SettingsTab" falls back to "General", so a
		// first visit opens the General tab.
		string sTabSetting = SessionHelper.GetObject( Session, sTabKey ).AsString( "" ).IfEmpty( "General" );
		SettingsTabName.Value = sTabSetting;

		// Only stores the client function name on the operator; what runs it is not in this file.
		_Operator.InitializeFunction = "SettingsInitialize";
	}


	/// <summary>
	/// Fills the General section: update and backup interval lists from their enum types, the
	/// backup directory, and the seven naming-order dropdowns.
	/// </summary>
	private void _SetGeneral() {
		// Each list is built from the enum type, so the enum's integer values become the item
		// values.
		SelectList oUpdateIntervals = new SelectList( typeof( Settings.UpdateIntervals ) );
		SelectList oBackupIntervals = new SelectList( typeof( Settings.BackupIntervals ) );

		// The stored enum values are cast to int to match the item values the enum-based lists
		// hold.
		oUpdateIntervals.SelectListItemByValue( (int)_Settings.SupportUpdateCheckInterval, true );
		oBackupIntervals.SelectListItemByValue( (int)_Settings.SupportAutoBackupInterval, true );

		// The default backup folder is a "Backup" folder beside the application root, under the
		// root's parent; for an application at C:\Sites\App it is C:\Sites\Backup.
		string sPath       = Server.MapPath( Request.ApplicationPath );
		DirectoryInfo oDir = new DirectoryInfo( sPath );
		string sDefault    = System.IO.Path.Combine( oDir.Parent.FullName, "Backup" ).TrimEnd( '\\' );
		// The stored path wins; the default is used only when the stored path is null or empty.
		string sPathBackup = _Settings.SupportAutoBackupPath.IfNullOrEmpty( sDefault );

		SettingsGeneralUpdateInterval.List = oUpdateIntervals;
		SettingsGeneralBackupInterval.List = oBackupIntervals;
		SettingsGeneralBackupDirectory.Value = sPathBackup;

		// Runs for SettingsGeneralNameProperty1 through SettingsGeneralNameProperty7, each getting
		// its own option list and its own stored position.
		for ( int iNumber = 1; iNumber <= 7; iNumber++ ) {
			_SetPropertyListBox( iNumber );
		}
	}

	/// <summary>
	/// Builds the interface lists; boolean settings are shown as two-item lists with value 0 for
	/// false and 1 for true.
	/// </summary>
	private void _SetInterface() {
		SelectList oAuthentication     = new SelectList();
		SelectList oSessionTimeout     = new SelectList();
		SelectList oFontSize           = new SelectList();
		SelectList oCategoryRows       = new SelectList();
		SelectList oCategoryVisible    = new SelectList();
		SelectList oCategoryParagraph  = new SelectList();
		SelectList oTileColumns        = new SelectList();
		SelectList oTileVisible        = new SelectList();
		SelectList oTileApplicable     = new SelectList();
		SelectList oTileMultiLine      = new SelectList();

		oAuthentication.AddListItem ( "None: No credentials required to access.", 0, false, false );
		oAuthentication.AddListItem ( "Secure: Credentials required to access.", 1, false, false );
		// RequiresAuthentication true selects value 1 ("Secure"), false selects 0 ("None").
		oAuthentication.SelectListItemByValue( _Settings.RequiresAuthentication ? 1 : 0, true );

		// Item values are minutes, so 60 is the "1 Hour" entry and SessionTimeout is compared in
		// minutes.
		oSessionTimeout.AddListItem ( "5 Minutes", 5, false, false );
		oSessionTimeout.AddListItem ( "10 Minutes", 10, false, false );
		oSessionTimeout.AddListItem ( "15 Minutes", 15, false, false );
		oSessionTimeout.AddListItem ( "30 Minutes", 30, false, false );
		oSessionTimeout.AddListItem ( "1 Hour", 60, false, false );
		oSessionTimeout.SelectListItemByValue( _Settings.SessionTimeout, true );

		oFontSize.AddListItem( "Smallest", 9, false, false );
		oFontSize.AddListItem( "Smaller", 10, false, false );
		oFontSize.AddListItem( "Small", 11, false, false );
		oFontSize.AddListItem( "Normal", 12, false, false );
		oFontSize.AddListItem( "Large", 13, false, false );
		oFontSize.AddListItem( "Larger", 14, false, false );
		oFontSize.AddListItem( "Largest", 15, false, false );
		// The font size values are pixel sizes from 9 to 15, with 12 as "Normal".
		oFontSize.SelectListItemByValue( _Settings.FontSize, true );

		// Rows run from 1 to 5; the suffix is null for 1, which concatenates as nothing, giving "1
		// Row", then "2 Rows" and so on.
		for ( int i = 1; i <= 5; i++ ) {
			string s = ( i > 1 ? "s" : null );
			oCategoryRows.AddListItem( ( i + " Row" + s ), i, false, false );
		}
		oCategoryRows.SelectListItemByValue( _Settings.CategoryRows, true );

		oCategoryVisible.AddListItem ( "Make category hidden by default.", 0, false, false );
		oCategoryVisible.AddListItem ( "Make category visible by default.", 1, false, false );
		oCategoryVisible.SelectListItemByValue( _Settings.CategoryDefaultVisible ? 1 : 0, true );

		oCategoryParagraph.AddListItem ( "Configure to publish entries as a table by default.", 0, false, false );
		oCategoryParagraph.AddListItem ( "Configure to publish entries as paragraph by default.", 1, false, false );
		oCategoryParagraph.SelectListItemByValue( _Settings.CategoryDefaultParagraph ? 1 : 0, true );

		// Starting at 2 makes the plural test always true, so every label reads like "2 Columns"
		// up to "20 Columns".
		for ( int i = 2; i <= 20; i++ ) {
			string s = ( i > 1 ? "s" : null );
			oTileColumns.AddListItem( ( i + " Column" + s ), i, false, false );
		}
		oTileColumns.SelectListItemByValue( _Settings.TileColumns, true );

		oTileVisible.AddListItem ( "Make entry hidden by default.", 0, false, false );
		oTileVisible.AddListItem ( "Make entry visible by default.", 1, false, false );
		oTileVisible.SelectListItemByValue( _Settings.TileDefaultVisible ? 1 : 0, true );

		oTileApplicable.AddListItem ( "Make entry not applicable by default.", 0, false, false );
		oTileApplicable.AddListItem ( "Make entry applicable by default.", 1, false, false );
		oTileApplicable.SelectListItemByValue( _Settings.TileDefaultApplicable ? 1 : 0, true );

		oTileMultiLine.AddListItem ( "Make entry description a single line entry.", 0, false, false );
		oTileMultiLine.AddListItem ( "Make entry description a multi-line entry.", 1, false, false );
		oTileMultiLine.SelectListItemByValue( _Settings.TileDefaultMultiLine ? 1 : 0, true );

		// The lists take effect only once assigned to their controls here, after all items and
		// selections are set.
		SettingsRequiresAuthentication.List = oAuthentication;
		SettingsSessionTimeout.List         = oSessionTimeout;
		SettingsFontSize.List               = oFontSize;
		SettingsCategoryRows.List           = oCategoryRows;
		SettingsCategoryDefaultVisible.List = oCategoryVisible;
		SettingsCategoryDefaultParagraph.List = oCategoryParagraph;
		SettingsTileColumns.List            = oTileColumns;
		SettingsTileDefaultVisible.List     = oTileVisible;
		SettingsTileDefaultApplicable.List  = oTileApplicable;
		SettingsTileDefaultMultiLine.List   = oTileMultiLine;
	}

	/// <summary>
	/// Copies the email settings into the form; checkbox state is set by adding a checked
	/// attribute.
	/// </summary>
	private void _SetEmail() {
		if ( _Settings.EmailEnabled ) {
			// The attribute is only added when the setting is true; nothing here clears it.
			SettingsEmailEnabled.Attributes[ "checked" ] = "true";
		}
		if ( _Settings.EmailUseSSL ) {
			SettingsEmailSSL.Attributes[ "checked" ] = "true";
		}

		SettingsEmailServer.Value   = _Settings.EmailServer;
		// The numeric port is written as text because the input's Value is a string.
		SettingsEmailPort.Value     = _Settings.EmailPort.ToString();
		SettingsEmailFrom.Value     = _Settings.EmailFromAddress;
		SettingsEmailUsername.Value = _Settings.EmailUsername;
		SettingsEmailCC.Value       = _Settings.EmailCcAddress;
		SettingsEmailBCC.Value      = _Settings.EmailBccAddress;

		// The two notes are mutually exclusive: the "desired" note shows when a username is stored
		// and the "required" note when it is null or empty.
		SettingsEmailNoteDesired.Visible  = !_Settings.EmailUsername.IsNullOrEmpty();
		SettingsEmailNoteRequired.Visible =  _Settings.EmailUsername.IsNullOrEmpty();
	}

	/// <summary>
	/// Shows either the stored logo or the select button, never both, then copies the organization
	/// text fields.
	/// </summary>
	private void _SetOrganization() {
		bool bLogo       = _Settings.CompanyLogo.IsNull() == false;

		if ( bLogo ) {
			// The image points at the Logo.ashx handler, built with no query string, rather than
			// embedding the logo bytes in the page.
			string sUri   = "AJAX/Publish/Logo.ashx";
			string sUrl   = sUri.ToUrl( null );

			SettingsCompanyLogoImage.Attributes[ "src" ]   = sUrl;
			SettingsCompanyLogoButton.Attributes[ "style" ] = "display: none;";
		}
		else {
			// Without a logo only the image is hidden, leaving the select button visible.
			SettingsCompanyLogoImage.Attributes[ "style" ] = "display: none;";
		}

		SettingsCompanyName.Value         = _Settings.CompanyName;
		SettingsCompanySlogan.Value       = _Settings.CompanySlogan;
		SettingsCompanyPhoneNumber.Value  = _Settings.CompanyPhoneNumber;
		SettingsCompanyEmailAddress.Value = _Settings.CompanyEmailAddress;
		SettingsCompanyWebSiteUrl.Value   = _Settings.CompanyWebAddress;
		SettingsCompanyMailingAddress.Value = _Settings.CompanyMailingAddress;
	}

	/// <summary>
	/// Appends one table row per inspector, numbering rows from 0, and writes the resulting count
	/// to SettingsInspectorCount.
	/// </summary>
	private void _SetInspectors() {
		int iRow = 0;

		// Each value of InspectorIds is used as the key into Inspectors to fetch the inspector for
		// that row.
		foreach ( string sInspectorId in _Settings.InspectorIds.Values ) {
			_AppendInspectorRow( iRow++, _Settings.Inspectors[ sInspectorId ] );
		}

		// With no inspectors, one blank row is added so the table always has a row to fill; the
		// count then reads "1".
		if ( iRow == 0 ) {
			_AppendInspectorRow( iRow++ );
		}

		// Three inspectors give rows 0, 1 and 2 and a count of "3", the same as the highest row
		// suffix plus one.
		SettingsInspectorCount.Value = iRow.ToString();
	}

	/// <summary>
	/// Builds the attachment lists; in the size and pixel lists the value 0 means no limit or no
	/// warning.
	/// </summary>
	private void _SetAttachments() {
		SelectList oImageWarning = new SelectList();
		SelectList oImageImport  = new SelectList();
		SelectList oImageProject = new SelectList();
		SelectList oImageInline  = new SelectList();
		SelectList oImageLong    = new SelectList();
		SelectList oImageShort   = new SelectList();


		oImageWarning.AddListItem( "Never", 0, false, false );
		oImageWarning.AddListItem( "3 MB", 3, false, false );
		oImageWarning.AddListItem( "5 MB", 5, false, false );
		oImageWarning.AddListItem( "10 MB", 10, false, false );
		oImageWarning.AddListItem( "25 MB", 25, false, false );
		oImageWarning.AddListItem( "50 MB", 50, false, false );
		oImageWarning.AddListItem( "100 MB", 100, false, false );
		// ImageMaximumWarningMB is in megabytes, so 25 selects "25 MB" and 0 selects "Never".
		oImageWarning.SelectListItemByValue( _Settings.ImageMaximumWarningMB, true );

		oImageImport.AddListItem( "No Limit", 0, false, false );
		oImageImport.AddListItem( "5 MB", 5, false, false );
		oImageImport.AddListItem( "10 MB", 10, false, false );
		oImageImport.AddListItem( "25 MB", 25, false, false );
		oImageImport.AddListItem( "50 MB", 50, false, false );
		oImageImport.AddListItem( "100 MB", 100, false, false );
		oImageImport.SelectListItemByValue( _Settings.ImageMaximumImportMB, true );

		oImageProject.AddListItem( "Do not publish in report.", 0, false, false );
		oImageProject.AddListItem( "Publish in 'Photos' appendix.", 1, false, false );
		oImageProject.SelectListItemByValue( _Settings.ImagePublishProject ? 1 : 0, true );

		oImageInline.AddListItem( "Do not publish in report.", 0, false, false );
		oImageInline.AddListItem( "Publish in 'Photos' appendix only.", 1, false, false );
		oImageInline.AddListItem( "Publish inline within report body only.", 2, false, false );
		oImageInline.AddListItem( "Publish inline and in 'Photos' appendix.", 3, false, false );
		// The ImagePublishInline enum is cast to int and matched against values 0 to 3.
		oImageInline.SelectListItemByValue( (int)_Settings.ImagePublishInline, true );

		oImageLong.AddListItem( "No Limit", 0, false, false );
		oImageLong.AddListItem( "1000 Pixels", 1000, false, false );
		oImageLong.AddListItem( "1200 Pixels", 1200, false, false );
		oImageLong.AddListItem( "1400 Pixels", 1400, false, false );
		oImageLong.AddListItem( "1500 Pixels", 1500, false, false );
		oImageLong.AddListItem( "1600 Pixels", 1600, false, false );
		oImageLong.AddListItem( "1800 Pixels", 1800, false, false );
		oImageLong.AddListItem( "2100 Pixels", 2100, false, false );
		oImageLong.AddListItem( "2400 Pixels", 2400, false, false );
		oImageLong.AddListItem( "3000 Pixels", 3000, false, false );
		oImageLong.AddListItem( "3300 Pixels", 3300, false, false );
		oImageLong.AddListItem( "4200 Pixels", 4200, false, false );
		oImageLong.AddListItem( "4800 Pixels", 4800, false, false );
		// ImageMaximumLong caps the longer image side in pixels; 0 selects "No Limit".
		oImageLong.SelectListItemByValue( _Settings.ImageMaximumLong, true );

		oImageShort.AddListItem( "No Limit", 0, false, false );
		oImageShort.AddListItem( "600 Pixels", 600, false, false );
		oImageShort.AddListItem( "800 Pixels", 800, false, false );
		oImageShort.AddListItem( "900 Pixels", 900, false, false );
		oImageShort.AddListItem( "1000 Pixels", 1000, false, false );
		oImageShort.AddListItem( "1200 Pixels", 1200, false, false );
		oImageShort.AddListItem( "1500 Pixels", 1500, false, false );
		oImageShort.AddListItem( "1600 Pixels", 1600, false, false );
		oImageShort.AddListItem( "2400 Pixels", 2400, false, false );
		oImageShort.AddListItem( "2550 Pixels", 2550, false, false );
		oImageShort.AddListItem( "2700 Pixels", 2700, false, false );
		oImageShort.AddListItem( "3300 Pixels", 3300, false, false );
		// ImageMaximumShort caps the shorter image side in pixels, with its own list of steps.
		oImageShort.SelectListItemByValue( _Settings.ImageMaximumShort, true );

		SettingsImageWarning.List = oImageWarning;
		SettingsImageUpload.List  = oImageImport;
		SettingsImageProject.List = oImageProject;
		SettingsImageInline.List  = oImageInline;
		SettingsImageLong.List    = oImageLong;
		SettingsImageShort.List   = oImageShort;
	}

	/// <summary>
	/// Builds the publishing lists, hides the password inputs when reports are not protected, and
	/// fills the three finding descriptions.
	/// </summary>
	private void _SetPublishing() {
		SelectList oCssTemplates    = new SelectList();
		SelectList oIncludePages    = new SelectList();
		SelectList oCoverPage       = new SelectList();
		SelectList oSummaryPlacement = new SelectList();
		SelectList oCategoryBreaks  = new SelectList();
		SelectList oCategoryShow    = new SelectList();
		SelectList oTableAlignment  = new SelectList();
		SelectList oEntryNotStarted = new SelectList();
		SelectList oUseAppendix     = new SelectList();
		SelectList oTileText        = new SelectList();
		SelectList oInlineLinks     = new SelectList();
		SelectList oUsePassword     = new SelectList();
		int        iIncludePages    = 0;

		oCssTemplates.AddListItem( "Left-align categories and topics with ample white space.", "Left_Max",   false, false );
		oCssTemplates.AddListItem( "Left-align categories and topics with minimal white space.", "Left_Min",   false, false );
		oCssTemplates.AddListItem( "Center-align categories and topics with ample white space.", "Center_Max", false, false );
		oCssTemplates.AddListItem( "Center-align categories and topics with minimal white space.", "Center_Min", false, false );
		// Item values here are strings such as "Left_Max", so PublishTemplate is matched as a
		// string, not a number.
		oCssTemplates.SelectListItemByValue( _Settings.PublishTemplate, true );

		oIncludePages.AddListItem( "Publish the report without a cover page or title page.", 0, false, false );
		oIncludePages.AddListItem( "Publish the report with a cover page, but no title page.", 1, false, false );
		oIncludePages.AddListItem( "Publish the report with a title page, but no cover page.", 2, false, false );
		oIncludePages.AddListItem( "Publish the report with both a cover page and title page.", 3, false, false );

		// The two page flags combine into one value: cover adds 1 and title adds 2, so both give
		// 3, matching the fourth label.
		iIncludePages += _Settings.PublishIncludeCoverPage ? 1 : 0;
		iIncludePages += _Settings.PublishIncludeTitlePage ? 2 : 0;
		oIncludePages.SelectListItemByValue( iIncludePages, true );

		oCoverPage.AddListItem( "Publish organization name and slogan without logo.", 0, false, false );
		oCoverPage.AddListItem( "Publish organization logo without name and slogan.", 1, false, false );
		oCoverPage.AddListItem( "Publish logo above the organization name and slogan.", 2, false, false );
		oCoverPage.AddListItem( "Publish logo below the organization name and slogan.", 3, false, false );
		oCoverPage.AddListItem( "Publish logo to the left of the organization name and slogan.", 4, false, false );
		oCoverPage.AddListItem( "Publish logo to the right of the organization name and slogan.", 5, false, false );
		// CompanyLogoPosition is cast to int to pick one of the six layouts, 0 to 5.
		oCoverPage.SelectListItemByValue( (int)_Settings.CompanyLogoPosition, true );

		oSummaryPlacement.AddListItem( "Publish report summary based on the configured order within the categories.", 0, false, false );
		oSummaryPlacement.AddListItem( "Place report summary after findings appendix, but before photos appendix.", 1, false, false );
		oSummaryPlacement.AddListItem( "Place report summary after both findings appendix and photos appendix.", 2, false, false );
		oSummaryPlacement.SelectListItemByValue( (int)_Settings.PublishSummaryPlacement, true );

		oCategoryBreaks.AddListItem( "Only insert page breaks before categories explicitly configured to so.", 0, false, false );
		oCategoryBreaks.AddListItem( "Force page breaks before all categories regardless of individual settings.", 1, false, false );
		oCategoryBreaks.SelectListItemByValue( _Settings.PublishCategoryBreakBefore ? 1 : 0, true );

		oCategoryShow.AddListItem( "After a forced page break, display the category in the body of the report only.", 0, false, false );
		oCategoryShow.AddListItem( "After a forced page break, display the category in the page header only.", 1, false, false );
		oCategoryShow.AddListItem( "After a forced page break, display the category in the page header and body.", 2, false, false );
		oCategoryShow.SelectListItemByValue( (int)_Settings.PublishCategoryPlacement, true );

		oTableAlignment.AddListItem( "Left-align entry descriptions when displayed as category table labels.", 0, false, false );
		oTableAlignment.AddListItem( "Right-align entry descriptions when displayed as category table labels.", 1, false, false );
		oTableAlignment.SelectListItemByValue( _Settings.PublishCategoryTableLabelsRight ? 1 : 0, true );

		oEntryNotStarted.AddListItem( "Hide 'Not Started' (empty) entries when previewing published report.", 0, false, false );
		oEntryNotStarted.AddListItem( "Show 'Not Started' (empty) entries when previewing published report.", 1, false, false );
		oEntryNotStarted.SelectListItemByValue( _Settings.PublishEntryDisplayNotStarted ? 1 : 0, true );

		oUseAppendix.AddListItem( "Embed findings in category entries within the report body.", 0, false, false );
		oUseAppendix.AddListItem( "Present findings in an appendix at the end of the report.", 1, false, false );
		oUseAppendix.SelectListItemByValue( _Settings.PublishFindingUseAppendix ? 1 : 0, true );

		oTileText.AddListItem( "Publish findings with category and entry names only, without entry descriptions.", 0, false, false );
		oTileText.AddListItem( "Publish findings with category and entry names, including entry description text.", 1, false, false );
		oTileText.SelectListItemByValue( _Settings.PublishFindingIncludeTileText ? 1 : 0, true );

		oInlineLinks.AddListItem( "Stack finding links in entries, within the report body, on separate lines.", 0, false, false );
		oInlineLinks.AddListItem( "List findings links in entries, within the report body, on a single line.", 1, false, false );
		oInlineLinks.SelectListItemByValue( _Settings.PublishFindingInlineLinks ? 1 : 0, true );

		oUsePassword.AddListItem( "Do not protect final published PDF reports from editing.", 0, false, false );
		oUsePassword.AddListItem( "Protect final published PDF reports from editing using a password.", 1, false, false );
		oUsePassword.SelectListItemByValue( _Settings.IsReportProtected ? 1 : 0, true );

		// The password and confirm containers are hidden with a style and still rendered, while
		// the two message controls are set not to render at all.
		if ( _Settings.IsReportProtected == false ) {
			SettingsPublishingContainerPassword.Attributes[ "style" ] = "display: none;";
			SettingsPublishingContainerConfirm.Attributes[ "style" ]  = "display: none;";
			SettingsPublishingContainerMessage.Visible = false;
			SettingsPublishingContainerMessage2.Visible = false;
		}

		// Finding descriptions are looked up by the keys "A", "B" and "C".
		SettingsFindingDescriptionA.Value = _Settings.Findings[ "A" ];
		SettingsFindingDescriptionB.Value = _Settings.Findings[ "B" ];
		SettingsFindingDescriptionC.Value = _Settings.Findings[ "C" ];

		SettingsPublishingTemplate.List  = oCssTemplates;
		SettingsPublishingIncludePages.List = oIncludePages;
		SettingsPublishingCover.List     = oCoverPage;
		SettingsSummaryPlacement.List    = oSummaryPlacement;
		SettingsPublishingCategoryBreaks.List = oCategoryBreaks;
		SettingsPublishingCategoryPlacement.List = oCategoryShow;
		SettingsPublishingCategoryTableAlign.List = oTableAlignment;
		SettingsPublishingEntryDisplayNotStarted.List = oEntryNotStarted;
		SettingsFindingUseAppendix.List  = oUseAppendix;
		SettingsFindingAppendixIncludeTileText.List = oTileText;
		SettingsFindingInlineLinks.List  = oInlineLinks;

		SettingsPublishingReportUsePassword.List = oUsePassword;
	}

	/// <summary>
	/// Builds one inspector row with four cells (remove checkbox, name, title, signature image with
	/// hidden fields) and appends it plus a rule row to SettingsInspectorTable.
	/// </summary>
	private void _AppendInspectorRow( int iRowNumber, Inspector oInspector = null ) {
		HtmlTableRow       oRow    = new HtmlTableRow();
		HtmlTableCell      oCell   = null;
		PageInput          oRemove = new PageInput();
		PageInput          oName   = new PageInput();
		PageInput          oTitle  = new PageInput();
		PageImage          oImage  = new PageImage();
		Div                oBtnBgn = new Div( true );
		Div                oButton = new Div( true );

		// Defaults used for a blank row when oInspector is null: id -1, empty name and title, and
		// no image.
		int     iInspectorId   = -1;
		string  sInspectorName = "";
		string  sInspectorTitle = "";
		bool    bHasImage      = false;

		if ( oInspector.IsNull() == false ) {
			iInspectorId    = oInspector.Id;
			sInspectorName  = oInspector.Name;
			sInspectorTitle = oInspector.Title;
			bHasImage       = oInspector.HasData;
		}

		/*
		 * REMOVE
		 */
		oCell = _GetTableCell();
		// Every control ID ends in "_" plus the row number, so row 2 yields
		// SettingsInspectorDelete_2, SettingsInspectorName_2 and so on.
		oRemove.ID                   = "SettingsInspectorDelete_" + iRowNumber;
		oRemove.Value                = "1";
		oRemove.Attributes[ "type" ] = "checkbox";
		oRemove.Attributes[ "class" ] = "mt3";
		oRemove.Attributes[ "style" ] = "margin-top: 3px;";
		// Ticking the checkbox calls the client function _$NavigatorSetSavePrompt, the same call
		// the name and title inputs make on change.
		oRemove.Attributes[ "onclick" ] = "_$NavigatorSetSavePrompt();";
		oCell.Controls.Add( oRemove );
		oRow.Controls.Add( oCell );

		/*
		 * NAME
		 */
		oCell = _GetTableCell();
		oCell.Style[ "padding-left" ]  = "20px";
		oCell.Style[ "padding-right" ] = "10px";
		oName.ID                     = "SettingsInspectorName_" + iRowNumber;
		oName.Value                  = sInspectorName;
		oName.Attributes[ "type" ]   = "text";
		oName.Attributes[ "class" ]  = "w200";
		oName.Attributes[ "style" ]  = "margin-top: 2px;";
		// Name and title inputs both accept at most 100 characters.
		oName.Attributes[ "maxlength" ] = "100";
		oName.Attributes[ "onfocus" ] = "_Element( this ).Select();";
		oName.Attributes[ "onchange" ] = "_$NavigatorSetSavePrompt();";
		oCell.Controls.Add( oName );
		oRow.Controls.Add( oCell );

		/*
		 * TITLE
		 */
		oCell = _GetTableCell();
		oCell.Style[ "padding-left" ]  = "10px";
		oCell.Style[ "padding-right" ] = "20px";
		oTitle.ID                    = "SettingsInspectorTitle_" + iRowNumber;
		oTitle.Value                 = sInspectorTitle;
		oTitle.Attributes[ "type" ]  = "text";
		oTitle.Attributes[ "class" ] = "w200";
		oTitle.Attributes[ "style" ] = "margin-top: 2px;";
		oTitle.Attributes[ "maxlength" ] = "100";
		oTitle.Attributes[ "onfocus" ] = "_Element( this ).Select();";
		oTitle.Attributes[ "onchange" ] = "_$NavigatorSetSavePrompt();";
		oCell.Controls.Add( oTitle );
		oRow.Controls.Add( oCell );

		/*
		 * IMAGE
		 */
		oCell = _GetTableCell();

		oImage.ID = "SettingsInspectorImage_" + iRowNumber;
		oImage.Attributes[ "class" ] = "settings-signature";
		oImage.Attributes[ "title" ] = "Click for options";
		// The row number is passed to the client handlers so they can find this row's controls by
		// their suffixed IDs.
		oImage.Attributes[ "onclick" ] = "SettingsImageContextMenu( event, " + iRowNumber + " );";

		oButton.ID = "SettingsInspectorButton_" + iRowNumber;
		// The select button and the image are shown inversely: the button only when there is no
		// image, the image only when there is one.
		oButton.Attributes[ "style" ] = ( bHasImage ? "display: none;" : "display: inline-block;" );
		oBtnBgn.Attributes[ "class" ] = "button popup-dialog-button-out-warning";
		oBtnBgn.Attributes[ "style" ] = "width: 140px;";
		oBtnBgn.Attributes[ "title" ] = "Click here to select a signature image";
		oBtnBgn.Attributes[ "onclick" ] = "SettingsImageSelect( " + iRowNumber + " );";
		oBtnBgn.InnerText = "Select Signature";

		 if ( bHasImage ) {
			string sUri = "AJAX/Settings/Signature.ashx";
			// The query carries the inspector id so the Signature.ashx handler can return that
			// inspector's image.
			string sQry = "&i=" + iInspectorId;
			string sUrl = sUri.ToUrl( sQry );

			oImage.Attributes[ "src" ] = sUrl;
		} else {
			oImage.Attributes[ "style" ] = "display: none;";
		}

		oButton.Controls.Add( oBtnBgn );

		oCell.Controls.Add( oImage );
		oCell.Controls.Add( oButton );
		// The id field holds the inspector id, or -1 for a blank row; the extension, MIME type and
		// data fields start empty and the changed flag starts at "0".
		oCell.Controls.Add( _GetHiddenInput( iRowNumber, "SettingsInspectorId", iInspectorId.ToString() ) );
		oCell.Controls.Add( _GetHiddenInput( iRowNumber, "SettingsInspectorExtension" ) );
		oCell.Controls.Add( _GetHiddenInput( iRowNumber, "SettingsInspectorMimeType" ) );
		oCell.Controls.Add( _GetHiddenInput( iRowNumber, "SettingsInspectorData" ) );
		oCell.Controls.Add( _GetHiddenInput( iRowNumber, "SettingsInspectorChanged", "0" ) );
		oRow.Controls.Add( oCell );

		// Each inspector adds two rows, its data row and then a rule row.
		SettingsInspectorTable.Controls.Add( oRow );
		SettingsInspectorTable.Controls.Add( _GetRule() );
	}

	/// <summary>
	/// Gives every inspector cell the same "p5 top center" class.
	/// </summary>
	private HtmlTableCell _GetTableCell() {
		HtmlTableCell oCell = new HtmlTableCell();
		oCell.Attributes[ "class" ] = "p5 top center";
		return ( oCell );
	}

	/// <summary>
	/// Builds a hidden input named sId plus "_" plus the row, such as SettingsInspectorData_0.
	/// </summary>
	private PageInput _GetHiddenInput( int iRowNumber, string sId, string sValue = null ) {
		PageInput oInput      = new PageInput();
		oInput.ID             = sId + '_' + iRowNumber;
		oInput.Attributes[ "type" ] = "hidden";

		// When sValue is null the Value is not set at all.
		if ( sValue.IsNull() == false ) {
			oInput.Value = sValue;
		}
		return ( oInput );
	}

	/// <summary>
	/// Builds a separator row with one cell whose ColSpan of 4 matches the four cells of an
	/// inspector row.
	/// </summary>
	private HtmlTableRow _GetRule() {
		HtmlTableRow       oRow    = new HtmlTableRow();
		HtmlTableCell      oCell   = new HtmlTableCell();
		Div                oBody   = new Div( true );

		oBody.Attributes[ "class" ] = "rule-light";
		oCell.ColSpan = 4;
		oCell.Controls.Add( oBody );
		oRow.Controls.Add( oCell );

		return ( oRow );
	}

	/// <summary>
	/// Returns a new list on every call, so each of the seven naming dropdowns gets its own list
	/// and its own selection.
	/// </summary>
	private SelectList _GetPropertyListBox() {
		SelectList oProperties = new SelectList();

		// "( None )" uses -1, the same value _SetPropertyListBox falls back to when no property is
		// stored.
		oProperties.AddListItem( "( None )", -1, false, false );
		_AddProperty( oProperties, Properties.CompanyName );
		_AddProperty( oProperties, Properties.ProjectAddress );
		_AddProperty( oProperties, Properties.ProjectCity );
		_AddProperty( oProperties, Properties.ProjectState );
		_AddProperty( oProperties, Properties.ProjectPostalCode );
		_AddProperty( oProperties, Properties.ProjectManager );
		_AddProperty( oProperties, Properties.InspectionDate );

		return ( oProperties );
	}

	private void _AddProperty( SelectList oListBox, Properties oProperty ) {
		// The label comes from _Settings.ProjectProperties for the property, and the item value is
		// the property's enum integer.
		oListBox.AddListItem( _Settings.ProjectProperties[ oProperty ], (int)oProperty, false, false );
	}

	/// <summary>
	/// Fills dropdown number iNumber (1 to 7) with the property list and selects the property
	/// stored at that position of the naming order.
	/// </summary>
	private void _SetPropertyListBox( int iNumber ) {
		// Dropdowns are numbered from 1 but the naming order is read from index 0, so dropdown 1
		// shows entry 0.
		int iIndex = iNumber - 1;

		// The control is found by its name built from the number, e.g.
		// "SettingsGeneralNameProperty3", and cast to PageListBox.
		PageListBox oListBox = (PageListBox)FindControl( "SettingsGeneralNameProperty" + iNumber );
		SelectList  oProperties = _GetPropertyListBox();
		int         iValue = -1;

		// Any exception while reading the entry is swallowed and iValue stays -1, so that dropdown
		// selects "( None )"; if the order holds three entries, dropdowns 4 to 7 show "( None )".
		try {
			iValue = (int)_Settings.SupportProjectNamingOrder[ iIndex ];
		} catch {}

		oProperties.SelectListItemByValue( iValue, true );
		oListBox.List = oProperties;
	}
}
