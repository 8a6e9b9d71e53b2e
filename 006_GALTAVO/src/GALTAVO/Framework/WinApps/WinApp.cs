namespace GALTAVO.Framework.WinApps
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Runtime.InteropServices;

	/// <summary>
	/// Represents a windows forms application that optionally handles 'instance' checking and version 'update' checking.
	/// </summary>
	public class WinApp : Form
	{
		#region "Private variables and enumerated data types"
		private delegate void _Delegate();

		protected IContainer _Container;

		protected Assembly _Assembly;
		protected AssemblyInfo _AssemblyInfo;

		protected HelpMenu _HelpMenu;
		protected HelpMenu.UpdateMenuItemCallbackMethod _MenuItemCallback;

		private EventWaitHandle _SingleInstanceWaitHandle;
		private Mutex _SingleInstanceMutex;

		private MultiInstanceBehaviors _MultiInstanceBehavior;
		private bool _AllowInstanceToRun;

		private _Delegate _Activate;

		[DllImport("kernel32.dll", EntryPoint="SetProcessWorkingSetSize")]
		private static extern int SetProcessWorkingSetSize(IntPtr pProcess, int iMinSize, int iMaxSize);
		#endregion

		#region "Public properties"
		public bool AllowInstanceToRun
		{
			get
			{
				return _AllowInstanceToRun;
			}
		}
		#endregion

		#region "Public constructors"
		public WinApp() : this(MultiInstanceBehaviors.BringToFront, null)
		{
		}

		// 'Full' constructor.

		// Used to set private variables and to create the ability to run a single instance of the application.
		public WinApp(MultiInstanceBehaviors oMultiInstanceBehavior, string sProductBaseUrl = null)
		{
			// Convert the argument to a local class variable for quick access.
			_MultiInstanceBehavior = oMultiInstanceBehavior;

			// If this is the Visual Studio simulator that's creating an instance of the forum for resizing or something,
			// do not run any of the code in this constructor, as it will throw lots of "can not find resource" errors.

			// We'll do this by checking the current executable name.
			var sCurrentExecutableName = Process.GetCurrentProcess().ProcessName;

			if (sCurrentExecutableName.Equals("devenv", StringComparison.OrdinalIgnoreCase))
			{
				return;
			}

            // Save values for later use.
            _Assembly = GetType().Assembly;
            _AssemblyInfo = new AssemblyInfo(_Assembly);

            // Create the container that holds all of the components.
            _Container = new Container();

			// We use it as the owner, in case the help menu every needs to popup a message.
			_HelpMenu = new HelpMenu(this, _AssemblyInfo, 5, sProductBaseUrl);

			// Create a function that will allow the Help Menu to adjust it's "Check For Updates" menu item.
			_MenuItemCallback = new HelpMenu.UpdateMenuItemCallbackMethod(SetCheckForUpdatesMenuItemState);

            _Activate = _MakeActive;

			// Flag the current application as allowed to run.
			// Sub-class binaries might set this flag later to false if we are being blocked from running a second instance.
			_AllowInstanceToRun = true;

			// If we're doing no further instance checking (we're allowed to run multiple instances), exit now.
			if (_MultiInstanceBehavior == MultiInstanceBehaviors.Allow)
			{
				return;
			}

			#region "Create instance check objects and check"
			// Get a GUID that will not conflict with other applications.
			var oGUID = GetType().GUID;
            var sGUID = oGUID.ToString();

			// Create a string that's is combination of the GUID and the namespace of this class, which should guarantee uniqueness.
			// Also optionally specify the "Local\" modifier to tell the runtime we only need single instance awareness
			// within the local terminal server session, instead of machine-wide. (Windows Vista and above only.)
			var sObjectName = "Local\\" + sGUID + "-" + GetType().Namespace;

			// Check if another instance of this application is already running.
			var bGotMutex = false;
			_SingleInstanceMutex = new Mutex(true, sObjectName, out bGotMutex);

			// Link into the named EventWaitHandle and initialize the wait state as unsignaled.
			_SingleInstanceWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, sGUID);

			// Nothing releases the Mutex or EventWaitHandle; both are held in fields for the life of the form.
			// Use this line to make it abundantly clear that we don't want it to be garbage collected.
			GC.KeepAlive(_SingleInstanceMutex);
			#endregion

			// We're the only instance.
			if (bGotMutex)
			{
				// Only create this thread if we're listening for other instances
				if (_MultiInstanceBehavior == MultiInstanceBehaviors.BringToFront || _MultiInstanceBehavior == MultiInstanceBehaviors.Block)
				{
					var oThread = new Thread(_SingleInstanceListener);
					oThread.IsBackground = true;
					oThread.Start();
				}

				// Attach a handler to the close event to ensure this
				// class is cleaned up on exit.
				FormClosing += Exit;
			}
			else
			{
				// Flag the current application as NOT allowed to run.
				// Sub-class binaries will probably be waiting for this flag before they execute their own custom initilization code (eg. to
				// refrain from running "AutoRun").
				_AllowInstanceToRun = false;

				// If we're set to alert the user we're about to close due to another copy running,
				if (_MultiInstanceBehavior == MultiInstanceBehaviors.Alert)
				{
					// Pop up a simple message box.
					MessageBox.Show("An instance of " + _AssemblyInfo.ProductName + " is already running.", _AssemblyInfo.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				// Signal the original instance to do whatever you need to do to alert the original user.
				_SingleInstanceWaitHandle.Set();

				// We pass null to this base class method for when we subclass.
				Exit();
			}
		}
		#endregion

		private void _SingleInstanceListener()
		{
			// Wait forever.
			_SingleInstanceWaitHandle.WaitOne();

			// Exit if the Windows system is going down.
			if (Environment.HasShutdownStarted)
			{
				return;
			}

			try
			{
				Invoke(_Activate);
			}
			catch (InvalidOperationException)
			{
				// The window handle does not exist yet or has already been disposed.
			}

			// Wait for next signal from second instance.
			_SingleInstanceListener();
		}

		private void _MakeActive()
		{
            if (_MultiInstanceBehavior == MultiInstanceBehaviors.BringToFront)
            {
                Activate();
			}
		}

		protected void FlushMemory()
		{
			try
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();

				// SetProcessWorkingSetSize is called only on the Windows NT platform.
				if (Environment.OSVersion.Platform.Equals(PlatformID.Win32NT))
				{
					SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sealed override, so subclasses hook in through PreDispose instead of overriding Dispose.
		/// </summary>
		protected sealed override void Dispose(bool bDisposing)
		{
			// We're being forceably removed, instead of the "X" being clicked or the control goes 'out of scope'.
			if (bDisposing)
			{
				PreDispose();

				// Free the assigned container bje itself.
				if (_Container != null)
				{
					// This disposes all the class objects that were added to the container before destroying the container.
					_Container.Dispose();
				}
			}

			try
			{
				// Free the remaining streams associated with the windows, if any.
				base.Dispose(bDisposing);
			}
			catch
			{
				// IGNORED: "Exit" can be called before the underlying object was ever really instantiated (such as if a MUTEX is locate).
				// In those kinds of event we have a .NET View instance, but an invalid lpWndClass instance.
			}
		}
		#region "Event handlers"

		/// <summary>
		/// Request the application to close.
		/// </summary>
		protected virtual void Exit(object sender = null, EventArgs e = null)
        {
			// Forceably call our "version" of dispose, instead of the inherited one.
			Dispose(true);

			// Exit the application nicely if quitting is allowed; otherwise kill the process.
			if (Application.AllowQuit)
            {
				Application.Exit();
            }
			else
            { 
				Process.GetCurrentProcess().Kill();
            }
        }
        protected virtual void SetCheckForUpdatesMenuItemState(bool bEnabled)
        {
        }
		#endregion

		#region "Pure virtual base methods"
		protected virtual void PreDispose()
		{
		}
		#endregion
	}
}
