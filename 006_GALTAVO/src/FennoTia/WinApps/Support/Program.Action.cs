namespace FennoTia.WinApps.Support
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using GALTAVO.Framework.WinApps;

    public class Program : WinApp
    {
        const string _AppName = "FennoTia Update & Backup Service";
        string _FileName = "FennoTia Update & Backup Service.exe";

        string _DownloadFolder;
        string _DownloadPath;
        string _InstallPath;

        Process[] _Processes;

        [STAThread]
        public static void Main(string[] sArguments)
        {
            new Program();
            Application.Run();
        }

        Program()
            : base(MultiInstanceBehaviors.Block, null)
        {
            if (AllowInstanceToRun)
            {
                _Initialize();
            }
            Exit();
        }

        void _Initialize()
        {
            var sBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

            _DownloadFolder = Path.Combine(sBaseDirectory, "Download");
            _DownloadPath = Path.Combine(_DownloadFolder, "Extracted", "Service", _FileName);
            _InstallPath = Path.Combine(sBaseDirectory, _FileName);

            // Wait (with timeout) until the service has completely stopped.
            // Kill the processes forcibly if they don't stop properly.
            var bStopped = _IsServiceStopped();
            if (!bStopped)
            {
                _KillProcesses();
                bStopped = _IsServiceStopped();
            }

            if (bStopped)
            {
                _InstallService();
            }
            _StartService();
        }

        // Wait until the main service .exe has completely stopped.
        // Copy the new .exe version into its place.

        // Won't force-kill the service unless we've tried 30s worth of polling.
        bool _IsServiceStopped()
        {
            _Processes = null;
            for (int iCount = 0; iCount < 30; iCount++)
            {
                try
                {
                    _Processes = Process.GetProcessesByName(_AppName);
                }
                catch
                {
                    return false;
                }

                // Success!
                if (_Processes.Length == 0)
                {
                    return true;
                }

                // Otherwise, try it all again w/ 1s delay.
                Thread.Sleep(1000);
            }

            return false;
        }

        bool _KillProcesses()
        {
            try
            {
                foreach (var process_Current in _Processes)
                {
                    process_Current.Kill();
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        // First, copy the new .exe to the main service path with the install ext.
        // If successfulll,y delete the old .exe, and move the new .exe into place.

        void _InstallService()
        {
            var sInstallPath = _InstallPath + ".install";

            if (!File.Exists(_DownloadPath))
            {
                return;
            }

            try
            {
                File.Copy(_DownloadPath, sInstallPath, true);
            }
            catch
            {
                return;
            }

            try
            {
                File.Delete(_InstallPath);
            }
            catch
            {
                return;
            }

            try
            {
                File.Move(sInstallPath, _InstallPath);
            }
            catch
            {
            }
        }

        // Try to remove everything from the Download directory.
        // Not essential for the updater to continue running.

        void _EmptyDownloadDirectory()
        {
            string[] arraySubDirectoryNames;
            string[] arrayFileNames;

            try
            {
                arraySubDirectoryNames = Directory.GetDirectories(_DownloadFolder);
                arrayFileNames = Directory.GetFiles(_DownloadFolder);
            }
            catch
            {
                return;
            }

            if (arraySubDirectoryNames.Length > 0 || arrayFileNames.Length > 0)
            {
                foreach (var sDirectoryName_Current in arraySubDirectoryNames)
                {
                    try
                    {
                        Directory.Delete(sDirectoryName_Current, true);
                    }
                    catch
                    {
                    }
                }

                foreach (var sFileName_Current in arrayFileNames)
                {
                    try
                    {
                        File.Delete(sFileName_Current);
                    }
                    catch
                    {
                    }
                }
            }
        }

        // Don't give users the option to try again or cancel.
        // Just show an informative (but almost absurdly wordy) message.

        void _StartService()
        {
            try
            {
                Process.Start(_InstallPath);
            }
            catch
            {
                var sMessage = "The FennoTia Update & Backup Service failed to restart during the update process.\n\nSome manual assistance is required.\n\nPlease delete any files in the 'Updater' folder starting with 'FennoTia Update & Backup Service', within the installed FennoTia application directory.\n\nCopy the '" + _FileName + "' file in the 'Download\\Service\\' folder to the 'Updater' folder, within the FennoTia application directory.\n\nOnce copied, double-click the '" + _FileName + "' to start the service.\n\nThe process runs in the background, so there will be no window.";
                MessageBox.Show(sMessage, "FennoTia Service Updater", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            _EmptyDownloadDirectory();
        }
    }
}
