using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Configuration;
using System.Collections.Generic;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.DataAccess;
using FennoTia.Common;
using Directory = System.IO.Directory;

////////////////////////////////////////////////////////////////////////////////////////////////////

namespace FennoTia.WinApps.Support
{
	/// <summary>
	/// The service's settings. The intervals (in 15-minute steps), the backup folder and the naming
	/// order are the support_* columns of get_settings, read as the site's Settings reads them; the
	/// connection is made as the site's Operator.GetConnection makes it. The update server, the
	/// package password and the web application's folder come from the exe's config; the download
	/// folder sits beside the exe, where the Service Updater looks for it.
	/// </summary>
	internal sealed class Settings
	{
		internal static readonly string UpdateAddress = ConfigurationManager.AppSettings["Update:Address"] ?? "https://updates.example/Update/";
		internal static readonly string Password = ConfigurationManager.AppSettings["Update:Password"];

		internal readonly int AutoBackupInterval = 4;
		internal readonly int UpdateCheckInterval = 48;
		internal readonly List<FennoTia.Common.Properties> ProjectNamingOrder;
		internal readonly GALTAVO.Framework.WinApps.Version VersionCurrentApplication;
		internal readonly DirectoryInfo PathApplication;
		internal readonly DirectoryInfo PathBackup;
		internal readonly DirectoryInfo PathBackupDefault;
		internal readonly string PathDownload;
		internal readonly string PathPackageApplication;
		internal readonly string PathPackageService;
		internal readonly string PathExtracted;
		internal readonly string PathExtractedApplication;
		internal readonly string PathExtractedDatabase;

		private Settings(DataRow oRow)
		{
			string sBase = AppDomain.CurrentDomain.BaseDirectory;
			string sBackup = "";

			if(!oRow.IsNull())
			{
				this.AutoBackupInterval = oRow["support_auto_backup_interval_multiplier"].AsInteger(4);
				this.UpdateCheckInterval = oRow["support_update_check_interval_multiplier"].AsInteger(48);
				this.ProjectNamingOrder = ProjectHelper.GetNamingOrder(oRow["support_project_naming_order"].AsString(""));
				sBackup = oRow["support_auto_backup_path"].AsString("").Trim();
			}
			this.ProjectNamingOrder = ProjectHelper.GetNamingOrderDefault(this.ProjectNamingOrder);

			//the default backup folder is a sibling named "Backup" next to the application folder
			this.PathApplication = new DirectoryInfo(Path.Combine(sBase, ConfigurationManager.AppSettings["Application:Path"]));
			this.PathBackupDefault = new DirectoryInfo(Path.Combine(this.PathApplication.Parent.FullName, "Backup"));
			this.PathBackup = sBackup.IsEmpty() ? this.PathBackupDefault : new DirectoryInfo(sBackup);

			//the version of the site's library, as Operator.GetVersion gives it
			string sVersion = "0.0.0.0";
			try
			{
				sVersion = AssemblyName.GetAssemblyName(Path.Combine(this.PathApplication.FullName, "bin", "FennoTia.WebApps.dll")).Version.ToString();
			}
			catch
			{
			}
			this.VersionCurrentApplication = new GALTAVO.Framework.WinApps.Version(sVersion);

			this.PathDownload = Path.Combine(sBase, "Download");
			this.PathPackageApplication = Path.Combine(this.PathDownload, "Application.zip");
			this.PathPackageService = Path.Combine(this.PathDownload, "Service.zip");
			this.PathExtracted = Path.Combine(this.PathDownload, "Extracted");
			this.PathExtractedApplication = Path.Combine(this.PathExtracted, "Application");
			this.PathExtractedDatabase = Path.Combine(this.PathExtracted, "Database");
		}

		//**********************************************************************

		/// <summary>
		/// The settings, or null while the database gives none (no connection, no settings row). A
		/// forced update goes ahead on the site's defaults then.
		/// </summary>
		internal static Settings Retrieve(Program oProgram)
		{
			DbConnection oConnection;
			DataRow oRow = null;

			oConnection = Settings.OpenConnection();
			try
			{
				oRow = DataBase.GetDataTable(oConnection,DataBase.GetQuery("get_settings"),-1).Rows[0];
			}
			catch
			{
			}
			DataBase.CloseConnection(oConnection);

			try
			{
				return ((oRow.IsNull() && !oProgram.ForceUpdate) ? null : new Settings(oRow));
			}
			catch
			{
				return (null);
			}
		}

		/// <summary>
		/// The connection string "Database", with the password of "Database:Password" (encrypted) in
		/// place of {0} when it decrypts; null when no connection opens.
		/// </summary>
		internal static DbConnection OpenConnection()
		{
			string sConnection;
			string sPassword;
			string sDecrypted = null;

			try
			{
				sConnection = ConfigurationManager.ConnectionStrings["Database"].ConnectionString;
				sPassword = ConfigurationManager.AppSettings["Database:Password"];
				try
				{
					sDecrypted = Security.Decrypt(sPassword);
				}
				catch
				{
				}
				sConnection = sDecrypted.IsNullOrEmpty() ? sConnection : string.Format(sConnection,sDecrypted);

				return (SqlServer.OpenConnection(sConnection));
			}
			catch
			{
				return (null);
			}
		}

		/// <summary>
		/// Writes the project's export to the file as the site exports it: the data set with its
		/// schema, compressed and encrypted.
		/// </summary>
		internal static bool BackupProjectFile(FileInfo oInfo,DbConnection oConnection,int iProjectId)
		{
			ProjectExport oExport;
			MemoryStream oData;

			oExport = new ProjectExport(oConnection,iProjectId);
			if(oExport.HasError)
			{
				return (false);
			}

			try
			{
				oData = new MemoryStream();
				oExport.Data.WriteXml(oData,XmlWriteMode.WriteSchema);
				oData.Position = 0;
				using(FileStream oStream = oInfo.Create())
				{
					Security.GZip(oData,oStream);
				}
			}
			catch
			{
				return (false);
			}
			return (true);
		}

		//**********************************************************************

		internal bool CreateDirectory(FolderTypes eType)
		{
			try
			{
				Directory.CreateDirectory(this._GetPath(eType));
			}
			catch
			{
				return (false);
			}
			return (true);
		}

		/// <summary>
		/// Removes everything in the folder, as the Service Updater empties its download folder.
		/// </summary>
		internal bool EmptyDirectory(FolderTypes eType)
		{
			try
			{
				string sPath = this._GetPath(eType);

				foreach(string sFolder in Directory.GetDirectories(sPath))
				{
					Directory.Delete(sFolder,true);
				}
				foreach(string sFile in Directory.GetFiles(sPath))
				{
					File.Delete(sFile);
				}
			}
			catch
			{
				return (false);
			}
			return (true);
		}

		private string _GetPath(FolderTypes eType)
		{
			switch(eType)
			{
				case FolderTypes.Application:
					return (this.PathApplication.FullName);
				case FolderTypes.Backup:
					return (this.PathBackup.FullName);
				case FolderTypes.BackupDefault:
					return (this.PathBackupDefault.FullName);
				default:
					return (this.PathDownload);
			}
		}
	}
}
