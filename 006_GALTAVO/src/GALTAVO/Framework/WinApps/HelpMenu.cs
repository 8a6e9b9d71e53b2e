namespace GALTAVO.Framework.WinApps
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Windows.Forms;

	/// <summary>
	/// Provides functionality to check and download updates, as well as to "reach out to the product's web page".
	/// </summary>
	public class HelpMenu
	{
		/// <summary>
		/// Define a class delegate (function pointer) and callback that ensures modal dialogs (forms with message boxes on them)
		/// don't freeze the application during web access.
		/// </summary>

        private delegate string UpdateDelegate();
        private delegate void RecallDelegate(string sAvailableVersion);

        private UpdateDelegate UpdateAsyncCheck;
        private RecallDelegate UpdateHandlerRecall;
        private AsyncCallback UpdateAsyncCallback;

        public delegate void UpdateMenuItemCallbackMethod(bool bEnable);
        private UpdateMenuItemCallbackMethod _UpdateMenuItemCallbackMethod;

		private Control _OwnerForm;
        private AssemblyInfo _AssemblyInfo;

        private int _RequestTimeout;
        private string _ProductUrl;
        private bool _UpdateSuppressMessage;
        private bool _UpdateCheckIsRunning;

        public bool UpdateCheckIsRunning
        {
            get
            {
                return _UpdateCheckIsRunning;
            }
        }

        public HelpMenu(Control oOwnerForm, AssemblyInfo oAssemblyInfo, int iWebRequestTimeoutInSeconds = 5, string sProductUrl = null)
		{
            _OwnerForm = oOwnerForm;
            _AssemblyInfo = oAssemblyInfo;
			_RequestTimeout = iWebRequestTimeoutInSeconds;
            _ProductUrl = (sProductUrl ?? "http://www.products.example/Products/" + _AssemblyInfo.ProductName.Replace(" ", "_")).TrimEnd('/') + "/";
			_UpdateCheckIsRunning = false;

			UpdateAsyncCheck = new UpdateDelegate(GetAvailableVersion);
            UpdateHandlerRecall = new RecallDelegate(CheckForUpdateHandler);
            UpdateAsyncCallback = new AsyncCallback(CheckForUpdateCallback);
        }
		#region "Action methods (public methods)"
		public void CheckForUpdate(UpdateMenuItemCallbackMethod oCallbackMethod, bool bInitialCheck)
		{
			// If we got called from any other time other than on the initial 
			// launch then ignore when one other request is in process.
			if (!bInitialCheck && _UpdateCheckIsRunning)
			{
				return;
			}

			// Flag the type of "check":

			// Initial - No feedback to the user in simple interaction means and "launch" the download if an update is found.
			// Manual - Pops up a message box to describe the state of the update check and asks for comfirmation to launch the download.
			_UpdateSuppressMessage = bInitialCheck;
			_UpdateMenuItemCallbackMethod = oCallbackMethod;
            SetUpdateMenuItemState(false);

            // Always call "asynchronously" to allow a pop-up to reflect the status of the check.
            UpdateAsyncCheck.BeginInvoke(UpdateAsyncCallback, UpdateAsyncCheck);
		}

		public void LaunchHelpPage()
		{
			Process.Start(_ProductUrl + "Help/");
        }
		public void LaunchProductPage()
		{
            Process.Start(_ProductUrl);
        }
        public void DisplayAbout()
        {
            var sCaption = "About " + _AssemblyInfo.ProductName;
            var mStringBuilder = new StringBuilder();
            mStringBuilder.AppendLine(_AssemblyInfo.ProductName);
            if (_AssemblyInfo.HasVersion)
            {
                mStringBuilder.AppendLine(_AssemblyInfo.VersionStringFull);
            }
            mStringBuilder.Append("\n");

            mStringBuilder.AppendLine(_AssemblyInfo.CopyrightStringLong);
            mStringBuilder.AppendLine(_AssemblyInfo.CompanyName);
            mStringBuilder.Append("All Rights Reserved.");

            MessageBox.Show(_OwnerForm, mStringBuilder.ToString(), sCaption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }
        #endregion
        #region "Completion and response handing"
        private void CheckForUpdateCallback(IAsyncResult oResult)
        {
            // Get a new version so we can marshal back to the UI thread.
            // We do not do a report here th icalling forms so that all UI interaction happens in the UI thread.
            string sAvailableVersion = ((UpdateDelegate)oResult.AsyncState).EndInvoke(oResult);

            // Marshal back to the UI thread to show the result of the asynchronous operation.
            CheckForUpdateHandler(sAvailableVersion);
        }

        private void CheckForUpdateHandler(string sAvailableVersion)
        {
            // The immeditate layer above the UI thread doesn't have .InvokeRequired because it's not a forum - its a CLASS - so we need the method
            // to re-run us through the correct handler. Put this thing asleep if we're not ready to display stuff yet.
            if (_OwnerForm.InvokeRequired)
            {
				try
				{
					_OwnerForm.Invoke(UpdateHandlerRecall, sAvailableVersion);
				}
				catch
				{
					// To handle errors where ownerform has been disposed or is closed.
					// Also for test builds where simple windows forms without invoke-able handlers are used.
				}
                return;
            }

            var oVersion = new Version(sAvailableVersion);

            // The live version is either an error state or an equal version to what we have, so there are no updates.
            // We can do a comparison here because we don't store local patch CN builds on devices, only iterative ones.
            // We don't do an incremental patch download.
            if (sAvailableVersion.Equals("") || _AssemblyInfo.VersionNumber >= oVersion)
            {
                if (!_UpdateSuppressMessage)
                {
                    MessageBox.Show(_OwnerForm, "There are no updates currently available.", _AssemblyInfo.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Enable that we finished and do "Check for Update" in the menu.
                SetUpdateMenuItemState(true);
                return;
            }

            var mStringBuilder = new StringBuilder();

            mStringBuilder.AppendLine("An update for " + _AssemblyInfo.ProductName + " is available.\n");
            mStringBuilder.AppendLine("Current Version:\t" + _AssemblyInfo.VersionString);
            mStringBuilder.AppendLine("Available Version:\t" + sAvailableVersion + "\n");
            mStringBuilder.AppendLine("Would you like to download it now?");

            var eResult = MessageBox.Show(_OwnerForm, mStringBuilder.ToString(), _AssemblyInfo.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (eResult.Equals(DialogResult.Yes))
            {
                try
                {
                    Process.Start(_ProductUrl);
                }
                catch (Exception oException)
                {
                    MessageBox.Show(_OwnerForm, "Unable to open " + _ProductUrl + "\n\n" + oException.Message, _AssemblyInfo.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Enable that we finished and do "Check for Update" in the menu.
            SetUpdateMenuItemState(true);
        }

		private void SetUpdateMenuItemState(bool bEnabled)
		{
			_UpdateCheckIsRunning = !bEnabled ;
			_OwnerForm.Invoke(_UpdateMenuItemCallbackMethod, bEnabled);
		}
        #endregion
        #region "Support methods for web requests (private methods)"

        // Synchronous method to check get the lastest version number on the web page.
        private string GetAvailableVersion()
        {
            var sUrl = _ProductUrl + "Current_Version/";
            var sResult = GetResponse(sUrl, _RequestTimeout).Trim();
            return sResult;
        }

        private string GetResponse(string sUrl, int iTimeout)
        {
            try
            {
                var oUri = new Uri(sUrl);
                var oWebRequest = WebRequest.Create(oUri);

                oWebRequest.Timeout = iTimeout * 1000;

                using (var oResponse = oWebRequest.GetResponse())
                using (var oTextReader = new StreamReader(oResponse.GetResponseStream()))
                {
                    return oTextReader.ReadToEnd().Trim();
                }
            }
            catch
            {
                return "";
            }
        }
        #endregion
    }
}
