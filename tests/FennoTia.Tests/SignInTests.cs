/*
 * Runs against a second site and database where sign-in is required, inserting users straight into
 * the users table and signing in through the log-on form on Main.aspx. A post to a configuration
 * endpoint serves as a probe of access: before sign-in it is refused, after sign-in with access
 * level 3 it succeeds, and a level 1 user is refused and signed out. Users get generated unique
 * names, so tests never collide in the shared database.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Net;
using GALTAVO.Framework.DataAccess;
using Xunit;

namespace FennoTia.Tests
{
    /// <summary>
    /// Sign-in on the site that scripts/test.sh starts with authentication on (FENNOTIA_SIGNIN_SITE,
    /// database fennotia_signin, whose settings require authentication): Main's log-on control, and the
    /// privilege check of a signed-in user.
    /// </summary>
    public class SignInTests
    {
        /// <summary>
        /// Base URL of the sign-in site, falling back to a local port when the variable is unset;
        /// every request path is appended to it.
        /// </summary>
        private static readonly string Site = Environment.GetEnvironmentVariable("FENNOTIA_SIGNIN_SITE") ?? "http://127.0.0.1:8081/";
        private const string Database = "Data Source=127.0.0.1,1433;Initial Catalog=fennotia_signin;User ID=fennotia;Password=fennotia";
        private const string Configure = "AJAX/Configuration/Set_Order_Category.aspx";

        private readonly SiteClient _Client = new SiteClient();

        /// <summary>A user with the password "secret", stored the way the README adds one (md5); its name.</summary>
        private static string _NewUser(long iAccessLevel, bool bIsActive = true)
        {
            // The GUID suffix keeps each user name unique across tests and runs.
            string sUsername = "user" + Guid.NewGuid().ToString("N");
            Dictionary<string, object> oParameters = new Dictionary<string, object> { { "@username", sUsername }, { "@access_level", iAccessLevel }, { "@is_active", bIsActive } };
            using (DbConnection oConnection = SqlServer.OpenConnection(Database))
            {
                DataBase.Execute(oConnection, "insert into users (username, password, access_level, is_active) values (@username, md5('secret'), @access_level, @is_active)", oParameters);
            }
            return sUsername;
        }

        private SiteResponse _LogOn(string sUsername, string sPassword)
        {
            return _Client.Post(Site + "Main.aspx", "LogOn:Username", sUsername, "LogOn:Password", sPassword);
        }

        private SiteResponse _Main()
        {
            return _Client.Get(Site + "Main.aspx");
        }

        private string _Post(string sPath)
        {
            // The probe posts an Order of two categories; only the reply text is checked.
            return _Client.Post(Site + sPath, "Order", "100|101").Text;
        }

        [Fact]
        public void UserSignsInFromMainAndUsesTheSite()
        {
            string sUsername = _NewUser(3);
            SiteResponse oPage = _Main();
            Assert.Contains(":: Log On</title>", oPage.Text);
            Assert.True(oPage.HasElement("LogOnForm"));
            Assert.False(oPage.HasElement("FilterProjectForm"));
            // Before sign-in the probe is answered with "!".
            Assert.Equal("!", _Post(Configure));

            // A successful log-on answers with a redirect, 302 Found, rather than a page.
            Assert.Equal(HttpStatusCode.Found, _LogOn(sUsername, "secret").Status);

            oPage = _Main();
            Assert.True(oPage.HasElement("FilterProjectForm"));
            Assert.False(oPage.HasElement("LogOnForm"));
            Assert.Equal("$", _Post(Configure));
        }

        [Fact]
        public void WrongPasswordAndInactiveUserAreRefused()
        {
            Assert.Contains("The user name or password is not correct.", _LogOn(_NewUser(3), "wrong").Text);
            Assert.Contains("This user account is not active.", _LogOn(_NewUser(3, false), "secret").Text);

            Assert.True(_Main().HasElement("LogOnForm"));
        }

        [Fact]
        public void UserWithoutConfigurePrivilegeIsRefusedConfigurationAndSignedOut()
        {
            // Access level 1 can sign in but, unlike level 3, is refused the configuration probe.
            Assert.Equal(HttpStatusCode.Found, _LogOn(_NewUser(1), "secret").Status);
            Assert.True(_Main().HasElement("FilterProjectForm"));

            // The refusal text starts with the control character U+0001, and the session ends, so
            // the next Main shows the log-on form.
            Assert.Equal("\u0001An illegal request to a restricted item was detected.", _Post(Configure));
            Assert.True(_Main().HasElement("LogOnForm"));
        }
    }
}
