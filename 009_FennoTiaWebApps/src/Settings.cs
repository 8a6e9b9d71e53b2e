/*
 * Loads application settings from the three result sets of one query (a settings row, inspector
 * rows and entry-label rows) and exposes them as read-only fields. Load runs the query and hands
 * whatever tables it got to the private constructor. The field initializers supply defaults that
 * stay in force when the settings row is missing. Text columns fall back to empty strings and are
 * mostly trimmed, some integers fall back to fixed values, and enum columns fall back to a named
 * member when the cast fails. Inspectors are indexed both by key and by id, and entry labels are
 * keyed by the Properties value of their tile id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using FennoTia.Common;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.DataAccess;

namespace FennoTia.WebApps
{
	public sealed class Settings
	{
		/// <summary>
		/// Read from a multiplier column; the values grow in step with the named intervals
		/// (EveryHour 4, EveryThreeHours 12), and Never is zero.
		/// </summary>
		public enum UpdateIntervals
		{
			Never            =  0,
			EveryHour        =  4,
			EveryThreeHours  = 12,
			EverySixHours    = 24,
			EveryTwelveHours = 48
		}

		/// <summary>
		/// Uses the same scheme as UpdateIntervals, with EveryHalfHour at 2 and EveryHour at 4.
		/// </summary>
		public enum BackupIntervals
		{
			Never            =  0,
			EveryHalfHour    =  2,
			EveryHour        =  4,
			EveryTwoHours    =  8,
			EveryFourHours   = 16,
			EveryEightHours  = 32,
			EveryTwelveHours = 48
		}

		public enum LogoPositions
		{
			TextOnly         =  0,
			LogoOnly,
			AboveText,
			BelowText,
			LeftOfText,
			RightOfText
		}

		public enum SummaryPositions
		{
			NaturalFlow      =  0,
			BeforePhotos,
			AtEnd
		}

		public enum CategoryPositions
		{
			InBodyOnly       =  0,
			InHeaderOnly,
			InBodyAndHeader
		}
		/// <summary>
		/// Unlike the other enums this one starts at 1, so a stored 0 is not a named member.
		/// </summary>
		public enum ImagePublishing
		{
			AppendixOnly     =  1,
			InlineOnly            ,
			InlineAndAppendix
		}

		public readonly bool                   RequiresAuthentication;
		public readonly int                    SessionTimeout;
		/// <summary>
		/// The constructor overwrites these initializers only inside its row branch, so they are
		/// the values kept when no settings row is read.
		/// </summary>
		public readonly int                    FontSize              = 12;
		public readonly int                    CategoryRows          =  1;
		public readonly bool                   CategoryDefaultVisible=  true;
		public readonly bool                   CategoryDefaultParagraph= true;
		public readonly int                    TileColumns           =  6;
		public readonly bool                   TileDefaultVisible    =  true;
		public readonly bool                   TileDefaultApplicable =  true;
		public readonly bool                   TileDefaultMultiLine  =  true;

		public readonly bool                   EmailEnabled;
		public readonly string                 EmailServer           = "";
		public readonly int                    EmailPort             = 25;
		public readonly bool                   EmailUseSSL;
		public readonly string                 EmailUsername         = "";
		public readonly string                 EmailPassword         = "";
		public readonly string                 EmailFromAddress      = "";
		public readonly string                 EmailCcAddress        = "";
		public readonly string                 EmailBccAddress       = "";

		public readonly string                 CompanyName;
		public readonly string                 CompanySlogan;
		public readonly byte[]                 CompanyLogo;
		public readonly string                 CompanyLogoMimeType;
		public readonly string                 CompanyLogoExtension;
		public readonly LogoPositions          CompanyLogoPosition;
		public readonly string                 CompanyPhoneNumber;
		public readonly string                 CompanyEmailAddress;
		public readonly string                 CompanyMailingAddress;
		public readonly string                 CompanyWebAddress;

		public readonly int                    ImageMaximumLong      =1200;
		public readonly int                    ImageMaximumShort     = 900;
		public readonly int                    ImageMaximumImportMB  = 100;
		public readonly int                    ImageMaximumWarningMB =  10;
		public readonly bool                   ImagePublishProject   = true;
		public readonly ImagePublishing        ImagePublishInline    = ImagePublishing.InlineOnly;

		public readonly string                 PublishTemplate       = "Left_Min";
		public readonly bool                   PublishIncludeCoverPage = true;
		public readonly bool                   PublishIncludeTitlePage = true;
		public readonly bool                   PublishCategoryBreakBefore;
		public readonly bool                   PublishCategoryTableLabelsRight;
		public readonly bool                   PublishEntryDisplayNotStarted;
		public readonly SummaryPositions       PublishSummaryPlacement = SummaryPositions.BeforePhotos;
		public readonly CategoryPositions      PublishCategoryPlacement= CategoryPositions.InHeaderOnly;
		public readonly bool                   PublishFindingInlineLinks = true;
		public readonly bool                   PublishFindingUseAppendix;
		public readonly bool                   PublishFindingIncludeTileText;
		public readonly string                 PublishReportPassword;
		/// <summary>
		/// True when a report password is set; a value that is empty after trimming means no
		/// protection.
		/// </summary>
		public bool IsReportProtected          { get { return ! PublishReportPassword.IsNullOrEmpty(); } }

		public readonly UpdateIntervals        SupportUpdateCheckInterval = UpdateIntervals.EveryTwelveHours;
		public readonly BackupIntervals        SupportAutoBackupInterval  = BackupIntervals.EveryHour;
		public readonly string                 SupportAutoBackupPath      = "";
		/// <summary>
		/// Holds whatever the row branch set, or stays null with no row, and is then always
		/// replaced by the result of ProjectHelper.GetNamingOrderDefault.
		/// </summary>
		public readonly List<Properties>       SupportProjectNamingOrder;

		/// <summary>
		/// Holds the labels for findings A, B and C; the constructor seeds fixed labels, and a
		/// settings row replaces them.
		/// </summary>
		public readonly StringDictionary       Findings                   = new StringDictionary();
		public readonly Dictionary<Properties, string> ProjectProperties    = new Dictionary<Properties, string>();
		/// <summary>
		/// Inspectors is keyed by inspector key, and InspectorIds maps id to key in ascending id
		/// order; both are filled from the same rows.
		/// </summary>
		public readonly Dictionary<string, Inspector>  Inspectors           = new Dictionary<string, Inspector>();
		public readonly SortedDictionary<int, string>  InspectorIds         = new SortedDictionary<int, string>();

		private Settings( DataRow oRow, DataTable oInspectors, DataTable oEntries )
		{
			// These labels remain only when no settings row is present.
			Findings["A"] = "Safety Deficiencies";
			Findings["B"] = "Other Deficiencies Requiring Attention";
			Findings["C"] = "Surveyor's Notes & Observations";

			// With a null row every field keeps its initializer, so a missing settings table still
			// yields usable defaults.
			if( ! oRow.IsNull() )
			{
				// Columns cast directly must hold non-null values of that type; only the columns
				// read through AsString or AsInteger have fallbacks.
				RequiresAuthentication         = (bool) oRow["interface_requires_authentication"];
				SessionTimeout                 = (int)  oRow["interface_session_timeout"];
				FontSize                       = (int)  oRow["interface_font_size"];
				CategoryRows                   = (int)  oRow["interface_category_rows"];
				CategoryDefaultVisible         = (bool) oRow["interface_category_default_visible"];
				CategoryDefaultParagraph       = (bool) oRow["interface_category_default_paragraph"];
				TileColumns                    = (int)  oRow["interface_tile_columns"];
				TileDefaultVisible             = (bool) oRow["interface_tile_default_visible"];
				TileDefaultApplicable          = (bool) oRow["interface_tile_default_applicable"];
				TileDefaultMultiLine           = (bool) oRow["interface_tile_default_multi_line"];
				
				EmailEnabled                   = (bool) oRow["email_enabled"];
				EmailServer                    =		        oRow["email_server"      ].AsString(         "");
				EmailPort                      =        	oRow["email_port"        ].AsInteger(          25);
				// Out-of-range ports fall back to 25: a stored 70000 or -1 becomes 25, while 0 is
				// kept.
				EmailPort                      = EmailPort < 0 || EmailPort > 65535 ? 25 : EmailPort;
				EmailUseSSL                    = (bool) oRow["email_use_ssl"];
				EmailUsername                  =        	oRow["email_username"    ].AsString(         "").Trim();
				EmailPassword                  =        	oRow["email_password"    ].AsString(         "").Trim();
				EmailFromAddress               =        	oRow["email_from_address"].AsString(         "").Trim();
				EmailCcAddress                 =        	oRow["email_cc_address"  ].AsString(         "").Trim();
				EmailBccAddress                =        	oRow["email_bcc_address" ].AsString(         "").Trim();

				CompanyName                    =        	oRow["organization_name"          ].AsString( "").Trim();
				CompanySlogan                  =        	oRow["organization_slogan"        ].AsString( "").Trim();
				// DBNull leaves the logo null; any other value must be a byte array.
				CompanyLogo                    = oRow["organization_logo"] == DBNull.Value ? null : (byte[]) oRow["organization_logo"];
				CompanyLogoMimeType            =        	oRow["organization_logo_mime_type"].AsString( "").Trim();
				CompanyLogoExtension           =        	oRow["organization_logo_extension"].AsString( "").Trim();
				CompanyPhoneNumber             =        	oRow["organization_phone_number"  ].AsString( "").Trim();
				CompanyEmailAddress            =        	oRow["organization_email_address" ].AsString( "").Trim();
				CompanyMailingAddress          =        	oRow["organization_mailing_address"].AsString("").Trim();
				CompanyWebAddress              =        	oRow["organization_web_address"   ].AsString( "").Trim();
				
				ImageMaximumWarningMB          =        	oRow["attachments_import_warning_size_MB"        ].AsInteger(    10);
				ImageMaximumImportMB           = 					oRow["attachments_import_total_size_MB"          ].AsInteger(   100);
				ImagePublishProject            = (bool)       oRow["attachments_image_default_publish_state_project"];
				ImageMaximumLong               =        	oRow["attachments_image_maximum_long"            ].AsInteger(  1200);
				ImageMaximumShort              =        	oRow["attachments_image_maximum_short"           ].AsInteger(   800);

				// An empty or whitespace-only template name falls back to "Left_Min".
				PublishTemplate                =        	oRow["publishing_template"               ].AsString("").Trim().IfEmpty( "Left_Min");
				PublishIncludeCoverPage        = (bool)       oRow["publishing_include_cover_page"];
				PublishIncludeTitlePage        = (bool)       oRow["publishing_include_title_page"];
				PublishCategoryBreakBefore     = (bool)       oRow["publishing_category_force_page_breaks"];
				PublishCategoryTableLabelsRight= (bool)       oRow["publishing_category_table_labels_align_right"];
				PublishEntryDisplayNotStarted  = (bool)       oRow["publishing_entry_display_not_started"];
				PublishFindingUseAppendix      = (bool)       oRow["publishing_finding_use_appendix"];
				PublishFindingIncludeTileText  = (bool)       oRow["publishing_finding_appendix_include_tile_text"];
				PublishFindingInlineLinks      = (bool)       oRow["publishing_finding_inline_links"];
				// These replace the seeded labels even when the stored text is empty.
				Findings["A"]                  =        	oRow["publishing_finding_description_a"  ].AsString("").Trim();
				Findings["B"]                  =        	oRow["publishing_finding_description_b"  ].AsString("").Trim();
				Findings["C"]                  =        	oRow["publishing_finding_description_c"  ].AsString("").Trim();
				PublishReportPassword          =        	oRow["publishing_report_password"        ].AsString("").Trim();

				SupportAutoBackupPath          =        	oRow["support_auto_backup_path"          ].AsString("").Trim();
				// The naming order is parsed from a text column here and normalized after the row
				// branch.
				SupportProjectNamingOrder      = ProjectHelper.GetNamingOrder( oRow["support_project_naming_order"].AsString("") );

				// Enum.ToObject accepts any integer, including ones with no named member, so these
				// catches take over only when the column is not an int, such as DBNull; each
				// fallback matches the field's initializer.
				try{ CompanyLogoPosition       = (LogoPositions) Enum.ToObject(typeof(LogoPositions), (int) oRow["publishing_cover_text_logo_placement"]); }
				catch{ CompanyLogoPosition     = LogoPositions.TextOnly; }
				try{ ImagePublishInline        = (ImagePublishing) Enum.ToObject(typeof(ImagePublishing), (int) oRow["attachments_image_default_publish_state_inline"]); }
				catch{ ImagePublishInline      = ImagePublishing.InlineOnly; }
				try{ PublishCategoryPlacement  = (CategoryPositions) Enum.ToObject(typeof(CategoryPositions), (int) oRow["publishing_category_placement"]); }
				catch{ PublishCategoryPlacement= CategoryPositions.InHeaderOnly; }
				try{ PublishSummaryPlacement   = (SummaryPositions) Enum.ToObject(typeof(SummaryPositions), (int) oRow["publishing_summary_placement"]); }
				catch{ PublishSummaryPlacement = SummaryPositions.BeforePhotos; }
				try{ SupportUpdateCheckInterval= (UpdateIntervals) Enum.ToObject(typeof(UpdateIntervals), (int) oRow["support_update_check_interval_multiplier"]); }
				catch{ SupportUpdateCheckInterval = UpdateIntervals.EveryTwelveHours; }
				try{ SupportAutoBackupInterval = (BackupIntervals) Enum.ToObject(typeof(BackupIntervals), (int) oRow["support_auto_backup_interval_multiplier"]); }
				catch{ SupportAutoBackupInterval= BackupIntervals.EveryHour; }
			}
			
			// Runs whether or not a row was read, so the default helper may receive a null list.
			SupportProjectNamingOrder = ProjectHelper.GetNamingOrderDefault( SupportProjectNamingOrder );

			if( ! oInspectors.IsNull() )
			{
				Inspector oInspector;
				// Dictionary.Add and SortedDictionary.Add throw on a repeated key, so inspector
				// ids and keys must each be unique across the rows.
				foreach( DataRow oRowInspector in oInspectors.Rows )
				{
					oInspector = new Inspector( oRowInspector );
					InspectorIds.Add( oInspector.Id, oInspector.Key );
					Inspectors.Add( oInspector.Key, oInspector );
				}
			}

			// A null entries table leaves ProjectProperties empty.
			if( oEntries.IsNull() ) return;
			Properties oProperty;
			int        iTileId;
			string     sEntryLabel;
			foreach( DataRow oRow2 in oEntries.Rows)
			{
				iTileId     = (int)    oRow2["tile_id"   ];
				// Each tile id is taken as a Properties value; a tile id repeated in the table
				// makes Add throw.
				oProperty   = (Properties) Enum.ToObject( typeof(Properties), iTileId );
				sEntryLabel =           oRow2["entry_label"].AsString("");
				ProjectProperties.Add( oProperty, sEntryLabel );
			}
		}

		public static Settings Load( DbConnection oConnection )
		{
			// The one query returns three result sets, which are read below in order: settings,
			// inspectors, entries.
			string    sQuery         = DataBase.GetQuery("get_settings");
			DbDataReader   oDataReader    = null;
			DataTable oTableSettings = null;
			DataTable oTableInspector= null;
			DataTable oTableEntries  = null;
			DataRow   oRow           = null;
			try
			{
				oDataReader    = DataBase.OpenDataReader( oConnection, sQuery, -1 );
				oTableSettings = DataBase.GetDataTable(     "Table",   oDataReader );
				oTableInspector= DataBase.GetDataTable(     "Table",   oDataReader );
				oTableEntries  = DataBase.GetDataTable(     "Table",   oDataReader );
				// Only the first settings row is used; an empty or null table gives a null row and
				// therefore the defaults.
				oRow           = oTableSettings.IsNull() || oTableSettings.Rows.Count == 0 ? null : oTableSettings.Rows[0];
			}
			catch(Exception){}
			// This call sits outside the try, so the reader is closed on both paths, including
			// when it was never opened.
			DataBase.CloseDataReader(  oDataReader );
			
			return new Settings( oRow, oTableInspector, oTableEntries );
		}
	}
}
