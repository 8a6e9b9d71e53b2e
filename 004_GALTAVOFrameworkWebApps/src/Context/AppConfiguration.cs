using System.Configuration;
using GALTAVO.Framework.Extensions;


namespace GALTAVO.Framework.WebApps.Context
{
    /// <summary>
    /// Contains application configuration helper methods.
    /// </summary>
    public static class AppConfiguration
    {
        /// <summary>
        /// Gets the app setting entry value for the given key.
        /// </summary>
        public static string GetValue( string sKey )
        {
            // A missing key yields an empty string rather than null, so callers can chain string
            // calls and parse defaults without null checks.
            return ConfigurationManager.AppSettings[sKey].IfNull( "" );
        }

        /// <summary>
        /// Gets the connection string by name.
        /// </summary>
        public static string GetConnection( string sName )
        {
            // A connection name not present in the configuration yields an empty string instead of
            // throwing.
            return (ConfigurationManager.ConnectionStrings[sName].IsNull() ? "" : ConfigurationManager.ConnectionStrings[sName].ConnectionString);
        }
    }
}
