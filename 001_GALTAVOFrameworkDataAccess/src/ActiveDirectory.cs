namespace GALTAVO.Framework.DataAccess
{
  using System;
  using System.DirectoryServices;
  using System.Text;

  using GALTAVO.Framework.Extensions;

  /// <summary>Encapsulates the functionality for interacting with LDAP based directories.</summary>
  public sealed class ActiveDirectory : Directory
  {
    #region Public Fields

    /// <summary>
    /// This is the RootDSE entry name, appended to a server path so that naming-context attributes
    /// can be read.
    /// </summary>
    public static readonly string Root = "RootDse";

    #endregion Public Fields

    #region Private Constructors

    /// <summary>Protect the convenience class from being instantiated.</summary>
    private ActiveDirectory()
    {
    }

    #endregion Private Constructors

    #region Public Static Methods

    /// <summary>Gets the root context for a Directory Server.</summary>
    /// <param name="oConnection">A DirectoryEntry connection.</param>
    /// <returns>A string containing the root context.</returns>
    public static string GetRootContext
      (
        DirectoryEntry oConnection
      ) {
      // These naming-context attributes are read from the RootDSE, so the connection must be bound
      // to that entry.
      return
        Directory.GetProperty(oConnection, "rootDomainNamingContext");
    }

    /// <summary>Gets the default context for a Directory Server.</summary>
    /// <param name="oConnection">A DirectoryEntry connection.</param>
    /// <returns>A string containing the default context.</returns>
    public static string GetDefaultContext
      (
        DirectoryEntry oConnection
      ) {
      // Gives "" when the attribute is absent, for example when the connection does not point at
      // the RootDSE.
      return
        Directory.GetProperty(oConnection, "defaultNamingContext");
    }

    /// <summary>Gets the default configuration context for a Directory Server.</summary>
    /// <param name="oConnection">A DirectoryEntry connection.</param>
    /// <returns>A string containing the default configuration context.</returns>
    public static string GetConfigurationContext
      (
        DirectoryEntry oConnection
      ) {
      // Gives "" when the attribute is absent, which then makes GetPartitionsContext return just
      // "CN=Partitions,".
      return
        Directory.GetProperty(oConnection, "configurationNamingContext");
    }

    /// <summary>Gets the default partitions configuration context for a Directory Server.</summary>
    /// <param name="oConnection">A DirectoryEntry connection.</param>
    /// <returns>A string containing the default partition configuration context.</returns>
    public static string GetPartitionsContext
      (
        DirectoryEntry oConnection
      ) {
      // Return it.
      return
        ("CN=Partitions," + ActiveDirectory.GetConfigurationContext(oConnection));
    }

    /// <summary>Gets the path of the domain context with the specified NetBios name.</summary>
    /// <param name="sConnection">A System.String containing the connection path.</param>
    /// <param name="sLogon">A System.String containing the logon name to use for authentication.</param>
    /// <param name="sPassword">A System.String containing the password to use for authentication.</param>
    /// <param name="sNetBiosName">A System.String containing the NetBios name of the domain remote context.</param>
    /// <returns>A System.String containing the path of the specified domain's naming context.</returns>
    public static string GetDomainPath
      (
        string sConnection,
        string sLogon,
        string sPassword,
        string sNetBiosName
      ) {
      // Local variables.
      DirectoryEntry oConnection;
      // Domain partitions are crossRef objects that sit directly under CN=Partitions, which is why
      // the search below uses a OneLevel scope.
      string sFilter;
      // nCName is the attribute holding the domain's naming context, such as "DC=corp,DC=local".
      string sAttribute;
      // Stays null when no crossRef matches, and GetProperty then returns "".
      SearchResult oResult;
      // Comes back as "" when no domain has that NetBIOS name.
      string sDomainPath;

      // Open a connection to the partitions container.
      oConnection = ActiveDirectory.GetPartitionsConnection
        (sConnection,
         sLogon,
         sPassword
        );

      // Build the filter to find the domain by NetBios name.
      sFilter = "(nETBIOSName=" + Directory.EscapeFilter(sNetBiosName) + ")";

      // Indicate which attribute to load.
      sAttribute = "nCName";

      // Run the search.
      oResult = Directory.GetSearchResult(
        oConnection,
        sFilter,
        sAttribute,
        SearchScope.OneLevel);

      // Get the domain path.
      sDomainPath = Directory.GetProperty(oResult, sAttribute);

      // Disconnect from the partitions container.
      Directory.CloseConnection(oConnection);

      // Return the path.
      return sDomainPath;
    }

    /// <summary>Gets the NetBios name of the domain having the specified naming context.</summary>
    /// <param name="sConnection">A System.String containing the connection path.</param>
    /// <param name="sLogon">A System.String containing the logon name to use for authentication.</param>
    /// <param name="sPassword">A System.String containing the password to use for authentication.</param>
    /// <param name="sNcName">A System.String containing the name of the naming context of the domain to retrieve.</param>
    /// <returns>A System.String containing the NetBios name of the specified domain's naming context.</returns>
    public static string GetDomainNetBiosName
      (
        string sConnection,
        string sLogon,
        string sPassword,
        string sNcName
      ) {
      // Local variables.
      DirectoryEntry oConnection;
      // The naming context is escaped before going into the filter, so "*" or "(" inside it cannot
      // change the filter's meaning.
      string sFilter;
      // nETBIOSName holds the domain's short name on its crossRef entry.
      string sAttribute;
      // Stays null when no crossRef matches, and GetProperty then returns "".
      SearchResult oResult;
      // Comes back as "" when no partition has that naming context.
      string sDomainNetBiosName;

      // Open a connection to the partitions container.
      oConnection = ActiveDirectory.GetPartitionsConnection
        (sConnection,
         sLogon,
         sPassword
        );

      // Build the filter to find the domain by naming context.
      sFilter = "(nCName=" + Directory.EscapeFilter(sNcName) + ")";

      // Indicate which attribute to load.
      sAttribute = "nETBIOSName";

      // Run the search.
      oResult = Directory.GetSearchResult(
        oConnection,
        sFilter,
        sAttribute,
        SearchScope.OneLevel);

      // Get the domain NetBios name.
      sDomainNetBiosName = Directory.GetProperty(oResult, sAttribute);

      // Disconnect from the partitions container.
      Directory.CloseConnection(oConnection);

      // Return the name.
      return sDomainNetBiosName;
    }

    /// <summary>Gets the canonical domain path portion from a distinguished name.</summary>
    /// <param name="sDistinguishedName">The distinguished name from which to find the server.</param>
    /// <returns>The canonical domain path.</returns>
    public static string GetPathFromDistinguishedName
      (
        string sDistinguishedName
      ) {
      // Check for invalid parameter.
      sDistinguishedName = sDistinguishedName.IfNull("");

      // Find the DC designator.
      int iPos =
        sDistinguishedName.IndexOf("DC=", StringComparison.OrdinalIgnoreCase);

      // Return no path if no DC designator.
      if (iPos < 0) {
        // Names with no DC component, such as a configuration-only name, give an empty path.
        return "";
      }

      // Return just the domain portion.
      return sDistinguishedName.Substring(iPos);
    }

    /// <summary>Get the SID as a string from an array of bytes.</summary>
    /// <param name="oSid">A System.Byte[].</param>
    /// <returns>A String containing the SID.</returns>
    public static string GetSid
      (
        byte[] oSid
      ) {
      // Local variables
      System.Text.StringBuilder sbSid = new StringBuilder("S-");

      // Byte 0 is the revision, which gives the "S-1" prefix.
      sbSid.Append(oSid[0].ToString());

      // Bytes 2 to 7 hold the 48-bit identifier authority, stored most significant byte first.
      string sNumber;
      long lNumber;
      // An authority that does not fit in 32 bits (byte 2 or 3 non-zero) is written in
      // hexadecimal.
      if ((oSid[2] != 0 || oSid[3] != 0)) {
        sNumber = string.Format
        (
          "0x{0:x2}{1:x2}{2:x2}{3:x2}{4:x2}{5:x2}",
          (Int16)oSid[2],
          (Int16)oSid[3],
          (Int16)oSid[4],
          (Int16)oSid[5],
          (Int16)oSid[6],
          (Int16)oSid[7]
        );

        sbSid.Append("-");
        sbSid.Append(sNumber);
      } else {
        lNumber = (
                  oSid[7]
                  + (oSid[6] << 8)
                  + (oSid[5] << 16)
                  + ((long)oSid[4] << 24)
                  );

        sbSid.Append("-");
        sbSid.Append(lNumber.ToString());
      }

      // Byte 1 is the number of subauthorities; each one is a 4-byte little-endian value starting
      // at offset 8.
      int iSubAuthorityCount = Convert.ToInt32(oSid[1]);
      int iStartPosition = 0;
      int iLoopCounter;
      uint iSubAuthority;
      // For example, a count of 5 reads offsets 8, 12, 16, 20 and 24, so the array must hold at
      // least 28 bytes or BitConverter throws.
      for (iLoopCounter = 0; iLoopCounter <= iSubAuthorityCount - 1; iLoopCounter++) {
        iStartPosition = 8 + (iLoopCounter * 4);
        // The value is read as unsigned, so a subauthority such as 4294967295 prints as that
        // number rather than as -1.
        iSubAuthority = BitConverter.ToUInt32(oSid, iStartPosition);

        sbSid.Append("-");
        sbSid.Append(iSubAuthority.ToString());
      }

      return sbSid.ToString();
    }

    #endregion Public Static Methods

    #region Private Static Methods

    /// <summary>Gets a connection to the Partitions container of an Active Directory directory.</summary>
    /// <param name="sConnection">A System.String containing the connection path.</param>
    /// <param name="sLogon">A System.String containing the logon name to use for authentication.</param>
    /// <param name="sPassword">A System.String containing the password to use for authentication.</param>
    /// <returns>A System.DirectoryServices.DirectoryEntry in the Partitions naming context of the directory.</returns>
    private static DirectoryEntry GetPartitionsConnection
      (
        string sConnection,
        string sLogon,
        string sPassword
      ) {
      // Local variables.
      DirectoryEntry oConnection;
      // The partitions container is found through the RootDSE, so the caller only needs to supply
      // a server path.
      string sNamingContext;
      // The RootDSE connection is closed before this one is opened, so only one binding is held at
      // a time.
      DirectoryEntry oPartitionsContext;

      // Open the RootDSE connection.
      oConnection = Directory.OpenConnection(
        Directory.AppendPath(sConnection, ActiveDirectory.Root),
        sLogon,
        sPassword,
        AuthenticationTypes.Secure);

      // Get the partitions naming context.
      sNamingContext = Directory.AppendPath(
                 sConnection,
                 ActiveDirectory.GetPartitionsContext(oConnection));

      // Disconnect from the RootDse context.
      Directory.CloseConnection(oConnection);

      // Connect to the partitions naming context.
      oPartitionsContext = Directory.OpenConnection(
                             sNamingContext,
                             sLogon,
                             sPassword,
                             AuthenticationTypes.Secure);

      // The caller owns the returned entry and must close it.
      return oPartitionsContext;
    }

    #endregion Private Static Methods
  }
}
