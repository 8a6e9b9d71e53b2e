   public partial class Controls_Settings
   {
      protected global::System.Web.UI.HtmlControls.HtmlGenericControl SettingsBody;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageForm SettingsForm;

      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsGeneralUpdateInterval;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsGeneralBackupInterval;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsGeneralBackupDirectory;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsGeneralNameProperty1;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsGeneralNameProperty2;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsGeneralNameProperty3;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsGeneralNameProperty4;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsGeneralNameProperty5;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsGeneralNameProperty6;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsGeneralNameProperty7;

      protected global::System.Web.UI.HtmlControls.HtmlTableRow SettingsRequiresAuthenticationContainer;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsRequiresAuthentication;
      protected global::System.Web.UI.HtmlControls.HtmlTableRow SettingsSessionTimeoutContainer;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsSessionTimeout;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsFontSize;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsCategoryRows;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsCategoryDefaultVisible;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsCategoryDefaultParagraph;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsTileColumns;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsTileDefaultVisible;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsTileDefaultApplicable;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsTileDefaultMultiLine;

      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsEmailEnabled;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsEmailServer;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsEmailPort;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsEmailFrom;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsEmailUsername;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsEmailPassword;
      protected global::System.Web.UI.HtmlControls.HtmlTableCell SettingsEmailNoteDesired;
      protected global::System.Web.UI.HtmlControls.HtmlTableCell SettingsEmailNoteRequired;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsEmailSSL;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsEmailCC;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsEmailBCC;

      protected global::GALTAVO.Framework.WebApps.WebControls.PageImage SettingsCompanyLogoImage;
      protected global::System.Web.UI.HtmlControls.HtmlGenericControl SettingsCompanyLogoButton;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsCompanyName;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsCompanySlogan;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsCompanyPhoneNumber;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsCompanyEmailAddress;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsCompanyWebSiteUrl;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageTextArea SettingsCompanyMailingAddress;

      protected global::System.Web.UI.HtmlControls.HtmlTable SettingsInspectorTable;

      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsImageWarning;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsImageUpload;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsImageProject;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsImageInline;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsImageLong;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsImageShort;

      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsPublishingTemplate;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsPublishingIncludePages;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsPublishingCover;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsSummaryPlacement;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsPublishingCategoryBreaks;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsPublishingCategoryPlacement;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsPublishingCategoryTableAlign;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsPublishingEntryDisplayNotStarted;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsFindingUseAppendix;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsFindingAppendixIncludeTileText;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsFindingInlineLinks;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsFindingDescriptionA;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsFindingDescriptionB;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsFindingDescriptionC;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox SettingsPublishingReportUsePassword;
      protected global::System.Web.UI.HtmlControls.HtmlTableRow SettingsPublishingContainerPassword;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsPublishingReportPassword;
      protected global::System.Web.UI.HtmlControls.HtmlTableCell SettingsPublishingContainerMessage;
      protected global::System.Web.UI.HtmlControls.HtmlTableRow SettingsPublishingContainerConfirm;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsPublishingReportConfirm;
      protected global::System.Web.UI.HtmlControls.HtmlTableCell SettingsPublishingContainerMessage2;

      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsTabName;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsInspectorCount;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsCompanyLogoExtension;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsCompanyLogoMimeType;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsCompanyLogoData;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsCompanyLogoChanged;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageInput SettingsBackupDirectory;

      protected global::System.Web.UI.HtmlControls.HtmlGenericControl SettingsTabs;
      protected global::System.Web.UI.HtmlControls.HtmlGenericControl SettingsButtons;
      protected global::System.Web.UI.HtmlControls.HtmlGenericControl PopupSettingsContextMenu;
      protected global::System.Web.UI.HtmlControls.HtmlGenericControl SettingsContextMenu;
      protected global::GALTAVO.Framework.WebApps.WebControls.PagePopup PopupSettingsImport;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageForm SettingsImportForm;
      protected global::GALTAVO.Framework.WebApps.WebControls.PageForm SettingsImageForm;
   }
