/*
 * Runs as a hidden, single-instance Windows Forms updater. A one-shot timer periodically backs up
 * project files from the database and asks a web address for newer application and service
 * versions. Each tick is marshalled to the UI thread, where _TimerTrigger reads settings and
 * advances the backup and update-check counters. It then either shows the form so the user can
 * confirm an update, or re-arms the timer through _TimerSetNextInterval. An accepted update
 * downloads and extracts a zip package, stops the web service, ensures the database service runs,
 * executes SQL scripts, copies application files and restarts the web service, while _AppState
 * keeps ticks from starting while other work is pending.
 */
using System;
using System.IO;
using System.Net;
using System.Data.Common;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WinApps;
using GALTAVO.Framework.DataAccess;
using FennoTia.Common;
using Directory = System.IO.Directory;

////////////////////////////////////////////////////////////////////////////////////////////////////

namespace FennoTia.WinApps.Support
{
	public class Program : WinApp
	{

	#region private variables

		private Label LabelCurrent;
		private Label ValueCurrent;
		private Label LabelAvailable;
		private Label ValueAvailable;
		private GroupBox GroupApplication;
		private GroupBox GroupProgress;
		private Button ButtonNotes;
		private Button ButtonCancel;
		private Button ButtonUpdate;
		private TextBox ValueProgress;
		private Button ButtonTryAgain;
		private Button ButtonClose;
	#endregion

	#region private variables

		/// <summary>
		/// Idle lets a tick proceed, Working covers a tick or an update in progress, and Waiting
		/// covers the time the form is shown for a user choice.
		/// </summary>
		private AppStates _AppState;
		private Settings _Settings;
		private System.Timers.Timer _Timer;
		/// <summary>
		/// Ticks counted since the last successful backup, compared against the configured
		/// AutoBackupInterval.
		/// </summary>
		private int _AutoBackupCount;
		/// <summary>
		/// Ticks counted since the last update check, compared against the configured
		/// UpdateCheckInterval.
		/// </summary>
		private int _UpdateCheckCount;
		/// <summary>
		/// Used with Invoke so the timer thread runs _TimerTrigger on the UI thread.
		/// </summary>
		private _VoidDelegate _TimerTriggerDelegate;
		/// <summary>
		/// True until the first tick; it makes that tick check for updates at once and keeps the
		/// forced-exit and service-update paths from running before any check.
		/// </summary>
		private bool _InitialRun;
		private bool _ForceUpdate;
		/// <summary>
		/// Filled per database row by _GetProjectValues and read right after by _BackupProjects,
		/// together with _ProjectId and _ProjectDate.
		/// </summary>
		private Dictionary<FennoTia.Common.Properties,string> _ProjectValues;
		private int _ProjectId;
		private DateTime _ProjectDate;
		private GALTAVO.Framework.WinApps.Version _VersionAvailableApplication;
		private GALTAVO.Framework.WinApps.Version _VersionAvailableService;
	#endregion
	
	#region entry

		//**********************************************************************

		[System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.None, ExactSpelling = false, EntryPoint = "HideCaret")]
		private static extern bool HideCaret(IntPtr hWnd);

		[STAThread]
		//Main(), DESIGNATED ENTRY POINT.

		public static void Main(string[] sArguments)
		{
			string sArgument;
			bool bForce;


			// Only a single argument counts, compared in lower case, so "/F" turns on force mode
			// while two arguments of any kind leave it off.
			sArgument = ((sArguments.Length == 1) ? sArguments[0] : "").ToLower();
			bForce = ((sArgument.Equals("-f")) || (sArgument.Equals("/f")));

			Application.Run(new Program(bForce));
		}

		//**********************************************************************

		#endregion

	#region initialization

		//**********************************************************************
		//constructor

		private Program(bool bForce) : base(MultiInstanceBehaviors.Block)
		{
			// The base constructor blocks a second instance, which exits without building the form
			// or the timer.
			if(this.AllowInstanceToRun)
			{
				this._Initialize(bForce);
			}
			else
			{
				// base.Exit is called directly because this class overrides Exit with an empty
				// method.
				base.Exit(null,null);
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Program));
			this.LabelCurrent = new System.Windows.Forms.Label();
			this.ValueCurrent = new System.Windows.Forms.Label();
			this.LabelAvailable = new System.Windows.Forms.Label();
			this.ValueAvailable = new System.Windows.Forms.Label();
			this.GroupApplication = new System.Windows.Forms.GroupBox();
			this.ButtonNotes = new System.Windows.Forms.Button();
			this.GroupProgress = new System.Windows.Forms.GroupBox();
			this.ValueProgress = new System.Windows.Forms.TextBox();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonUpdate = new System.Windows.Forms.Button();
			this.ButtonClose = new System.Windows.Forms.Button();
			this.ButtonTryAgain = new System.Windows.Forms.Button();
			this.GroupApplication.SuspendLayout();
			this.GroupProgress.SuspendLayout();
			this.SuspendLayout();
			this.LabelCurrent.Location = new System.Drawing.Point(10, 25);
			this.LabelCurrent.Name = "LabelCurrent";
			this.LabelCurrent.Size = new System.Drawing.Size(100, 15);
			this.LabelCurrent.TabIndex = 0;
			this.LabelCurrent.Text = "Current Version:";
			this.LabelCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ValueCurrent.Location = new System.Drawing.Point(110, 25);
			this.ValueCurrent.Name = "ValueCurrent";
			this.ValueCurrent.Size = new System.Drawing.Size(50, 15);
			this.ValueCurrent.TabIndex = 0;
			this.ValueCurrent.Text = "0.0.0.0";
			this.ValueCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LabelAvailable.Location = new System.Drawing.Point(10, 45);
			this.LabelAvailable.Name = "LabelAvailable";
			this.LabelAvailable.Size = new System.Drawing.Size(100, 15);
			this.LabelAvailable.TabIndex = 0;
			this.LabelAvailable.Text = "Available Version:";
			this.LabelAvailable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ValueAvailable.Location = new System.Drawing.Point(110, 45);
			this.ValueAvailable.Name = "ValueAvailable";
			this.ValueAvailable.Size = new System.Drawing.Size(50, 15);
			this.ValueAvailable.TabIndex = 0;
			this.ValueAvailable.Text = "0.0.0.0";
			this.ValueAvailable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.GroupApplication.Controls.Add(this.LabelCurrent);
			this.GroupApplication.Controls.Add(this.ValueCurrent);
			this.GroupApplication.Controls.Add(this.ValueAvailable);
			this.GroupApplication.Controls.Add(this.LabelAvailable);
			this.GroupApplication.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.GroupApplication.Location = new System.Drawing.Point(15, 15);
			this.GroupApplication.Name = "GroupApplication";
			this.GroupApplication.Size = new System.Drawing.Size(180, 80);
			this.GroupApplication.TabIndex = 0;
			this.GroupApplication.TabStop = false;
			this.GroupApplication.Text = "Application";
			this.ButtonNotes.Location = new System.Drawing.Point(15, 110);
			this.ButtonNotes.Name = "ButtonNotes";
			this.ButtonNotes.Size = new System.Drawing.Size(110, 25);
			this.ButtonNotes.TabIndex = 1;
			this.ButtonNotes.Text = "Release Notes";
			this.ButtonNotes.UseVisualStyleBackColor = true;
			this.ButtonNotes.Click += new System.EventHandler(this._ButtonNotesClick);
			this.GroupProgress.Controls.Add(this.ValueProgress);
			this.GroupProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.GroupProgress.Location = new System.Drawing.Point(210, 15);
			this.GroupProgress.Name = "GroupProgress";
			this.GroupProgress.Padding = new System.Windows.Forms.Padding(10, 5, 10, 10);
			this.GroupProgress.Size = new System.Drawing.Size(235, 80);
			this.GroupProgress.TabIndex = 0;
			this.GroupProgress.TabStop = false;
			this.GroupProgress.Text = "Progress";
			this.ValueProgress.BackColor = System.Drawing.SystemColors.Window;
			this.ValueProgress.CausesValidation = false;
			this.ValueProgress.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.ValueProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ValueProgress.Location = new System.Drawing.Point(10, 18);
			this.ValueProgress.Multiline = true;
			this.ValueProgress.Name = "ValueProgress";
			this.ValueProgress.ReadOnly = true;
			this.ValueProgress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ValueProgress.Size = new System.Drawing.Size(215, 52);
			this.ValueProgress.TabIndex = 0;
			this.ButtonCancel.Location = new System.Drawing.Point(210, 110);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(110, 25);
			this.ButtonCancel.TabIndex = 2;
			this.ButtonCancel.Text = "Cancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this._ButtonCancelClick);
			this.ButtonUpdate.Location = new System.Drawing.Point(335, 110);
			this.ButtonUpdate.Name = "ButtonUpdate";
			this.ButtonUpdate.Size = new System.Drawing.Size(110, 25);
			this.ButtonUpdate.TabIndex = 3;
			this.ButtonUpdate.Text = "Update";
			this.ButtonUpdate.UseVisualStyleBackColor = true;
			this.ButtonUpdate.Click += new System.EventHandler(this._ButtonUpdateClick);
			this.ButtonClose.Location = new System.Drawing.Point(335, 110);
			this.ButtonClose.Name = "ButtonClose";
			this.ButtonClose.Size = new System.Drawing.Size(110, 25);
			this.ButtonClose.TabIndex = 4;
			this.ButtonClose.Text = "Close";
			this.ButtonClose.UseVisualStyleBackColor = true;
			this.ButtonClose.Click += new System.EventHandler(this._ButtonCancelClick);
			this.ButtonTryAgain.Location = new System.Drawing.Point(210, 110);
			this.ButtonTryAgain.Name = "ButtonTryAgain";
			this.ButtonTryAgain.Size = new System.Drawing.Size(110, 25);
			this.ButtonTryAgain.TabIndex = 5;
			this.ButtonTryAgain.Text = "Try Again";
			this.ButtonTryAgain.UseVisualStyleBackColor = true;
			this.ButtonTryAgain.Click += new System.EventHandler(this._ButtonUpdateClick);
			this.CausesValidation = false;
			this.ClientSize = new System.Drawing.Size(460, 148);
			this.Controls.Add(this.ButtonTryAgain);
			this.Controls.Add(this.ButtonClose);
			this.Controls.Add(this.ButtonUpdate);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.GroupProgress);
			this.Controls.Add(this.ButtonNotes);
			this.Controls.Add(this.GroupApplication);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Program";
			this.Opacity = 0D;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FennoTia Updater ";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._FormClosing);
			this.Shown += new System.EventHandler(this._FormDisplayed);
			this.GroupApplication.ResumeLayout(false);
			this.GroupProgress.ResumeLayout(false);
			this.GroupProgress.PerformLayout();
			this.ResumeLayout(false);
		}

		//**********************************************************************

		internal bool ForceUpdate
		{
			get
			{
				return (this._ForceUpdate);
			}
		}

		private void _Initialize(bool bForce)
		{
			this._ForceUpdate = bForce;
			this._TimerTriggerDelegate = new _VoidDelegate(this._TimerTrigger);

			this._AppState = AppStates.Idle;
			this._AutoBackupCount = 0;
			this._UpdateCheckCount = 0;
			this._InitialRun = true;


			this._Timer = new System.Timers.Timer();
			// A one-shot timer fires once per Start, so ticks never overlap; _TimerSetNextInterval
			// restarts it after each pass.
			this._Timer.AutoReset = false;
			this._Timer.Enabled = false;
			// The first tick comes two minutes after the timer starts, or one second in force
			// mode; _TimerElapsed widens later waits to fifteen minutes.
			this._Timer.Interval = this._GetMilliseconds(2);
			this._Timer.Elapsed += new ElapsedEventHandler(this._TimerElapsed);
			this._Container.Add(this._Timer);

			this.InitializeComponent();
			// The form title ends with this assembly's version string.
			this.Text += this._AssemblyInfo.VersionString;
		}

		protected override void PreDispose()
		{
			if(!this._Timer.IsNull())
			{
				this._Timer.Stop();
				this._Timer.Close();
			}
		}

		/// <summary>
		/// Calls through this override do nothing; this class ends the process only through
		/// base.Exit.
		/// </summary>
		protected override void Exit(object sender = null,EventArgs e = null)
		{
			return;
		}

		//**********************************************************************

		#endregion

	#region methods

		private void _TimerSetNextInterval(bool bHide = true)
		{
			// In force mode, any pass after the first tick hides the form, launches the service
			// updater without the restart flag and exits.
			if((!this._InitialRun) && (this._ForceUpdate))
			{
				this.Hide();
				this._UpdateService(false);
				base.Exit(null,null);
				return;
			}

			// bHide is false only after an update attempt, so the result buttons stay visible
			// while the timer resumes.
			if(bHide)
			{
				this.Hide();
				// After the first tick, a launched service updater ends this process; otherwise
				// the timer is re-armed.
				if((!this._InitialRun) && (this._UpdateService(true)))
				{
					base.Exit(null,null);
					return;
				}
			}

			this._AppState = AppStates.Idle;
			this.FlushMemory();
			// Restarts the one-shot timer with whatever interval it currently holds.
			this._Timer.Start();
		}

		private void _TimerTrigger()
		{
			bool bInitial;

			// The flag is captured before it is cleared so this first tick can still force an
			// update check below.
			bInitial = this._InitialRun;
			this._InitialRun = false;

			// A tick that arrives while the form waits for the user or work is running does
			// nothing.
			if(this._AppState != AppStates.Idle)
			{
				return;
			}
			this._AppState = AppStates.Working;

			this._Settings = Settings.Retrieve(this);
			if(this._Settings.IsNull())
			{
				// Without settings, nothing is attempted and the timer is simply re-armed for the
				// next tick.
				this._TimerSetNextInterval();
				return;
			}

			{//auto backup
				int iProposedCount;

				// With AutoBackupInterval 4, ticks store 1, 2 and 3; the fourth proposes 4, runs
				// the backup and resets to 0 only on success, so a failed backup retries on every
				// later tick.
				iProposedCount = (this._AutoBackupCount + 1);

				// An interval of 0 disables automatic backups.
				if(this._Settings.AutoBackupInterval == 0)
				{
					this._AutoBackupCount = 0;
				}
				else if(iProposedCount >= this._Settings.AutoBackupInterval)
				{
					if(this._BackupProjects())
					{
						this._AutoBackupCount = 0;
					}
				}
				else
				{
					this._AutoBackupCount = iProposedCount;
				}
			}

			{//auto update
				int iProposedCount;

				iProposedCount = (this._UpdateCheckCount + 1);

				if(this._Settings.UpdateCheckInterval == 0)
				{
					this._UpdateCheckCount = 0;
				}
				else if((bInitial) || (iProposedCount >= this._Settings.UpdateCheckInterval))
				{
					this._UpdateCheckCount = 0;
					if(this._UpdateCheck())
					{
						// When the form is shown, the timer is not re-armed here; it restarts
						// through the Cancel, Close or window-close handlers.
						return;
					}
				}
				else
				{
					this._UpdateCheckCount = iProposedCount;
				}
			}

			this._TimerSetNextInterval();
		}

		//**********************************************************************

		internal void Log(string sMessage)
		{
			// A newline is added only between entries, never before the first.
			if(this.ValueProgress.TextLength > 0)
			{
				this.ValueProgress.AppendText(Environment.NewLine);
			}
			this.ValueProgress.AppendText(sMessage);
			// HideCaret is a user32 call, made only on NT platforms, that hides the blinking caret
			// in the read-only log box.
			if(Environment.OSVersion.Platform.Equals(PlatformID.Win32NT))
			{
				Program.HideCaret(this.ValueProgress.Handle);
			}
		}

		//**********************************************************************

		private int _GetMilliseconds(int iMinutes)
		{
			// Force mode ignores the minutes and always uses one second; otherwise 15 gives 900000
			// milliseconds.
			if(this._ForceUpdate)
			{
				return (1 * 1000);
			}
			return (iMinutes * 1000 * 60);
		}

		private void _TimerElapsed(object sender,EventArgs e)
		{
			// The interval changes only after the first elapse, so the second and later waits are
			// fifteen minutes.
			if(this._InitialRun)
			{
				this._Timer.Interval = this._GetMilliseconds(15);
			}

			// Invoke blocks the timer thread until _TimerTrigger finishes on the UI thread.
			this.Invoke(this._TimerTriggerDelegate);
		}

		//**********************************************************************

		private void _ButtonNotesClick(object sender,EventArgs e)
		{
			// Opens the update address with the system's default handler.
			Process.Start(Settings.UpdateAddress);
		}

		/// <summary>
		/// Both Cancel and Close are wired here; the timer re-arms after hiding, which can also
		/// launch the service updater.
		/// </summary>
		private void _ButtonCancelClick(object sender,EventArgs e)
		{
			this._TimerSetNextInterval();
		}

		private void _ButtonUpdateClick(object sender,EventArgs e)
		{
			bool bResult;

			bResult = this._UpdateApplication();

			this.Log("UPDATE " + (bResult ? "SUCCESSFUL" : "FAILED") + ".");

			// Close is always offered; Try Again appears only after a failure and reruns this same
			// handler.
			this.ButtonClose.Visible = true;
			this.ButtonTryAgain.Visible = (!bResult);

			// In force mode the timer is not restarted, so the process ends when the user presses
			// Close.
			if(!this._ForceUpdate)
			{
				this._TimerSetNextInterval(false);
			}
		}

		private void _FormDisplayed(object sender,EventArgs e)
		{
			// The form starts with Opacity 0; it is hidden and the timer started before opacity is
			// restored, so the first display is not seen.
			this._TimerSetNextInterval();
			this.Opacity = 1;
		}

		private void _FormClosing(object sender,FormClosingEventArgs e)
		{
			// Closes not started by the user, such as a system shutdown, end the process.
			if(e.CloseReason != CloseReason.UserClosing)
			{
				this.Hide();
				base.Exit(null,null);
				return;
			}

			// A user close only hides the form; it is ignored during an update and otherwise
			// re-arms the timer.
			e.Cancel = true;
			if(this._AppState == AppStates.Working)
			{
				return;
			}

			this._TimerSetNextInterval();
		}

		//**********************************************************************

		private bool _BackupProjects()
		{
			DirectoryInfo oBackupPath;
			DbConnection oConnection;
			System.Data.DataTable oTable;
			string sProjectName;
			string sFileName;
			string sPath;
			FileInfo oInfo;


			// The default backup folder is used when the configured one cannot be created; if
			// neither can be created, the backup fails.
			oBackupPath = this._Settings.PathBackup;
			if(this._Settings.CreateDirectory(FolderTypes.Backup) == false)
			{
				oBackupPath = this._Settings.PathBackupDefault;
				if(this._Settings.CreateDirectory(FolderTypes.BackupDefault) == false)
				{
					return (false);
				}
			}


			oConnection = Settings.OpenConnection();
			if(oConnection.IsNull())
			{
				return (false);
			}


			oTable = null;
			try
			{
				// Query errors are swallowed and leave the table null, which is handled below.
				oTable = DataBase.GetDataTable(oConnection,"get_projects_support",-1);
			}
			catch
			{
			}

			if(oTable.IsNull())
			{
				DataBase.CloseConnection(oConnection);
				return (false);
			}


			foreach(System.Data.DataRow oRow in oTable.Rows)
			{
				this._GetProjectValues(oRow);
				// Rows whose id is missing or not an integer get -1 and are skipped.
				if(this._ProjectId < 0)
				{
					continue;
				}


				sProjectName = ProjectHelper.GetName(this._ProjectValues,this._Settings.ProjectNamingOrder,ProjectHelper.NameTypes.FileName);
				// Projects whose name resolves to the default project name are not backed up.
				if(sProjectName.Equals(ProjectHelper.DefaultProjectName))
				{
					continue;
				}

				// Invalid file-name characters are removed by splitting on them and joining the
				// pieces, so "A/B" becomes "AB".
				sProjectName = string.Join("",sProjectName.Split(Path.GetInvalidFileNameChars()));
				sFileName = (sProjectName + ".iXproj");
				sPath = Path.Combine(oBackupPath.FullName,sFileName);

				try
				{
					oInfo = new FileInfo(sPath);
				}
				catch
				{
					continue;
				}

				if(oInfo.Exists)
				{
					// An existing backup written after the project date is left alone; older or
					// equal ones are rewritten.
					if(oInfo.LastWriteTime.CompareTo(this._ProjectDate) > 0)
					{
						continue;
					}
				}

				// The outcome of each file backup is not checked; the method reports success once
				// the loop ends.
				Settings.BackupProjectFile(oInfo,oConnection,this._ProjectId);
			}


			DataBase.CloseConnection(oConnection);
			return (true);
		}

		private void _GetProjectValues(System.Data.DataRow oRow)
		{
			// A missing or non-integer id yields -1, which tells the caller to skip the row,
			// leaving the other fields as set by the previous row.
			this._ProjectId = oRow["project_id"].AsInteger(-1);
			if(this._ProjectId < 0)
			{
				return;
			}

			// A missing date becomes 1900-01-01, so any existing backup counts as newer and is
			// kept.
			this._ProjectDate = oRow["project_date"].AsDate(new DateTime(1900,01,01));

			// A fresh dictionary per row keeps values from one project out of the next.
			this._ProjectValues = new Dictionary<FennoTia.Common.Properties,string>();
			this._ProjectValues.Add(FennoTia.Common.Properties.ProductYear,oRow["year"].AsString("").Trim());
			this._ProjectValues.Add(FennoTia.Common.Properties.ProductManufacturer,oRow["make"].AsString("").Trim());
			this._ProjectValues.Add(FennoTia.Common.Properties.ProductModel,oRow["model"].AsString("").Trim());
			this._ProjectValues.Add(FennoTia.Common.Properties.ProductStyle,oRow["style"].AsString("").Trim());
			this._ProjectValues.Add(FennoTia.Common.Properties.ProductDesignation,oRow["designation"].AsString("").Trim());
			this._ProjectValues.Add(FennoTia.Common.Properties.ClientName,oRow["client_name"].AsString("").Trim());
			this._ProjectValues.Add(FennoTia.Common.Properties.InspectionDate,oRow["inspection_date"].AsString("").Trim());
		}

		//**********************************************************************

		private bool _UpdateCheck()
		{
			// Each check starts with an empty log.
			this.ValueProgress.Clear();

			// Download and application folders must exist and the download folder must be emptied;
			// any failure returns false and the timer re-arms.
			if(this._Settings.CreateDirectory(FolderTypes.Download) == false)
			{
				return (false);
			}
			if(this._Settings.CreateDirectory(FolderTypes.Application) == false)
			{
				return (false);
			}

			if(this._Settings.EmptyDirectory(FolderTypes.Download) == false)
			{
				return (false);
			}

			this._GetAvailableVersions();

			// Force mode shows the form even when versions match; only the application version is
			// compared here, while the service version is compared in _UpdateService.
			if((this._ForceUpdate) ||
			   (this._VersionAvailableApplication > this._Settings.VersionCurrentApplication))
			{
				this._ShowDialog();
				return (true);
			}

			return (false);
		}

		private void _GetAvailableVersions()
		{
			string sUrl;

			// The query value comes from the current time, so each request URL differs.
			sUrl = Settings.UpdateAddress + "Available/Versions.aspx" + "?s=" + DateTime.Now.ToString("MdHmsf");

			this.Log("Checking for available update...");
			// The zero defaults mean a failed request never reports a newer version.
			string[] sVersions = {"0.0.0.0","0.0.0.0"};
			HttpWebResponse oResponse = null;

			try
			{
				HttpWebRequest oRequest = (HttpWebRequest)(WebRequest.Create(sUrl));
				oRequest.Timeout = 10000; //10 seconds

				oResponse = (HttpWebResponse)(oRequest.GetResponse());

				Stream oStream = oResponse.GetResponseStream();
				StreamReader oReader = new StreamReader(oStream);

				string sResponse = oReader.ReadToEnd().Trim();

				sVersions = sResponse.Split('|');

				oReader.Close();
				oResponse.Close();

				this.Log("Response received...");
			}
			catch (Exception e)
            {
				if(oResponse != null)
				{
					oResponse.Close();
				}
				this.Log("Failed to obtain update response...");
            }

			// Any other number of parts is replaced by the zero defaults.
			if((sVersions.IsNull()) || (sVersions.Length != 2))
			{
				this.Log("Obtained corrupt version info...");
				sVersions = new string[] {"0.0.0.0","0.0.0.0"};
			}

			this._VersionAvailableApplication = new GALTAVO.Framework.WinApps.Version(sVersions[0]);
			this._VersionAvailableService = new GALTAVO.Framework.WinApps.Version(sVersions[1]);
		}

		private void _ShowDialog()
		{
			// Waiting holds until the user clicks Cancel, Update or closes the form.
			this._AppState = AppStates.Waiting;

			this.ValueCurrent.Text = this._Settings.VersionCurrentApplication.String;
			this.ValueAvailable.Text = this._VersionAvailableApplication.String;

			this.ButtonCancel.Visible = true;
			this.ButtonUpdate.Visible = true;

			this.ButtonClose.Visible = false;
			this.ButtonTryAgain.Visible = false;

			this.Show();

			this.Log("Waiting for user selection...");
		}

		private bool _UpdateApplication()
		{
			this._AppState = AppStates.Working;
			this.ButtonCancel.Visible = false;
			this.ButtonUpdate.Visible = false;

			// Download or extraction failure empties the download folder and stops before any
			// service is touched.
			if(!this._DownloadPackage(false))
			{
				this._Settings.EmptyDirectory(FolderTypes.Download);
				return (false);
			}

			// The chain short-circuits: stop the web service, start the database service, run
			// scripts, copy files, start the web service.
			if((this._StartWebService(false)) && 
			   (this._StartDatabaseService(true)) && 
			   (this._InstallDatabase()) && 
			   (this._InstallApplication()) && 
			   (this._StartWebService(true)))
			{
				this._Settings.EmptyDirectory(FolderTypes.Download);
				return (true);
			}

			// After any failure both services are started again, so neither is left stopped.
			this._StartDatabaseService(true);
			this._StartWebService(true);

			this._Settings.EmptyDirectory(FolderTypes.Download);
			return (false);
		}

		private bool _UpdateService(bool bRestartService)
		{
			// The service is updated only in force mode or when the available service version is
			// newer than this assembly's version.
			if((this._ForceUpdate == false) && 
			   (this._VersionAvailableService <= this._AssemblyInfo.VersionNumber))
			{
				return (false);
			}

			if(this._DownloadPackage(true) == false)
			{
				this._Settings.EmptyDirectory(FolderTypes.Download);
				return (false);
			}

			{
				string sArguments;

				// "-r" is passed only when the caller asks for the service to be restarted.
				sArguments = bRestartService ? "-r" : "";

				try
				{
					Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"FennoTia Service Updater.exe"),sArguments);
					// True means only that the updater process was launched.
					return (true);
				}
				catch
				{
					this._Settings.EmptyDirectory(FolderTypes.Download);
					return (false);
				}
			}
		}

		private bool _DownloadPackage(bool bIsService)
		{
			string sUrl;
			string sPackage;
			WebClient oClient;
			FastZip oArchive;


			// The package name depends on whether the service or the application package is
			// wanted.
			sUrl = Settings.UpdateAddress + (bIsService ? "Available/Service.zip" : "Available/Application.zip");
			sPackage = bIsService ? this._Settings.PathPackageService : this._Settings.PathPackageApplication;

			oClient = new WebClient();

			this.Log("Downloading update package...");
			try
			{
				oClient.DownloadFile(sUrl,sPackage);
			}
			catch(Exception e)
			{
				this.Log("Failed to download update package...");
				return (false);
			}


			this.Log("Extracting package...");
			try
			{
				oArchive = new FastZip();
				oArchive.Password = Settings.Password;
				oArchive.CreateEmptyDirectories = true;
				// Extraction uses the configured password into PathExtracted; the null filter
				// argument is passed to FastZip's ExtractZip.
				oArchive.ExtractZip(sPackage,this._Settings.PathExtracted,null);
			}
			catch
			{
				this.Log("Package contents failed to extract...");
				return (false);
			}


			this.Log("Package extracted successfully...");
			return (true);
		}

		private bool _StartWebService(bool bStart = true)
		{
			ServiceController oWebService;
			string sOperation;
			string sActivity;
			string sResult;
			TimeSpan tsTimeout;


			// W3SVC is the IIS web publishing service.
			oWebService = new ServiceController("W3SVC");
			sOperation = bStart ? "Starting" : "Stopping";
			sActivity = bStart ? "start" : "stop";
			sResult = bStart ? "started" : "stopped";
			tsTimeout = new TimeSpan(0,0,30);

			this.Log(sOperation + " web service...");
			try
			{
				if(bStart)
				{
					// Start is requested only when the service is neither running nor starting;
					// the 30-second wait throws on timeout, which the catch turns into false.
					if((oWebService.Status != ServiceControllerStatus.Running) &&
						(oWebService.Status != ServiceControllerStatus.StartPending))
					{
						oWebService.Start();
					}
					oWebService.WaitForStatus(ServiceControllerStatus.Running,tsTimeout);
				}
				else
				{
					if((oWebService.Status != ServiceControllerStatus.Stopped) &&
						(oWebService.Status != ServiceControllerStatus.StopPending))
					{
						oWebService.Stop();
					}
					oWebService.WaitForStatus(ServiceControllerStatus.Stopped,tsTimeout);
				}
			}
			catch
			{
				this.Log("Web service failed to " + sActivity + "...");
				return (false);
			}

			this.Log("Web service successfully " + sResult + "...");
			return (true);
		}

		private bool _StartDatabaseService(bool bStart = true)
		{
			ServiceController oDbService;
			string sOperation;
			string sActivity;
			string sResult;
			TimeSpan tsTimeout;


			// MSSQL$ followed by a name is the service naming form of a SQL Server named instance.
			oDbService = new ServiceController("MSSQL$FENNOTIA");
			sOperation = bStart ? "Starting" : "Stopping";
			sActivity = bStart ? "start" : "stop";
			sResult = bStart ? "started" : "stopped";
			tsTimeout = new TimeSpan(0,0,30);

			this.Log(sOperation + " database service...");
			try
			{
				if(bStart)
				{
					// Same pattern as the web service: act only if not already in or heading to
					// the wanted state, then wait up to 30 seconds.
					if((oDbService.Status != ServiceControllerStatus.Running) &&
						(oDbService.Status != ServiceControllerStatus.StartPending))
					{
						oDbService.Start();
					}
					oDbService.WaitForStatus(ServiceControllerStatus.Running,tsTimeout);
				}
				else
				{
					if((oDbService.Status != ServiceControllerStatus.Stopped) &&
						(oDbService.Status != ServiceControllerStatus.StopPending))
					{
						oDbService.Stop();
					}
					oDbService.WaitForStatus(ServiceControllerStatus.Stopped,tsTimeout);
				}
			}
			catch
			{
				this.Log("Database service failed to " + sActivity + "...");
				return (false);
			}

			this.Log("Database service successfully " + sResult + "...");
			return (true);
		}

		private bool _InstallDatabase()
		{
			string[] sFileNames;
			DbConnection oConnection;

			Regex oTransaction;
			string[] sTransactions;
			string sTransaction;


			this.Log("Updating database...");

			try
			{
				sFileNames = Directory.GetFiles(this._Settings.PathExtractedDatabase);
				// Ordinal sorting runs scripts in name order, so "001.sql" runs before "002.sql"
				// and uppercase names sort before lowercase.
				Array.Sort(sFileNames,StringComparer.Ordinal);
			}
			catch
			{
				this.Log("Database update failed...");
				return (false);
			}
			// A package without scripts counts as a successful database update.
			if(sFileNames.Length == 0)
			{
				this.Log("Database update not required...");
				return (true);
			}


			this.Log("Connecting to database...");

			oConnection = Settings.OpenConnection();
			if(oConnection.IsNull())
			{
				this.Log("Failed to connect to database...");
				return (false);
			}

			this.Log("Database connection established...");

			try
			{
				foreach(string sFileName in sFileNames)
				{
					sTransaction = File.ReadAllText(sFileName);

					// Splits each script on lines holding only GO in any case, the batch
					// separator, because each batch runs as a separate command.
					oTransaction = new Regex("^\\s*GO\\s*$",(RegexOptions.IgnoreCase | RegexOptions.Multiline));
					sTransactions = oTransaction.Split(sTransaction);

					foreach(string sCommand in sTransactions)
					{
						sTransaction = sCommand.Trim();
						// Empty batches, such as text after a final GO, are skipped.
						if(sTransaction.IsEmpty())
						{
							continue;
						}

						// The first failing batch stops all remaining scripts; batches already
						// executed are not undone by this method.
						DataBase.Execute(oConnection,sTransaction,30);
					}
				}
			}
			catch
			{
				DataBase.CloseConnection(oConnection);
				this.Log("Database update failed...");
				return (false);
			}

			DataBase.CloseConnection(oConnection);
			this.Log("Database updated successfully...");
			return (true);
		}

		private bool _InstallApplication()
		{
			this.Log("Updating application...");
			// The application folder is emptied first, because the copy below fails on files that
			// already exist.
			if(!this._Settings.EmptyDirectory(FolderTypes.Application))
			{
				return (false);
			}

			// Files come from the extracted package's application folder.
			if(!this.CopyFolderContents(_Settings.PathExtractedApplication,_Settings.PathApplication.FullName))
			{
				this.Log("Application update failed...");
				return (false);
			}

			this.Log("Application updated successfully...");
			return (true);
		}

		/// <summary>
		/// Copies subfolders recursively before files; the first failure returns false and leaves
		/// whatever was already copied in place.
		/// </summary>
		private bool CopyFolderContents(string sSourceFolder, string sTargetFolder)
		{
			string[] sSubFolders;
			string[] sFileNames;
			string sPath = "";


			try
			{
				sSubFolders = Directory.GetDirectories(sSourceFolder);
				sFileNames = Directory.GetFiles(sSourceFolder);
			}
			catch
			{
				return (false);
			}


			foreach(string sFolder in sSubFolders)
			{
				try
				{
					DirectoryInfo oInfo = new DirectoryInfo(sFolder);
					sPath = Path.Combine(sTargetFolder,oInfo.Name);
					Directory.CreateDirectory(sPath);
				}
				catch
				{
					return (false);
				}

				if(!this.CopyFolderContents(sFolder,sPath))
				{
					return (false);
				}
			}


			foreach(string sFileName in sFileNames)
			{
				try
				{
					FileInfo oInfo = new FileInfo(sFileName);
					sPath = Path.Combine(sTargetFolder,oInfo.Name);
					// File.Copy without the overwrite flag throws when the target exists, which
					// ends the whole copy with false.
					File.Copy(sFileName,sPath);
				}
				catch
				{
					return (false);
				}
			}


			return (true);
		}

		//**********************************************************************

		#endregion

		//*************************************************************

		private delegate void _VoidDelegate();
	}
}
