/*
 * Tests the support program's private backup and update steps by calling them directly through
 * reflection, against the configured database and a local HttpListener that serves the update
 * files. One Program instance is shared by every test in the Support collection; each test's
 * constructor stops its timer, resets its state fields and clears its log box and test folder so
 * that all tests start alike. Changes to the settings row go through _WithSettings, which copies
 * the row to a temporary table and puts it back. Tests that add projects or tables remove them in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FennoTia.WinApps.Support;
using GALTAVO.Framework.DataAccess;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Directory = System.IO.Directory;
using Security = FennoTia.Common.Security;

// The Update & Backup Service runs inside the test process as one Program (its single-instance
// mutex lets no second one start in a process), on its settings in Support.config: the database that
// scripts/test.sh starts and an update server on 127.0.0.1 that each test serves. The tests drive the
// program's own methods, as its timer and buttons call them. scripts/test.sh runs them on their own,
// under Xvfb.

namespace FennoTia.Tests
{
    /// <summary>
    /// Every class marked [Collection("Support")] shares one SupportService, and xUnit doesn't run
    /// the tests of one collection in parallel, so they never touch the Program at the same time.
    /// </summary>
    [CollectionDefinition("Support")]
    public class SupportCollection : ICollectionFixture<SupportService>
    {
    }

    /// <summary>
    /// The service, started as Application.Run starts it: shown, and hidden again by its own handler.
    /// </summary>
    public sealed class SupportService : IDisposable
    {
        /// <summary>
        /// Program's constructor is non-public, so it is created by reflection, with false as its
        /// single argument.
        /// </summary>
        public readonly Program Program = (Program)Activator.CreateInstance(typeof(Program), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { false }, null);

        public SupportService()
        {
            Program.Show();
        }

        public void Dispose()
        {
            Program.Dispose();
        }
    }

    [Collection("Support")]
    public class SupportTests : IDisposable
    {
        private const string _ServiceExe = "FennoTia Update & Backup Service.exe";
        private static readonly string _Base = AppDomain.CurrentDomain.BaseDirectory;
        private readonly Program _Program;

        public SupportTests(SupportService oService)
        {
            _Program = oService.Program;
            // The timer is stopped so that its own ticks can't run jobs alongside the test's
            // direct calls.
            _Get<System.Timers.Timer>("_Timer").Stop();
            // State fields are reset in case an earlier test left a job, or an available service
            // version, behind.
            _Set("_AppState", AppStates.Idle);
            _Set("_VersionAvailableService", null);
            _Get<TextBox>("ValueProgress").Clear();
            // Removes backup files from earlier tests, which would otherwise count as already up
            // to date.
            if (Directory.Exists(Path.Combine(_Base, "SupportTests")))
                Directory.Delete(Path.Combine(_Base, "SupportTests"), true);
        }

        public void Dispose()
        {
            _Get<System.Timers.Timer>("_Timer").Stop();
            _Program.Hide();
        }

        [Fact]
        public void BackupWritesAFilePerProjectAndRewritesOnlyChangedProjects()
        {
            string sFolder = Path.Combine(_Base, "SupportTests", "Backups");
            // Backup files are named from the client, the year and the make, as these expected
            // paths show.
            string sFirst = Path.Combine(sFolder, "Support Test A - 2019 Acme.iXproj");
            string sSecond = Path.Combine(sFolder, "Support Test B - 1998 Sea Ray.iXproj");

            using (DbConnection oConnection = _Connect())
            {
                _NewProject(oConnection, "Support Test A", "2019", "Acme");
                int iSecond = _NewProject(oConnection, "Support Test B", "1998", "Sea Ray");
                try
                {
                    // With a backup multiplier of 1, the first direct tick below already writes
                    // the backups.
                    _WithSettings(oConnection, "update settings set support_auto_backup_interval_multiplier = @backup, support_update_check_interval_multiplier = @update, support_auto_backup_path = @path",
                        new Dictionary<string, object> { { "@backup", 1 }, { "@update", 0 }, { "@path", sFolder } }, () =>
                    {
                        _Call("_TimerTrigger");
                        DataSet oData = _ReadBackup(sFirst);
                        // The tile values come back in the order of tiles 100, 101 and 106: year,
                        // make, client.
                        Assert.Equal(new[] { "2019", "Acme", "Support Test A" }, oData.Tables["project_tiles"].Rows.Cast<DataRow>().Select(o => (string)o["text_value"]));
                        Assert.Equal(1, oData.Tables["project"].Rows.Count);
                        Assert.True(File.Exists(sSecond));

                        // A file newer than its project stays; a project changed since is written again.
                        File.WriteAllText(sFirst, "kept");
                        // Both files are overwritten with a marker. After the next tick the first
                        // still holds it, while the second, whose project was modified an hour in
                        // the future, is newer than its file and is written again.
                        File.WriteAllText(sSecond, "kept");
                        DataBase.Execute(oConnection, "update project set modify_date = @date where project_id = @project_id",
                            new Dictionary<string, object> { { "@date", DateTime.Now.AddHours(1) }, { "@project_id", iSecond } });
                        _Call("_TimerTrigger");
                        Assert.Equal("kept", File.ReadAllText(sFirst));
                        // Three tile rows show that the marker was replaced by a real backup.
                        Assert.Equal(3, _ReadBackup(sSecond).Tables["project_tiles"].Rows.Count);

                        // The file imports back through the site as a new project.
                        Assert.Contains("parent.ProjectImportResponse( '$' );", _ImportThroughSite(sSecond));
                        // Two projects now carry the client: the original and the copy the import
                        // created.
                        Assert.Equal(2, DataBase.GetDataTable(oConnection, "select project_id from project_tiles where tile_id = 106 and text_value = @client",
                            new Dictionary<string, object> { { "@client", "Support Test B" } }).Rows.Count);
                    });
                }
                finally
                {
                    // Removes the originals and any imported copies, found by their client tile.
                    DataBase.Execute(oConnection, "delete from project where project_id in (select project_id from project_tiles where tile_id = 106 and text_value in (@first, @second))",
                        new Dictionary<string, object> { { "@first", "Support Test A" }, { "@second", "Support Test B" } });
                }
            }
        }

        [Fact]
        public void UpdateIsOfferedThenDownloadedUnzippedAndInstalled()
        {
            // Loads the settings into the program as a timer tick would, since no tick runs in
            // this test.
            _Set("_Settings", Settings.Retrieve(_Program));
            string sApplication = _Get<Settings>("_Settings").PathApplication.FullName;
            Directory.CreateDirectory(sApplication);
            File.WriteAllText(Path.Combine(sApplication, "Old.aspx"), "old");
            // The null content makes an empty folder entry. 001.sql splits its batches on GO
            // lines, one of them lower case and indented; after it runs, 002.sql adds one, so the
            // table holds 7 + 1 = 8.
            byte[] oPackage = _Zip(("Application/Default.aspx", "new"), ("Application/bin/", null),
                ("Database/001.sql", "create table support_update (id integer)\nGO\ninsert into support_update values (7)\n  go\n"),
                ("Database/002.sql", "update support_update set id = id + 1"));

            using (DbConnection oConnection = _Connect())
            using (_Serve(("Available/Versions.aspx", "2.0.0.0|0.0.0.0"), ("Available/Application.zip", oPackage)))
            {
                try
                {
                    Assert.True((bool)_Call("_UpdateCheck"));
                    Assert.True(_Program.Visible);
                    Assert.Equal("2.0.0.0", _Get<Label>("ValueAvailable").Text);

                    // What Update runs once the web service has stopped, which Mono can't do (README).
                    Assert.True((bool)_Call("_DownloadPackage", false));
                    Assert.True((bool)_Call("_InstallDatabase"));
                    Assert.Equal(8, DataBase.GetDataTable(oConnection, "select id from support_update", -1).Rows[0][0]);
                    Assert.True((bool)_Call("_InstallApplication"));
                    // Old.aspx is gone, so the application folder ends up holding only the
                    // package's Application entries. The ordinal sort puts "Default.aspx" before
                    // "bin" because upper case comes first.
                    Assert.Equal(new[] { "Default.aspx", "bin" }, Directory.GetFileSystemEntries(sApplication).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal));
                }
                finally
                {
                    // Runs even if an assertion failed, so the next run's 001.sql can create the
                    // table again.
                    DataBase.Execute(oConnection, "drop table if exists support_update", -1);
                }
            }
        }

        [Fact]
        public void NothingIsOfferedOrDownloadedWhileTheUpdateServerIsUnreachable()
        {
            // No _Serve here, so nothing answers at the update address.
            _Set("_Settings", Settings.Retrieve(_Program));

            Assert.False((bool)_Call("_UpdateCheck"));
            Assert.False((bool)_Call("_DownloadPackage", false));
            Assert.False(_Program.Visible);
            // Each step logs its start and then its failure, in call order.
            Assert.Equal(new[] { "Checking for available update...", "Failed to obtain update response...", "Downloading update package...", "Failed to download update package..." }, _Log());
        }

        [Fact]
        public void UpdateIsCheckedOncePerCheckIntervalWhenNoneIsAvailable()
        {
            List<int> oCounts = new List<int>();
            // Counting starts from zero on a run that isn't the first one.
            _Set("_InitialRun", false);
            _Set("_UpdateCheckCount", 0);
            using (DbConnection oConnection = _Connect())
                _WithSettings(oConnection, "update settings set support_auto_backup_interval_multiplier = 0, support_update_check_interval_multiplier = 2", null, () =>
                {
                    for (int i = 0; i < 4; i++)
                    {
                        _Call("_TimerTrigger");
                        oCounts.Add(_Get<int>("_UpdateCheckCount"));
                    }
                });

            // Ticks 2 and 4 check (and start counting again); the others only count.
            Assert.Equal(new[] { 1, 0, 1, 0 }, oCounts);
        }

        [Fact]
        public void NoJobRunsWhileThereAreNoSettingsYet()
        {
            using (DbConnection oConnection = _Connect())
                _WithSettings(oConnection, "delete from settings", null, () => _Call("_TimerTrigger"));

            Assert.Null(_Get<Settings>("_Settings"));
            Assert.Empty(_Log());
            Assert.Equal(AppStates.Idle, _Get<AppStates>("_AppState"));
            // The constructor stopped the timer, so an enabled timer shows that the tick restarts
            // it even when no job ran.
            Assert.True(_Get<System.Timers.Timer>("_Timer").Enabled);
        }

        [Fact]
        public void ServiceUpdatesItselfThroughTheServiceUpdater()
        {
            string sExe = Path.Combine(_Base, _ServiceExe);
            string sDownload = Path.Combine(_Base, "Download");
            string sMark = Guid.NewGuid().ToString();
            string sDirectory = Environment.CurrentDirectory;
            byte[] oInstalled = File.ReadAllBytes(sExe);
            // The installed bytes with text appended give a package exe that differs from the
            // installed one and can still be compared.
            byte[] oNew = oInstalled.Concat(Encoding.ASCII.GetBytes("the new version")).ToArray();
            Process oService = null;

            _Set("_Settings", Settings.Retrieve(_Program));
            try
            {
                using (_Serve(("Available/Versions.aspx", "0.0.0.0|9.0.0.0"), ("Available/Service.zip", _Zip(("Service/" + _ServiceExe, oNew)))))
                {
                    // The service starts the updater by file name, from its own folder.
                    Environment.CurrentDirectory = _Base;
                    // Processes started from here inherit the variable, which lets _FindStarted
                    // recognise the restarted service by its mark.
                    Environment.SetEnvironmentVariable("SUPPORT_TEST", sMark);
                    _Call("_UpdateCheck");
                    Assert.True((bool)_Call("_UpdateService", true));
                }
                // Polls every 100 ms, 600 times, so for up to 60 seconds, until the service is
                // found and the Download folder is empty.
                for (int i = 0; i < 600 && (oService == null || Directory.GetFileSystemEntries(sDownload).Length > 0); i++)
                {
                    Thread.Sleep(100);
                    oService = oService ?? _FindStarted("SUPPORT_TEST=" + sMark);
                }

                Assert.NotNull(oService);
                Assert.Equal(oNew, File.ReadAllBytes(sExe));
                Assert.Empty(Directory.GetFileSystemEntries(sDownload));
            }
            finally
            {
                Environment.SetEnvironmentVariable("SUPPORT_TEST", null);
                Environment.CurrentDirectory = sDirectory;
                if (oService != null)
                {
                    oService.Kill();
                    oService.WaitForExit();
                }
                // Puts the original exe back whatever happened, so later tests run the installed
                // version.
                File.WriteAllBytes(sExe, oInstalled);
            }
        }

        // ---------------------------------------------------------------------------------------

        private object _Call(string sMethod, params object[] oArguments)
        {
            // Invoke wraps an exception thrown by the method in TargetInvocationException; a
            // misspelled name gives a null method and a NullReferenceException.
            return typeof(Program).GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_Program, oArguments);
        }

        private T _Get<T>(string sField)
        {
            return (T)typeof(Program).GetField(sField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_Program);
        }

        private void _Set(string sField, object oValue)
        {
            typeof(Program).GetField(sField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_Program, oValue);
        }

        private string[] _Log()
        {
            // Splitting on '\n' and dropping empty entries means a trailing newline or a blank
            // line doesn't count as a log entry.
            return _Get<TextBox>("ValueProgress").Text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static DbConnection _Connect()
        {
            return SqlServer.OpenConnection(ConfigurationManager.ConnectionStrings["Database"].ConnectionString);
        }

        /// <summary>
        /// Runs the action with the settings row changed by the statement, then puts the row back.
        /// </summary>
        private static void _WithSettings(DbConnection oConnection, string sStatement, Dictionary<string, object> oParameters, Action oAction)
        {
            // The temporary table lives only in this connection's session, so the statement, the
            // action's own queries and the restore all have to use this same connection. A nested
            // call would fail, because the table already exists.
            DataBase.Execute(oConnection, "create temp table settings_saved as select * from settings", -1);
            try
            {
                DataBase.Execute(oConnection, sStatement, oParameters);
                oAction();
            }
            finally
            {
                // Runs even if the action throws: the current rows are replaced by the saved copy
                // and the temporary table is dropped.
                DataBase.Execute(oConnection, "delete from settings; insert into settings select * from settings_saved; drop table settings_saved", -1);
            }
        }

        /// <summary>
        /// A project with its client, year and make (the property tiles 106, 100 and 101).
        /// </summary>
        private static int _NewProject(DbConnection oConnection, string sClient, string sYear, string sMake)
        {
            Dictionary<string, object> oUser = new Dictionary<string, object> { { "@user_id", -1 } };
            // "returning project_id" hands back the new project's id as the single cell of the
            // result.
            int iProjectId = (int)DataBase.GetDataTable(oConnection, "insert into project (create_user_id, modify_user_id) values (@user_id, @user_id) returning project_id", oUser).Rows[0][0];
            foreach (var oTile in new[] { (100, sYear), (101, sMake), (106, sClient) })
                DataBase.Execute(oConnection, "insert into project_tiles (project_id, tile_id, text_value) values (@project_id, @tile_id, @text_value)",
                    new Dictionary<string, object> { { "@project_id", iProjectId }, { "@tile_id", oTile.Item1 }, { "@text_value", oTile.Item2 } });
            return iProjectId;
        }

        /// <summary>
        /// A backup file read as the site reads an uploaded project: decrypted, unzipped, XML with its schema.
        /// </summary>
        private static DataSet _ReadBackup(string sPath)
        {
            DataSet oData = new DataSet();
            MemoryStream oXml = new MemoryStream();
            using (FileStream oFile = File.OpenRead(sPath))
                Security.UnGZip(oFile, oXml);
            oXml.Position = 0;
            // ReadXml also reads the schema written inline, so the tables keep their names and
            // column types.
            oData.ReadXml(oXml);
            return oData;
        }

        /// <summary>
        /// The file uploaded to the site's project import, as its form sends it; the reply.
        /// </summary>
        private static string _ImportThroughSite(string sPath)
        {
            string sBoundary = "----" + Guid.NewGuid().ToString("N");
            byte[] oHead = Encoding.UTF8.GetBytes("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"Project:Import:File\"; filename=\"" + Path.GetFileName(sPath) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            byte[] oTail = Encoding.UTF8.GetBytes("\r\n--" + sBoundary + "--\r\n");
            // A fresh SiteClient is used, so the upload doesn't depend on any other client's
            // session.
            return new SiteClient().Send("POST", "AJAX/Project/Import.aspx", "multipart/form-data; boundary=" + sBoundary, oHead.Concat(File.ReadAllBytes(sPath)).Concat(oTail).ToArray()).Text;
        }

        /// <summary>
        /// A package as the update server holds it, zipped with the package password; a name ending in
        /// "/" is a folder.
        /// </summary>
        private static byte[] _Zip(params (string Name, object Content)[] oEntries)
        {
            MemoryStream oStream = new MemoryStream();
            using (ZipOutputStream oZip = new ZipOutputStream(oStream))
            {
                // The same password is set on every entry that follows.
                oZip.Password = Settings.Password;
                foreach (var oEntry in oEntries)
                {
                    // A byte array is used as it is, a string is UTF-8 encoded, and null, as for
                    // folder entries, gives no bytes.
                    byte[] oBytes = oEntry.Content as byte[] ?? Encoding.UTF8.GetBytes((string)oEntry.Content ?? "");
                    oZip.PutNextEntry(new ZipEntry(oEntry.Name));
                    oZip.Write(oBytes, 0, oBytes.Length);
                }
            }
            return oStream.ToArray();
        }

        /// <summary>
        /// A static update server at the configured address, serving the files below it until disposed.
        /// </summary>
        private static IDisposable _Serve(params (string Path, object Content)[] oFiles)
        {
            HttpListener oListener = new HttpListener();
            AsyncCallback oAnswer = null;
            // Declared first and assigned afterwards so that the callback can pass itself to
            // BeginGetContext again.
            oAnswer = oResult =>
            {
                try
                {
                    HttpListenerContext oContext = oListener.EndGetContext(oResult);
                    // The next request is accepted before this one is answered, so the listener
                    // keeps serving requests one after another.
                    oListener.BeginGetContext(oAnswer, null);
                    // Compares the full URL without its query against the update address plus each
                    // path; when nothing matches, the default tuple has a null Path.
                    var oFile = oFiles.FirstOrDefault(o => Settings.UpdateAddress + o.Path == oContext.Request.Url.GetLeftPart(UriPartial.Path));
                    byte[] oBytes = oFile.Content as byte[] ?? Encoding.ASCII.GetBytes((string)oFile.Content ?? "");
                    // An unknown path gets a 404 with an empty body.
                    oContext.Response.StatusCode = oFile.Path == null ? 404 : 200;
                    oContext.Response.OutputStream.Write(oBytes, 0, oBytes.Length);
                    oContext.Response.Close();
                }
                catch
                {
                }
            };
            oListener.Prefixes.Add(Settings.UpdateAddress);
            oListener.Start();
            oListener.BeginGetContext(oAnswer, null);
            // Disposing the returned HttpListener closes it and ends the serving.
            return oListener;
        }

        /// <summary>
        /// The service as the updater started it again: the process with the test's mark in its
        /// environment and the service's exe on its command line.
        /// </summary>
        private static Process _FindStarted(string sMark)
        {
            // Looks through /proc, which exists only on Linux; processes that exit or can't be
            // read are skipped by the catch, and the first match is returned.
            foreach (string sProcess in Directory.GetDirectories("/proc"))
            {
                try
                {
                    if (File.ReadAllText(Path.Combine(sProcess, "environ")).Contains(sMark) && File.ReadAllText(Path.Combine(sProcess, "cmdline")).Contains(_ServiceExe))
                        return Process.GetProcessById(int.Parse(Path.GetFileName(sProcess)));
                }
                catch
                {
                }
            }
            return null;
        }
    }
}
