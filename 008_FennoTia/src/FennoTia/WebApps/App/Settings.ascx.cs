/*
 * Backs the settings panel: it copies the stored custom settings and the company record into the
 * form controls, and reads them back when the client posts a callback. BuildSettings fills the
 * controls, chooses the company logo URL, replays the inspector rows, then runs the sync routines
 * and opens the General tab. The callback handler routes on the first pipe-separated token. An
 * export returns the settings as XML, an image request returns an uploaded logo as Base64, and a
 * save reads each control back into SettingsCustom, stores a changed logo, saves, refreshes the
 * page instance and returns script for the client. Both directions share SettingsCustom and the
 * company record, so the two mappings, such as the authentication index, must stay mirror images.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using GALTAVO.Framework.Common;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.WebControls;

using FennoTia.Common;
using FennoTia.WebApps.ClassLibrary;

namespace FennoTia.WebApps.App
{
   public partial class Controls_Settings : Common, ICallbackHandler
   {
   // ===========================================================================================================================

      public bool NoCallbackData = false;

   // ===========================================================================================================================
   // PAGE LOAD EVENTS

      protected override void Page_Load( object obj, EventArgs args )
      {
         // The base load runs first so the shared page state is set up before this control adds
         // its own behaviour.
         base.Page_Load( obj, args );

         // if first page load skip, otherwise neither focus nor select method works
         if ( this.Page.IsPostBack )
         {
            SettingsEmailEnabled.Focus();
         }

         return;
      }

   // ===========================================================================================================================
   // SUBROUTINE - build settings

      public void BuildSettings()
      {
         // Reads SettingsCustom once into a local and uses it for the whole fill; the company
         // record is fetched separately further down.
         var settings = SettingsCustom;

         // general settings
         SetProperty( SettingsGeneralUpdateInterval, settings.CheckUpdateInterval );

         SetProperty( SettingsGeneralBackupInterval, settings.BackupInterval );
         SetProperty( SettingsGeneralBackupDirectory, settings.BackupDirectory );
      
         SetProperty( SettingsGeneralNameProperty1, settings.FileNameProperty1 );
         SetProperty( SettingsGeneralNameProperty2, settings.FileNameProperty2 );
         SetProperty( SettingsGeneralNameProperty3, settings.FileNameProperty3 );
         SetProperty( SettingsGeneralNameProperty4, settings.FileNameProperty4 );
         SetProperty( SettingsGeneralNameProperty5, settings.FileNameProperty5 );
         SetProperty( SettingsGeneralNameProperty6, settings.FileNameProperty6 );
         SetProperty( SettingsGeneralNameProperty7, settings.FileNameProperty7 );

         // Maps the three authentication flags onto the dropdown index that CallbackHandler reads
         // back. No flag set gives 2; Google only gives 1; Windows or database, with or without
         // Google, gives 0. For example, IsGoogleAuthentication true with the other two false
         // selects index 1.
         if ( !settings.IsWindowsAuthentication && !settings.IsDatabaseAuthentication && !settings.IsGoogleAuthentication ) 
         {
            SettingsRequiresAuthentication.SelectedIndex = 2;
            SettingsRequiresAuthenticationContainer.Style[ "display" ] = "table-row";
         }
         else if ( !settings.IsWindowsAuthentication && !settings.IsDatabaseAuthentication ) 
         {
            SettingsRequiresAuthentication.SelectedIndex = 1;
            SettingsRequiresAuthenticationContainer.Style[ "display" ] = "table-row";
         }
         else 
         {
            SettingsRequiresAuthentication.SelectedIndex = 0;
            SettingsRequiresAuthenticationContainer.Style[ "display" ] = "table-row";
         }

         SetProperty( SettingsSessionTimeout, settings.AuthenticationTimeout );
         SetProperty( SettingsFontSize, settings.HtmlBodyFontSize );

         SetProperty( SettingsCategoryRows, settings.CategoryDisplayRows );
         SetProperty( SettingsCategoryDefaultVisible, settings.CategoryDefaultVisible );
         SetProperty( SettingsCategoryDefaultParagraph, settings.CategoryDefaultParagraph );

         SetProperty( SettingsTileColumns, settings.EntryDisplayColumns );
         SetProperty( SettingsTileDefaultVisible, settings.EntryDefaultVisibility );
         SetProperty( SettingsTileDefaultApplicable, settings.EntryDefaultApplicable );
         SetProperty( SettingsTileDefaultMultiLine, settings.EntryDefaultMultiLine );

         // email settings
         SettingsEmailEnabled.Checked = settings.EmailEnabled;
         SettingsEmailServer.Text = settings.EmailServer;

         SetProperty( SettingsEmailPort, settings.EmailPort.ToString() );

         SettingsEmailFrom.Text = settings.EmailFrom;
         SettingsEmailUsername.Text = settings.EmailUsername;
         SettingsEmailPassword.Text = settings.EmailPassword;

         // Exactly one of the two note cells is visible. When a password is required the "desired"
         // cell shows and the "required" cell hides, and the reverse when it is not required.
         SettingsEmailNoteDesired.Style[ "display" ] = ( settings.IsEmailPasswordRequired ) ? "table-cell" : "none";
         SettingsEmailNoteRequired.Style[ "display" ] = ( settings.IsEmailPasswordRequired ) ? "none" : "table-cell";

         SettingsEmailSSL.Checked = settings.EmailSSL;
         SettingsEmailCC.Text = settings.EmailCC;
         SettingsEmailBCC.Text = settings.EmailBCC;

         // company settings
         var company = ( Company ) InstanceGet( DataContext.CONFIGURATION_COMPANY, "{00000000-0000-0000-0000-000000000000}" );
         {
            // data treated as image if one of these properties are populated

            if ( !String.IsNullOrEmpty( company.FileName ) || !String.IsNullOrEmpty( company.FileExtension ) || !String.IsNullOrEmpty( company.FileType ) || !String.IsNullOrEmpty( company.FileAlternate ) )
            {
               // file is not original server format
               if ( company.FileForm == ( byte ) 2 )
               {
                  SettingsCompanyLogoImage.Style[ "background-image" ] = "none";
                  // A FileForm of 2 shows the logo through the Source only. RefreshTicks goes into
                  // the query string, so a new tick value produces a new URL.
                  SettingsCompanyLogoImage.Source = "./Pages/Download.aspx?File=Company&Node=Logo&Size=Full&" + company.RefreshTicks + "&No-Instance-Data";
               }
               else
               {
                  // Other file forms load an Organization XML object from the server path built
                  // from FileName plus FileExtension. For example, "Logo" and ".png" resolve to
                  // ...\FennoTia\Configuration\Organization\Logo.png. The ticks from that object
                  // then set both the CSS background and the Source.
                  var organization = ( Organization ) XmlObject.Parse( PathServer + "\\FennoTia\\Configuration\\Organization\\" + company.FileName + company.FileExtension, typeof( Organization ) );

                  SettingsCompanyLogoImage.Style[ "background-image" ] = "url( './Pages/Download.aspx?File=Company&Node=Logo&Size=Full&" + organization.RefreshTicks + "&No-Instance-Data' )";
                  SettingsCompanyLogoImage.Source = "./Pages/Download.aspx?File=Company&Node=Logo&Size=Full&" + organization.RefreshTicks + "&No-Instance-Data";
               }
            }
            else
            {
               // With none of the four file properties populated there is no stored image, so the
               // Picture page is used instead of the Download page.
               SettingsCompanyLogoImage.Style[ "background-image" ] = "none";
               SettingsCompanyLogoImage.Source = "./Pages/Picture.aspx?File=Company&Node=Logo&Size=Full&No-Instance-Data";
            }
         }

         // The comparison is against String.Empty, so only an empty extension falls back to
         // ".png"; a null extension is passed through as null.
         SettingsCompanyLogoExtension.Text = ( company.FileExtension == String.Empty ) ? ".png" : company.FileExtension;
         SettingsCompanyLogoMimeType.Text = company.FileType;

         SettingsCompanyName.Text = company.Name;
         SettingsCompanySlogan.Text = company.Slogan;
         SettingsCompanyPhoneNumber.Text = company.Phone;
         SettingsCompanyEmailAddress.Text = company.EMail;
         SettingsCompanyWebSiteUrl.Text = company.WebSite;
         SettingsCompanyMailingAddress.Text = company.Address;

         // publish settings
         SetProperty( SettingsImageWarning, settings.ImageWarningSize );
         SetProperty( SettingsImageUpload, settings.ImageUploadSize );

         SetProperty( SettingsImageProject, settings.ImageProjectEncoding );
         SetProperty( SettingsImageInline, settings.ImageEntryEncoding );
         SetProperty( SettingsImageLong, settings.ImageLongSide );
         SetProperty( SettingsImageShort, settings.ImageShortSide );

         SetProperty( SettingsPublishingTemplate, settings.ReportTemplate );
         SetProperty( SettingsPublishingIncludePages, settings.ReportPageNumbers );
         SetProperty( SettingsPublishingCover, settings.ReportCoverPage );

         SetProperty( SettingsSummaryPlacement, settings.ReportSummary );
         SetProperty( SettingsPublishingCategoryBreaks, settings.ReportCategoryBreaks );
         SetProperty( SettingsPublishingCategoryPlacement, settings.ReportCategoryAlternate );
         SetProperty( SettingsPublishingCategoryTableAlign, settings.ReportCategoryTableAlign );

         SetProperty( SettingsPublishingEntryDisplayNotStarted, settings.ReportEntriesNotApplicable );

         SetProperty( SettingsFindingUseAppendix, settings.ReportFindingsSection );
         SetProperty( SettingsFindingAppendixIncludeTileText, settings.ReportInlineDescriptions );
         SetProperty( SettingsFindingInlineLinks, settings.ReportInlineFindingLinks );
         SetProperty( SettingsFindingDescriptionA, settings.FindingLevelA );
         SetProperty( SettingsFindingDescriptionB, settings.FindingLevelB );
         SetProperty( SettingsFindingDescriptionC, settings.FindingLevelC );

         SetProperty( SettingsPublishingReportUsePassword, settings.ReportUsePassword );
         // Both password boxes are left blank. On save, a blank password box keeps the stored
         // report password rather than replacing it.
         SettingsPublishingReportPassword.Text = String.Empty;
         SettingsPublishingReportConfirm.Text = String.Empty;

         // inspectors
         SettingsInspectorCount.Text = "0";

         // The count text is reset to "0" just before this loop. Only rows with exactly four cells
         // are passed to SettingsInspectorAdd; other rows, such as headers, are skipped.
         foreach ( HtmlTableRow row in SettingsInspectorTable.Rows )
         {
            if ( row.Cells.Count == 4 ) SettingsInspectorAdd( ( HtmlTableCell ) row.Cells[ 0 ],
                                                              ( HtmlTableCell ) row.Cells[ 1 ],
                                                              ( HtmlTableCell ) row.Cells[ 2 ],
                                                              ( HtmlTableCell ) row.Cells[ 3 ] );
         }
         
         // ----------------------------------
         // sync

         SettingsRequiresAuthenticationSync();
         // These calls run after all controls are filled, so they work from the loaded values. The
         // General tab is shown last.
         SettingsPublishSetSecuritySync();
         SettingsTabShow( "General" );

         return;
      }

   // ===========================================================================================================================
   // callback

      string ICallbackHandler.CallbackHandler( string strResponse )
      {
         // define return
         var objResponse = new MessageResponse() { Success = false };

         // break apart str1|strData|strAlert

         var aryResponse = strResponse.Split( '|' );
         var strFileName = String.Empty;
         var nIndex = 0;
         var blValue = false;

         // The keys of all uploaded files. The image branch searches them by position so that
         // index i addresses the matching entry in Request.Files.
         var ly = this.Page.Request.Files.AllKeys;

         // Any other first token gets an empty string and no response object. The Split happens
         // before the try block, so this check itself is not covered by the catch below.
         if ( aryResponse[ 0 ] != "Settings" && aryResponse[ 0 ] != "SettingsExport" && aryResponse[ 0 ] != "SettingImageGetData" ) return string.Empty;

         // ================================================================================

         // retrieve new settings
         try
         {
         // ================================================================================
         // export settings

         if ( aryResponse[ 0 ] == "SettingsExport" )
         {
            // Only the exportable clone of the settings is serialized, and the XML is returned in
            // Data. Because this return is inside the try, a serialization exception becomes the
            // generic "could not be saved" response.
            objResponse.Data = XmlObject.Serialize( SettingsCustom.CloneExportable() );
            objResponse.Success = true;

            return MessageResponse.Serialize( objResponse );
         }

         // ================================================================================
         // get logo data

         if ( aryResponse[ 0 ] == "SettingImageGetData" )
         {
            for ( int i = 0; i < ly.Length; i++ )
            {
               // Skips file keys that are not the import field.
               if ( ly[i] != "Settings:Image:Import" ) continue;
               // An empty upload stops the search. The response keeps Success false with no text.
               if ( this.Page.Request.Files[i].ContentLength <= 0 ) break;

               // The import is handled only when exactly one file is in the request. A second file
               // of any name leads to the "Only one file is allowed." message.
               if ( HttpContext.Current.Request.Files.Count == 1 )
               {
                  var organization = new Organization();
                  organization.SetFile( HttpContext.Current.Request.Files[ i ], ( CWA ) HttpContext.Current.Session[ "CWA" ] );
                  
                  // The file bytes go back as Base64 in Text. Extension and MIME type are joined
                  // with a pipe in Data, for example ".png|image/png".
                  objResponse.Text = Convert.ToBase64String( organization.Data );
                  objResponse.Data = organization.Extension + "|" + organization.MimeType;
                  objResponse.Success = true;
               }
               else
               {
                  objResponse.Text = "Only one file is allowed.";
               }

               break;
            }
            return MessageResponse.Serialize( objResponse );
         }

         // ================================================================================

         strResponse = aryResponse[ 1 ];

         // general settings --------------------

         SettingsCustom.CheckUpdateInterval = Convert.ToInt32( SettingsGeneralUpdateInterval.GetPropertyValue() );

         // Convert.ToInt32 throws on non-numeric text. Any such failure in this block jumps to the
         // catch, and Save is never reached.
         SettingsCustom.BackupInterval = Convert.ToInt32( SettingsGeneralBackupInterval.GetPropertyValue() );
         SettingsCustom.BackupDirectory = SettingsGeneralBackupDirectory.Text;

         SettingsCustom.FileNameProperty1 = SettingsGeneralNameProperty1.GetPropertyValue();
         SettingsCustom.FileNameProperty2 = SettingsGeneralNameProperty2.GetPropertyValue();
         SettingsCustom.FileNameProperty3 = SettingsGeneralNameProperty3.GetPropertyValue();
         SettingsCustom.FileNameProperty4 = SettingsGeneralNameProperty4.GetPropertyValue();
         SettingsCustom.FileNameProperty5 = SettingsGeneralNameProperty5.GetPropertyValue();
         SettingsCustom.FileNameProperty6 = SettingsGeneralNameProperty6.GetPropertyValue();
         SettingsCustom.FileNameProperty7 = SettingsGeneralNameProperty7.GetPropertyValue();

         // Reverses the BuildSettings mapping. Index 0 sets both Windows and database
         // authentication, index 1 sets Google only, and index 2 clears all three. Round trip: a
         // stored Google-only setting loads as index 1 and saves back as Google only.
         SettingsCustom.IsWindowsAuthentication = ( SettingsRequiresAuthentication.SelectedIndex == 0 );
         SettingsCustom.IsDatabaseAuthentication = ( SettingsRequiresAuthentication.SelectedIndex == 0 );
         SettingsCustom.IsGoogleAuthentication = ( SettingsRequiresAuthentication.SelectedIndex == 1 );

         SettingsCustom.AuthenticationTimeout = Convert.ToInt32( SettingsSessionTimeout.GetPropertyValue() );
         SettingsCustom.HtmlBodyFontSize = Convert.ToInt32( SettingsFontSize.GetPropertyValue() );

         SettingsCustom.CategoryDisplayRows = Convert.ToInt32( SettingsCategoryRows.GetPropertyValue() );
         SettingsCustom.CategoryDefaultVisible = Convert.ToInt32( SettingsCategoryDefaultVisible.GetPropertyValue() );
         SettingsCustom.CategoryDefaultParagraph = Convert.ToInt32( SettingsCategoryDefaultParagraph.GetPropertyValue() );

         SettingsCustom.EntryDisplayColumns = Convert.ToInt32( SettingsTileColumns.GetPropertyValue() );
         SettingsCustom.EntryDefaultVisibility = Convert.ToInt32( SettingsTileDefaultVisible.GetPropertyValue() );
         SettingsCustom.EntryDefaultApplicable = Convert.ToInt32( SettingsTileDefaultApplicable.GetPropertyValue() );
         SettingsCustom.EntryDefaultMultiLine = Convert.ToInt32( SettingsTileDefaultMultiLine.GetPropertyValue() );

         // email settings --------------------

         Boolean.TryParse( SettingsEmailEnabled.Value, out blValue );
         // TryParse leaves blValue false when the value is not "true" or "false", so a previous
         // flag never carries over.
         SettingsCustom.EmailEnabled = blValue;

         SettingsCustom.EmailServer = SettingsEmailServer.Text;
         SettingsCustom.EmailPort = Convert.ToInt32( SettingsEmailPort.Text );
         SettingsCustom.EmailFrom = SettingsEmailFrom.Text;
         SettingsCustom.EmailUsername = SettingsEmailUsername.Text;
         SettingsCustom.EmailPassword = SettingsEmailPassword.Text;

         Boolean.TryParse( SettingsEmailSSL.Value, out blValue );
         SettingsCustom.EmailSSL = blValue;

         SettingsCustom.EmailCC = SettingsEmailCC.Text;
         SettingsCustom.EmailBCC = SettingsEmailBCC.Text;

         // company settings --------------------

         Int32.TryParse( SettingsCompanyLogoChanged.Text, out nIndex );
         
         // The logo is stored only when the request holds exactly one file and the client set the
         // changed flag to 1. A failed parse of the flag gives 0 and skips the upload.
         if ( this.Page.Request.Files.Count == 1 && nIndex == 1 )
         {
            // Loads the same company record that BuildSettings reads, then attaches the uploaded
            // file to it, using the CWA object from the session.
            var company = ( Company ) InstanceGet( DataContext.CONFIGURATION_COMPANY, "{00000000-0000-0000-0000-000000000000}" );
            company.SetFile( HttpContext.Current.Request.Files[ 0 ], ( CWA ) HttpContext.Current.Session[ "CWA" ] );

            // The stored file name decides whether the new logo can keep its name or must be
            // renamed.
            strFileName = company._FileName;

            // initially empty or null
            if ( string.IsNullOrEmpty( strFileName ) )
            {
               // With no stored name, the logo gets the "Attachment-<a>" name.
               strFileName = "Attachment-<a>";
            }
            // not naming-convention compatibe, delete and rename
            else if ( !strFileName.EndsWith( "-<a>" ) )
            {
               // A name such as "Logo.png" does not end in "-<a>", so the old "Logo" file is
               // deleted before the record is renamed to "Attachment-<a>". A name that already
               // ends in "-<a>" is kept as it is.
               company.DeleteFile( "Logo", strFileName );
               strFileName = "Attachment-<a>";
            }

            company.FileName = strFileName;
            // Stores the file under the "Logo" node and writes the final file name to
            // ServerPublic.
            DevUtils.SaveFile( company, "Logo" );
            ServerPublic.WriteLine( strFileName );
         }

         SettingsCustom.CompanyName = SettingsCompanyName.Text;
         SettingsCustom.CompanySlogan = SettingsCompanySlogan.Text;
         SettingsCustom.CompanyPhoneNumber = SettingsCompanyPhoneNumber.Text;
         SettingsCustom.CompanyEmailAddress = SettingsCompanyEmailAddress.Text;
         SettingsCustom.CompanyWebSiteUrl = SettingsCompanyWebSiteUrl.Text;
         SettingsCustom.CompanyMailingAddress = SettingsCompanyMailingAddress.Text;

         // nIndex is reused here. TryParse sets it to 0 when parsing fails, so "abc" is saved as a
         // size of 0 instead of raising an error.
         int.TryParse(SettingsImageWarning.GetPropertyValue(), out nIndex);
         SettingsCustom.ImageWarningSize = nIndex;

         int.TryParse(SettingsImageUpload.GetPropertyValue(), out nIndex);
         SettingsCustom.ImageUploadSize = nIndex;

         // publish settings --------------------

         int.TryParse(SettingsImageProject.GetPropertyValue(), out nIndex);
         SettingsCustom.ImageProjectEncoding = nIndex;

         int.TryParse(SettingsImageInline.GetPropertyValue(), out nIndex);
         SettingsCustom.ImageEntryEncoding = nIndex;

         int.TryParse(SettingsImageLong.GetPropertyValue(), out nIndex);
         SettingsCustom.ImageLongSide = nIndex;

         int.TryParse(SettingsImageShort.GetPropertyValue(), out nIndex);
         SettingsCustom.ImageShortSide = nIndex;

         // ValidateProperty receives the control, the property name and the current stored value,
         // and its result becomes the new value of each report property.
         SettingsCustom.ReportTemplate = ValidateProperty(SettingsPublishingTemplate, nameof(CustomSettings.ReportTemplate), SettingsCustom.ReportTemplate);
         SettingsCustom.ReportSummary = ValidateProperty(SettingsSummaryPlacement, nameof(CustomSettings.ReportSummary), SettingsCustom.ReportSummary);
         SettingsCustom.ReportCategoryBreaks = ValidateProperty(SettingsPublishingCategoryBreaks, nameof(CustomSettings.ReportCategoryBreaks), SettingsCustom.ReportCategoryBreaks);
         SettingsCustom.ReportCategoryAlternate = ValidateProperty(SettingsPublishingCategoryPlacement, nameof(CustomSettings.ReportCategoryAlternate), SettingsCustom.ReportCategoryAlternate);
         SettingsCustom.ReportCategoryTableAlign = ValidateProperty(SettingsPublishingCategoryTableAlign, nameof(CustomSettings.ReportCategoryTableAlign), SettingsCustom.ReportCategoryTableAlign);

         // Each report flag is parsed the same way. Anything other than a parsable boolean is
         // stored as false.
         Boolean.TryParse( SettingsPublishingIncludePages.GetPropertyValue(), out blValue );
         SettingsCustom.ReportPageNumbers = blValue;

         Boolean.TryParse( SettingsPublishingCover.GetPropertyValue(), out blValue );
         SettingsCustom.ReportCoverPage = blValue;

         Boolean.TryParse( SettingsPublishingEntryDisplayNotStarted.GetPropertyValue(), out blValue );
         SettingsCustom.ReportEntriesNotApplicable = blValue;

         Boolean.TryParse( SettingsFindingUseAppendix.GetPropertyValue(), out blValue );
         SettingsCustom.ReportFindingsSection = blValue;

         Boolean.TryParse( SettingsFindingAppendixIncludeTileText.GetPropertyValue(), out blValue );
         SettingsCustom.ReportInlineDescriptions = blValue;

         Boolean.TryParse( SettingsFindingInlineLinks.GetPropertyValue(), out blValue );
         SettingsCustom.ReportInlineFindingLinks = blValue;

         // TrimEnd removes only trailing whitespace; leading spaces in the finding texts are kept.
         SettingsCustom.FindingLevelA = SettingsFindingDescriptionA.Text.TrimEnd();
         SettingsCustom.FindingLevelB = SettingsFindingDescriptionB.Text.TrimEnd();
         SettingsCustom.FindingLevelC = SettingsFindingDescriptionC.Text.TrimEnd();

         Boolean.TryParse( SettingsPublishingReportUsePassword.GetPropertyValue(), out blValue );
         SettingsCustom.ReportUsePassword = blValue;

         // A blank password box keeps the stored report password. This pairs with BuildSettings,
         // which always empties both password boxes.
         if ( !String.IsNullOrEmpty( SettingsPublishingReportPassword.Text ) ) SettingsCustom.ReportPassword = SettingsPublishingReportPassword.Text;

         // rebuild inspector display on the client-side
         SettingsInspectorCount.Text = "0";

         // The inspector rows are replayed after the save values are read, so the client-side
         // inspector display is rebuilt with the same four-cell rule as in BuildSettings.
         foreach ( HtmlTableRow row in SettingsInspectorTable.Rows )
         {
            if ( row.Cells.Count == 4 ) SettingsInspectorAdd( ( HtmlTableCell ) row.Cells[ 0 ],
                                                              ( HtmlTableCell ) row.Cells[ 1 ],
                                                              ( HtmlTableCell ) row.Cells[ 2 ],
                                                              ( HtmlTableCell ) row.Cells[ 3 ] );
         }

         // save new settings
         MethodResponse.Serialize( objResponse, SettingsCustom.Save() );

         // refresh site master in case visuals settings has changed
         ( ( Common ) this.Page ).InstanceRefresh( DataContext.CONFIGURATION_CUSTOM, SettingsCustom.IDOrchid );

         // bring settings up-to-date on the JS level also
         this.Page.ClientScript.RegisterStartupScript( this.GetType(), "SettingsSyncCallback", "<script type='text/javascript'>SettingsSync();</script>" );

         // ================================================================================
         // organize response

         // also add AJAX notification of settings change
         objResponse.Function.Add( "var uCheckUpdateInterval = " + SettingsCustom.CheckUpdateInterval + ";" );
         // A C# bool prints as "True" or "False", so it is lowercased to produce a valid
         // JavaScript literal. Any of the three authentication flags being set makes it true.
         objResponse.Function.Add( "var uIsAuthenticationRequired = " + ( SettingsCustom.IsWindowsAuthentication == true || SettingsCustom.IsDatabaseAuthentication == true || SettingsCustom.IsGoogleAuthentication == true ).ToString().ToLower() + ";" );
         // These script statements are returned to the client, alongside the SettingsSync startup
         // script registered above.
         objResponse.Function.Add( "var uHtmlBodyFontSize = " + SettingsCustom.HtmlBodyFontSize + ";" );

         // Clears the client's change tracking and resets the navigator's save prompt after a
         // successful save.
         objResponse.Function.Add( "SettingsEraseChanges();" );
         objResponse.Function.Add( "_$NavigatorSetSavePromptReset();" );
      }
      catch
      {
         // Any exception in the try block, including those from the export and image branches,
         // ends here with this single generic message.
         objResponse.Success = false;
         objResponse.Text = "Settings could not be saved.";

         // Returns at once, so the success assignment below runs only when the try block finished
         // without an exception.
         return MessageResponse.Serialize( objResponse );
      }
         // ================================================================================
         // return values

         objResponse.Success = true;

         // Only the settings save reaches this point, and it always returns Success true.
         return MessageResponse.Serialize( objResponse );
      }
   }
}
