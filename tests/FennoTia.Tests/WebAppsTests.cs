/*
 * Tests for the FennoTia web-app layer: settings loading from a database, project name building,
 * user privilege checks and the validator's HTTP post. Several tests reach non-public members by
 * reflection: a User constructor that takes a DataRow, and Validator's _PostDataTable on an
 * instance built without running any constructor. The validator tests stand up a one-request
 * HttpListener on a loopback port. That server decodes what the validator sent and returns bytes
 * chosen by each test, so both the request format and the reply handling are checked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using FennoTia.Common;
using FennoTia.WebApps;
using GALTAVO.Framework.DataAccess;
using Xunit;

namespace FennoTia.Tests
{
    public class SettingsLoadTests
    {
        [Fact]
        public void SettingsComeFromGetSettingsOrStayAtTheirDefaults()
        {
            // Needs a reachable database at DatabaseTests.ConnectionString; the expected values
            // below come from that database's settings rather than from the defaults.
            using (DbConnection oConnection = SqlServer.OpenConnection(DatabaseTests.ConnectionString))
            {
                Settings oSettings = Settings.Load(oConnection);
                Assert.Equal("Manufacturer", oSettings.ProjectProperties[Properties.ProductManufacturer]);
                Assert.Equal("", oSettings.Findings["A"]);
            }

            // A connection that can't be read gives the defaults.
            Settings oDefaults = Settings.Load(new SqlConnection(DatabaseTests.ConnectionString));
            Assert.Empty(oDefaults.ProjectProperties);
            // The expected defaults are no project properties, finding "A" labelled "Safety
            // Deficiencies", and font size 12.
            Assert.Equal("Safety Deficiencies", oDefaults.Findings["A"]);
            Assert.Equal(12, oDefaults.FontSize);
        }
    }

    public class ProjectNamingTests
    {
        [Fact]
        public void TitlesLeaveOutClientsAndFileNamesLeadWithThem()
        {
            // The default naming order from a null argument is used for every name type below.
            List<Properties> oOrder = ProjectHelper.GetNamingOrderDefault(null);
            Dictionary<Properties, string> oValues = new Dictionary<Properties, string>
            {
                { Properties.ClientName, "Ann Lee\nBob Roe" },
                { Properties.ProductYear, "1998" },
                { Properties.ProductManufacturer, "Sea Ray" },
                { Properties.ProductModel, "280" },
                { Properties.ProductDesignation, "Blue Moon" }
            };

            // The two-line client value becomes "Multiple Clients - " at the front of the file
            // name, and the designation is appended unquoted.
            Assert.Equal("Multiple Clients - 1998 Sea Ray 280 Blue Moon", ProjectHelper.GetName(oValues, oOrder, ProjectHelper.NameTypes.FileName));
            // The screen title leaves the client out and wraps the designation in double quotes.
            Assert.Equal("1998 Sea Ray 280 \"Blue Moon\"", ProjectHelper.GetName(oValues, oOrder, ProjectHelper.NameTypes.ScreenTitle));
            Assert.Equal("1998 Sea Ray 280", ProjectHelper.GetName(oValues, oOrder, ProjectHelper.NameTypes.PublishTitle));
            // With no property values at all, the name falls back to
            // ProjectHelper.DefaultProjectName.
            Assert.Equal(ProjectHelper.DefaultProjectName, ProjectHelper.GetName(new Dictionary<Properties, string>(), oOrder, ProjectHelper.NameTypes.ScreenTitle));
        }
    }

    public class UserTests
    {
        [Fact]
        public void PrivilegeIsABitOfAnAccessLevel()
        {
            // Arguments are the pos, central and reporting access-level ids, in that order.
            // Central level 1 is expected to grant Logon but not Configure.
            User oClerk = _NewUser(0, 1, 0);
            Assert.True(oClerk.HasPrivilege(Privileges.Logon));
            Assert.False(oClerk.HasPrivilege(Privileges.Configure));
            Assert.True(_NewUser(2, 0, 0).HasPrivilege(Privileges.Configure));
            // With all three levels at 0, not even Logon is granted.
            Assert.False(_NewUser(0, 0, 0).HasPrivilege(Privileges.Logon));
        }

        /// <summary>
        /// Builds a one-row table holding every column the User constructor is given here, then
        /// invokes that non-public constructor with the row.
        /// </summary>
        private static User _NewUser(long iPos, long iCentral, long iReporting)
        {
            DataTable oTable = new DataTable();
            // Flat list of column-name/value pairs. Even indexes hold names, and the odd index
            // after each holds its value.
            object[] oValues =
            {
                "user_id", 1, "is_active", true, "password", "", "password_reset_time", DateTimeOffset.Now,
                "access_level_id_pos", iPos, "access_level_id_central", iCentral, "access_level_id_reporting", iReporting,
                "maximum_bonus_percent", 0, "has_bank_account", false, "first_name", "", "last_name", "", "is_salary", false,
                "payroll_id", "", "hire_date", DateTime.Today, "start_date", DateTime.Today, "termination_date", DBNull.Value,
                "base_location_id", 0, "is_clocked_in", false, "last_clock_time", DBNull.Value, "password_lifespan", 0
            };
            for (int i = 0; i < oValues.Length; i += 2)
            {
                // A DBNull value has no useful type, so its column is typed object; every other
                // column takes the runtime type of its sample value.
                oTable.Columns.Add((string)oValues[i], oValues[i + 1] == DBNull.Value ? typeof(object) : oValues[i + 1].GetType());
            }
            DataRow oRow = oTable.NewRow();
            for (int i = 0; i < oValues.Length; i += 2)
            {
                oRow[(string)oValues[i]] = oValues[i + 1];
            }
            return (User)Activator.CreateInstance(typeof(User), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { oRow }, null);
        }
    }

    public class ValidatorTests
    {
        [Fact]
        public void PostAndReplyTravelEncryptedAsDataTables()
        {
            DataTable oPosted = null;
            // The handler plays the server. It unpacks the gzipped request body into a DataTable,
            // then answers with a gzipped one-row Status table.
            DataTable oReply = _Post(oBody =>
            {
                oPosted = new DataTable();
                MemoryStream oXml = new MemoryStream();
                Security.UnGZip(oBody, oXml);
                oXml.Position = 0;
                oPosted.ReadXml(oXml);

                DataTable oAnswer = new DataTable("Status");
                oAnswer.Columns.Add("status", typeof(int));
                oAnswer.Columns.Add("base_rate", typeof(decimal));
                oAnswer.Rows.Add((int)ValidationStatuses.NotPurchased, 24.95m);
                MemoryStream oOut = new MemoryStream();
                // The schema is written with the data so the reader on the other side gets typed
                // int and decimal columns back.
                oAnswer.WriteXml(oOut, XmlWriteMode.WriteSchema);
                oOut.Position = 0;
                MemoryStream oPacked = new MemoryStream();
                Security.GZip(oOut, oPacked);
                return oPacked.ToArray();
            }, out string sError);

            Assert.Null(sError);
            Assert.Equal("PostData", oPosted.TableName);
            Assert.Equal("someone@example.com", oPosted.Rows[0]["username"]);
            // The reply row carries (int)ValidationStatuses.NotPurchased, which the test expects
            // to arrive as 4.
            Assert.Equal(4, oReply.Rows[0]["status"]);
            Assert.Equal(24.95m, oReply.Rows[0]["base_rate"]);
        }

        [Fact]
        public void PlainReplyIsRefused()
        {
            // The reply is plain UTF-8 XML that has not been through Security.GZip.
            DataTable oReply = _Post(oBody => System.Text.Encoding.UTF8.GetBytes("<Status><status>5</status></Status>"), out string sError);

            Assert.Null(oReply);
            Assert.Equal("Failed to retrieve a valid response from the remote server.", sError);
        }

        /// <summary>
        /// Runs Validator's own post of a one-row PostData table against a listener on this machine
        /// that answers with the bytes oRespond makes of the request body.
        /// </summary>
        private static DataTable _Post(Func<Stream, byte[]> oRespond, out string sError)
        {
            // Binding to port 0 lets the OS pick a free loopback port. It is read, then released
            // so HttpListener can claim it.
            TcpListener oFree = new TcpListener(IPAddress.Loopback, 0);
            oFree.Start();
            int iPort = ((IPEndPoint)oFree.LocalEndpoint).Port;
            oFree.Stop();

            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
            oListener.Start();
            try
            {
                // Serves exactly one request on a worker thread while the validator posts from
                // this thread.
                Task oServer = Task.Run(() =>
                {
                    HttpListenerContext oContext = oListener.GetContext();
                    byte[] oBytes = oRespond(oContext.Request.InputStream);
                    oContext.Response.OutputStream.Write(oBytes, 0, oBytes.Length);
                    oContext.Response.Close();
                });

                DataTable oPost = new DataTable("PostData");
                oPost.Columns.Add("username", typeof(string));
                oPost.Rows.Add("someone@example.com");

                // GetUninitializedObject creates the Validator without running a constructor, so
                // every field starts at its default.
                Validator oValidator = (Validator)FormatterServices.GetUninitializedObject(typeof(Validator));
                MethodInfo oMethod = typeof(Validator).GetMethod("_PostDataTable", BindingFlags.Instance | BindingFlags.NonPublic);
                // Passes the status URL on the test port, the one-row PostData table, and 30 as
                // the third argument.
                DataTable oReply = (DataTable)oMethod.Invoke(oValidator, new object[] { "http://127.0.0.1:" + iPort + "/Purchase/Get_Status.aspx", oPost, 30 });
                // Waits at most 30 seconds for the server task to finish before reading the
                // outcome.
                oServer.Wait(30000);
                // The error text is read only after the call has set HasError.
                sError = oValidator.HasError ? oValidator.Error : null;
                return oReply;
            }
            finally
            {
                // Closing in finally frees the port and listener even when the post or an
                // assertion throws.
                oListener.Close();
            }
        }
    }
}
