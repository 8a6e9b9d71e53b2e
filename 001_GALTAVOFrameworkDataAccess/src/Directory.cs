namespace GALTAVO.Framework.DataAccess
{
  using System;
  using System.Collections;
  using System.Collections.Specialized;
  using System.Data;
  using System.DirectoryServices;
  using System.Text;

  using GALTAVO.Framework.Extensions;

  /// <summary>Encapsulates the functionality for interacting with LDAP based directories.</summary>
  public abstract class Directory
  {
    #region Public Static Methods

    /// <summary>Opens a connction to the directory object at the specified path using the specified credentials.</summary>
    /// <param name="sConnection">The DirectoryEntry connection string for the directory object to open.</param>
    /// <param name="sUsername">A System.String containing the username to use when authenticating.</param>
    /// <param name="sPassword">A System.String containing the password to use when authenticating.</param>
    /// <param name="oAuthenticationMethod">One of the System.DirectoryServices.AuthenticationTypes values.</param>
    /// <returns>A DirectoryEntry object for the connection.</returns>
    public static DirectoryEntry OpenConnection
      (
        string sConnection,
        string sUsername,
        string sPassword,
        AuthenticationTypes oAuthenticationMethod
      ) {
      // Open a connection.
      DirectoryEntry oConnection =
        new DirectoryEntry
        (
          sConnection,
          sUsername,
          sPassword,
          oAuthenticationMethod
        );
      // Test the connection.
      object oNativeObject = oConnection.NativeObject;

      // Reading NativeObject forces the bind, so a bad path or bad credentials throw here rather
      // than on first use of the entry; the read value itself is discarded.
      return oConnection;
    }

    /// <summary>Opens a connction to the directory object at the specified path using the specified credentials.</summary>
    /// <param name="sProtocol">A System.String containing the name of the protocol to use when connecting.  Usually either 'LDAP' or 'GC'.</param>
    /// <param name="sServer">A System.String containing the name of the server to which to connect.</param>
    /// <param name="sPath">A System.String containing the path of the object in the directory to which to connect.</param>
    /// <param name="iPort">A System.Int32 containing the port number to use when connecting.</param>
    /// <param name="sUsername">A System.String containing the username to use when authenticating.</param>
    /// <param name="sPassword">A System.String containing the password to use when authenticating.</param>
    /// <param name="oAuthenticationMethod">One of the System.DirectoryServices.AuthenticationTypes values.</param>
    /// <returns>A DirectoryEntry object for the connection.</returns>
    public static DirectoryEntry OpenConnection
      (
        string sProtocol,
        string sServer,
        string sPath,
        int iPort,
        string sUsername,
        string sPassword,
        AuthenticationTypes oAuthenticationMethod
      ) {
      // Open a connection.
      string sConnection = sProtocol + "://" + sServer;

      sConnection += (iPort < 1 ? "" : (":" + iPort));
      // The slash is always appended, so an empty path yields a connection string ending in "/".
      sConnection += "/";
      // Forward slashes inside the path are escaped so they are not read as separators in the
      // ADsPath.
      sConnection +=
        (sPath.IfNull("").IsEmpty() ? "" : Directory.EscapePath(sPath));

      return Directory.OpenConnection
      (
        sConnection,
        sUsername,
        sPassword,
        oAuthenticationMethod
      );
    }

    /// <summary>Disconnects from the specified Directory Server.</summary>
    /// <param name="oConnection">The connection to the Directory Server.</param>
    public static void CloseConnection
      (
        DirectoryEntry oConnection
      ) {
      // Close the connection.
      try {
        // Any exception from Close is swallowed, so callers can call this on a connection that
        // already failed without guarding it.
        oConnection.Close();
      } catch {
        // We don't want to spend time cleaning up.
      }
    }

    /// <summary>Gets the results of a search against the directory.</summary>
    /// <param name="oConnection">A DirectoryEntry connection.</param>
    /// <param name="sSearchFilter">A System.String containing the filter to use for the search specified in RFC 2254 format.</param>
    /// <param name="oRetrievalAttributes">A System.Collections.Specialized.StringCollection containing the attributes to load.</param>
    /// <param name="oSearchScope">A System.DirectoryServices.SearchScope indicating the search scope.</param>
    /// <param name="iMaxResults">A System.Int32 indicating the maximum number of results to return.</param>
    /// <returns>A System.DirectoryServices.SearchResultCollection containing the search results.</returns>
    public static SearchResultCollection GetSearchResults
      (
        DirectoryEntry oConnection,
        string sSearchFilter,
        StringCollection oRetrievalAttributes,
        SearchScope oSearchScope,
        int iMaxResults = 0
      ) {
      // Get a searcher.
      DirectorySearcher oSearcher =
        Directory.GetSearcher
        (
          oConnection,
          sSearchFilter,
          oRetrievalAttributes,
          oSearchScope,
          iMaxResults
        );

      // Get the search results.
      SearchResultCollection oResults = oSearcher.FindAll();

      // The collection is returned undisposed; the caller owns it and must dispose it to release
      // the unmanaged search handle.
      return oResults;
    }

    /// <summary>Gets the results of a search against the directory.</summary>
    /// <param name="oConnection">A DirectoryEntry connection.</param>
    /// <param name="sSearchFilter">A System.String containing the filter to use for the search specified in RFC 2254 format.</param>
    /// <param name="sRetrievalAttribute">A System.String containing the name of the attribute to load.</param>
    /// <param name="oSearchScope">A System.DirectoryServices.SearchScope indicating the search scope.</param>
    /// <param name="iMaxResults">A System.Int32 indicating the maximum number of results to return.</param>
    /// <returns>A System.DirectoryServices.SearchResultCollection containing the search results.</returns>
    public static SearchResultCollection GetSearchResults
      (
        DirectoryEntry oConnection,
        string sSearchFilter,
        string sRetrievalAttribute,
        SearchScope oSearchScope,
        int iMaxResults = 0
      ) {
      // Get attribute list.
      StringCollection oAttributes = new StringCollection();
      // A null or empty attribute name leaves the list empty, which makes the searcher load every
      // attribute rather than none.
      string sAttribute = sRetrievalAttribute.IfNull("");
      if (!sAttribute.IsEmpty()) {
        oAttributes.Add(sAttribute);
      }

      // Get the search results.
      return Directory.GetSearchResults
      (
        oConnection,
        sSearchFilter,
        oAttributes,
        oSearchScope,
        iMaxResults
      );
    }

    /// <summary>Gets the first result of a search against the directory.</summary>
    /// <param name="oConnection">A DirectoryEntry connection.</param>
    /// <param name="sSearchFilter">A System.String containing the filter to use for the search specified in RFC 2254 format.</param>
    /// <param name="oRetrievalAttributes">A System.Collections.Specialized.StringCollection containing the attributes to load.</param>
    /// <param name="oSearchScope">A System.DirectoryServices.SearchScope indicating the search scope.</param>
    /// <returns>A System.DirectoryServices.SearchResult containing the search result.</returns>
    public static SearchResult GetSearchResult
      (
        DirectoryEntry oConnection,
        string sSearchFilter,
        StringCollection oRetrievalAttributes,
        SearchScope oSearchScope
      ) {
      // Get a searcher.
      DirectorySearcher oSearcher =
        Directory.GetSearcher
        (
          oConnection,
          sSearchFilter,
          oRetrievalAttributes,
          oSearchScope,
          0
        );

      // Get the search results.
      SearchResult oResult = oSearcher.FindOne();

      // FindOne returns null when nothing matches; the GetProperty overloads turn a null result
      // into an empty string.
      return oResult;
    }

    /// <summary>Gets the first result of a search against the directory.</summary>
    /// <param name="oConnection">A DirectoryEntry connection.</param>
    /// <param name="sSearchFilter">A System.String containing the filter to use for the search specified in RFC 2254 format.</param>
    /// <param name="sRetrievalAttribute">A System.String containing the name of the attribute to load.</param>
    /// <param name="oSearchScope">A System.DirectoryServices.SearchScope indicating the search scope.</param>
    /// <returns>A System.DirectoryServices.SearchResult containing the search result.</returns>
    public static SearchResult GetSearchResult
      (
        DirectoryEntry oConnection,
        string sSearchFilter,
        string sRetrievalAttribute,
        SearchScope oSearchScope
      ) {
      // Get attribute list.
      StringCollection oAttributes = new StringCollection();
      // A null or empty attribute name leaves the list empty, which makes the searcher load every
      // attribute rather than none.
      string sAttribute = sRetrievalAttribute.IfNull("");
      if (!sAttribute.IsEmpty()) {
        oAttributes.Add(sAttribute);
      }

      // Get the search results.
      return Directory.GetSearchResult
      (
        oConnection,
        sSearchFilter,
        oAttributes,
        oSearchScope
      );
    }

    /// <summary>Appends a row to an existing data table using data from a DirectoryEntry.</summary>
    /// <param name="oConnection">A DirectoryEntry.</param>
    /// <param name="oTable">A System.Data.DataTable having columns corresponding to attributes of oConnection.</param>
    /// <param name="oColumns">System.Collections.Specialized.StringCollection object containing the column (attribute) names.</param>
    /// <returns>A System.Data.DataTable containing the appended row.</returns>
    public static DataTable AppendDataRow
      (
        DirectoryEntry oConnection,
        DataTable oTable,
        StringCollection oColumns
      ) {
      // Don't proceed if data are invalid.
      if (oConnection.IsNull()) {
        // A null entry adds no row and hands back the table unchanged, so callers can chain
        // without checking.
        return oTable;
      }

      // Append a row to the data table.
      DataRow oRow = oTable.NewRow();
      // Every name in oColumns must already be a column of oTable, or the indexer throws.
      foreach (string sName in oColumns) {
        // Multi-valued attributes arrive joined with ";" in one string cell.
        oRow[sName] = Directory.GetProperty(oConnection, sName);
      }
      oTable.Rows.Add(oRow);

      // Return table.
      return oTable;
    }

    /// <summary>Appends a row to an existing data table using data from a DirectoryEntry.</summary>
    /// <param name="oConnection">A DirectoryEntry.</param>
    /// <param name="oTable">A System.Data.DataTable having columns corresponding to attributes of oConnection.</param>
    /// <returns>A System.Data.DataTable containing the appended row.</returns>
    public static DataTable AppendDataRow
      (
        DirectoryEntry oConnection,
        DataTable oTable
      ) {
      // Get attributes.
      StringCollection oColumns = Directory.GetDataTableColumnList(oTable);

      // Append a row to the data table.
      return Directory.AppendDataRow(oConnection, oTable, oColumns);
    }

    /// <summary>Provides the results of a search against a Directory Server as a DataTable.</summary>
    /// <param name="oConnections">A System.DirectoryServices.DirectoryEntries object containing the search results.</param>
    /// <param name="sTableName">System.String containing the  name of the table to create.</param>
    /// <param name="oAttributes">System.Collections.Specialized.StringCollection object containing the names of the attributes to load as columns.</param>
    /// <returns>A System.Data.DataTable containing the entries.</returns>
    public static DataTable GetDataTable
      (
        DirectoryEntries oConnections,
        string sTableName,
        StringCollection oAttributes
      ) {
      // Instantiate data table.
      DataTable oTable = Directory.GetNewDataTable(sTableName, oAttributes);

      // Fill data table.
      foreach (DirectoryEntry oConnection in oConnections) {
        // The return value is ignored because AppendDataRow adds the row to oTable in place.
        Directory.AppendDataRow(oConnection, oTable, oAttributes);
      }

      // Return the data table.
      return oTable;
    }

    /// <summary>Provides the results of a search against a Directory Server as a DataTable.</summary>
    /// <param name="oConnections">A System.DirectoryServices.DirectoryEntries object containing the search results.</param>
    /// <param name="sTableName">System.String containing the  name of the table to create.</param>
    /// <returns>A System.Data.DataTable containing the entries.</returns>
    public static DataTable GetDataTable
      (
        DirectoryEntries oConnections,
        string sTableName
      ) {
      // Instantiate data table.
      DataTable oTable = null;

      // Fill data table.
      StringCollection oAttributes = null;
      // Columns are taken from the first entry only; later entries fill just those columns, and
      // attributes they alone have are dropped.
      int iCounter = 0;
      // With no entries the loop never runs and the method returns null, not an empty table.
      foreach (DirectoryEntry oConnection in oConnections) {
        if (iCounter == 0) {
          oTable = Directory.GetNewDataTable(sTableName, oConnection);
          oAttributes = Directory.GetDataTableColumnList(oTable);
        }
        iCounter++;
        // This reuses the column list built from the first entry, so it is not recomputed per row.
        Directory.AppendDataRow(oConnection, oTable, oAttributes);
      }

      // Return the data table.
      return oTable;
    }

    /// <summary>Provides the result of a search against a Directory Server as a DataTable.</summary>
    /// <param name="oConnection">A System.DirectoryServices.DirectoryEntry object containing the search results.</param>
    /// <param name="sTableName">System.String containing the  name of the table to create.</param>
    /// <param name="oAttributes">System.Collections.Specialized.StringCollection object containing the names of the attributes to load as columns.</param>
    /// <returns>A System.Data.DataTable containing the entry.</returns>
    public static DataTable GetDataTable
      (
        DirectoryEntry oConnection,
        string sTableName,
        StringCollection oAttributes
      ) {
      // Instantiate data table.
      DataTable oTable = Directory.GetNewDataTable(sTableName, oAttributes);

      // Fill it.
      return Directory.AppendDataRow(oConnection, oTable, oAttributes);
    }

    /// <summary>Provides the results of a search against a Directory Server as a DataTable.</summary>
    /// <param name="oConnection">A System.DirectoryServices.DirectoryEntry object containing the search results.</param>
    /// <param name="sTableName">System.String containing the  name of the table to create.</param>
    /// <returns>A System.Data.DataTable containing the entry.</returns>
    public static DataTable GetDataTable
      (
        DirectoryEntry oConnection,
        string sTableName
      ) {
      // Instantiate data table.
      DataTable oTable = Directory.GetNewDataTable(sTableName, oConnection);

      // Fill it.
      return Directory.AppendDataRow(oConnection, oTable);
    }

    /// <summary>Appends a row to an existing data table using data from a SearchResult.</summary>
    /// <param name="oSearchResult">A System.DirectoryServices.SearchResult.</param>
    /// <param name="oTable">A System.Data.DataTable having columns corresponding to attributes of oSearchResult.</param>
    /// <param name="oColumns">System.Collections.Specialized.StringCollection object containing the column (attribute) names.</param>
    /// <returns>A System.Data.DataTable containing the appended row.</returns>
    public static DataTable AppendDataRow
      (
        SearchResult oSearchResult,
        DataTable oTable,
        StringCollection oColumns
      ) {
      // Don't proceed if data are invalid.
      if (oSearchResult.IsNull()) {
        // A null result adds no row and hands back the table unchanged.
        return oTable;
      }

      // Append a row to the data table.
      DataRow oRow = oTable.NewRow();
      // Every name in oColumns must already be a column of oTable, or the indexer throws.
      foreach (string sName in oColumns) {
        // Multi-valued attributes arrive joined with ";" in one string cell.
        oRow[sName] = Directory.GetProperty(oSearchResult, sName);
      }
      // The row is added in place, so the same table instance is both modified and returned.
      oTable.Rows.Add(oRow);

      // Return table.
      return oTable;
    }

    /// <summary>Appends a row to an existing data table using data from a SearchResult.</summary>
    /// <param name="oSearchResult">A System.DirectoryServices.SearchResult.</param>
    /// <param name="oTable">A System.Data.DataTable having columns corresponding to attributes of oSearchResult.</param>
    /// <returns>A System.Data.DataTable containing the appended row.</returns>
    public static DataTable AppendDataRow
      (
        SearchResult oSearchResult,
        DataTable oTable
      ) {
      // Get attributes.
      StringCollection oColumns = Directory.GetDataTableColumnList(oTable);

      // Append a row to the data table.
      return Directory.AppendDataRow(oSearchResult, oTable, oColumns);
    }

    /// <summary>Provides the results of a search against a Directory Server as a DataTable.</summary>
    /// <param name="oSearchResults">A System.DirectoryServices.SearchResultCollection containing the search results.</param>
    /// <param name="sTableName">System.String containing the  name of the table to create.</param>
    /// <param name="oAttributes">System.Collections.Specialized.StringCollection object containing the names of the attributes to load as columns.</param>
    /// <returns>A System.Data.DataTable containing the search results.</returns>
    public static DataTable GetDataTable
      (
        SearchResultCollection oSearchResults,
        string sTableName,
        StringCollection oAttributes
      ) {
      // Instantiate data table.
      DataTable oTable = Directory.GetNewDataTable(sTableName, oAttributes);

      // Fill data table.
      foreach (SearchResult oSearchResult in oSearchResults) {
        // The return value is ignored because AppendDataRow adds the row to oTable in place.
        Directory.AppendDataRow(oSearchResult, oTable, oAttributes);
      }

      // Return the data table.
      return oTable;
    }

    /// <summary>Provides the results of a search against a Directory Server as a DataTable.</summary>
    /// <param name="oSearchResults">A System.DirectoryServices.SearchResultCollection object containing the search results.</param>
    /// <param name="sTableName">System.String containing the  name of the table to create.</param>
    /// <returns>A System.Data.DataTable containing the search results.</returns>
    public static DataTable GetDataTable
      (
        SearchResultCollection oSearchResults,
        string sTableName
      ) {
      // Instantiate data table.
      DataTable oTable =
        Directory.GetNewDataTable(sTableName, oSearchResults.Count > 0 ? oSearchResults[0] : null);

      // Fill data table.
      StringCollection oAttributes = Directory.GetDataTableColumnList(oTable);
      // Columns come from the first result only, so attributes present only on later results are
      // not loaded.
      foreach (SearchResult oSearchResult in oSearchResults) {
        Directory.AppendDataRow(oSearchResult, oTable, oAttributes);
      }

      // Return the data table.
      return oTable;
    }

    /// <summary>Provides the results of a search against a Directory Server as a DataTable.</summary>
    /// <param name="oSearchResult">A System.DirectoryServices.SearchResult object containing the search results.</param>
    /// <param name="sTableName">System.String containing the  name of the table to create.</param>
    /// <param name="oAttributes">System.Collections.Specialized.StringCollection object containing the names of the attributes to load as columns.</param>
    /// <returns>A System.Data.DataTable containing the search result.</returns>
    public static DataTable GetDataTable
      (
        SearchResult oSearchResult,
        string sTableName,
        StringCollection oAttributes
      ) {
      // Instantiate data table.
      DataTable oTable = Directory.GetNewDataTable(sTableName, oAttributes);

      // Fill it.
      return Directory.AppendDataRow(oSearchResult, oTable, oAttributes);
    }

    /// <summary>Provides the results of a search against a Directory Server as a DataTable.</summary>
    /// <param name="oSearchResult">A System.DirectoryServices.SearchResult object containing the search results.</param>
    /// <param name="sTableName">System.String containing the  name of the table to create.</param>
    /// <returns>A System.Data.DataTable containing the search result.</returns>
    public static DataTable GetDataTable
      (
        SearchResult oSearchResult,
        string sTableName
      ) {
      // Instantiate data table.
      DataTable oTable =
        Directory.GetNewDataTable(sTableName, oSearchResult);

      // Fill it.
      return Directory.AppendDataRow(oSearchResult, oTable);
    }

    /// <summary>Gets the values of every property.</summary>
    /// <param name="oConnection">A System.DirectoryServices.DirectoryEntry having properties to report.</param>
    /// <returns>System.Collections.Specialized.StringDictionary containing name and value for every property in the DirectoryEntry.</returns>
    public static StringDictionary GetProperties
      (
        DirectoryEntry oConnection
      ) {
      // Get the property collection.
      System.DirectoryServices.PropertyCollection oProperties = oConnection.Properties;

      // Iterate over the properties and get name/value pairs.
      StringDictionary oDictionary = new StringDictionary();
      // StringDictionary keys are case-insensitive and stored lower-cased, so names that differ
      // only by case overwrite one another.
      foreach (string sPropertyName in oProperties.PropertyNames) {
        // Get the property value.
        oDictionary[sPropertyName] =
          Directory.GetProperty(oConnection, sPropertyName);
      }

      // Values are the ";"-joined strings from GetProperty, so multiple values are not kept
      // separate.
      return oDictionary;
    }

    /// <summary>Gets the values of every property.</summary>
    /// <param name="oSearchResult">A System.DirectoryServices.SearchResult having properties to report.</param>
    /// <returns>System.Collections.Specialized.StringDictionary containing name and value for every property in the SearchResult.</returns>
    public static StringDictionary GetProperties
      (
        SearchResult oSearchResult
      ) {
      // Get the result property collection.
      ResultPropertyCollection oProperties = oSearchResult.Properties;

      // Iterate over the properties and get name/value pairs.
      StringDictionary oDictionary = new StringDictionary();
      // StringDictionary keys are case-insensitive and stored lower-cased, so names that differ
      // only by case overwrite one another.
      foreach (string sPropertyName in oProperties.PropertyNames) {
        // Get the property value.
        oDictionary[sPropertyName] =
          Directory.GetProperty(oSearchResult, sPropertyName);
      }

      // Values are the ";"-joined strings from GetProperty, so multiple values are not kept
      // separate.
      return oDictionary;
    }

    /// <summary>Gets value and/or values of the specified property.</summary>
    /// <param name="oConnection">A System.DirectoryServices.DirectoryEntry having the property to report.</param>
    /// <param name="sPropertyName">A System.String containing the name of the property.</param>
    /// <returns>A System.String containing the value and/or values of the property.</returns>
    public static string GetProperty
      (
        DirectoryEntry oConnection,
        string sPropertyName
      ) {
      // Do not continue if invalid.
      if (oConnection.IsNull()) {
        // A null entry and an absent attribute both give "", so the result cannot tell them apart
        // from an empty value.
        return "";
      }

      // Get the collection of properties.
      System.DirectoryServices.PropertyCollection oProperties = oConnection.Properties;

      // Don't continue if invalid.
      if (
           oProperties.IsNull()
           || !oProperties.Contains(sPropertyName)
         ) {
        // A missing attribute yields "" rather than null, which keeps DataRow cells and dictionary
        // values non-null.
        return "";
      }

      // Iterate over the values and join them.
      StringBuilder sbProperty = new StringBuilder();
      // Multiple values are joined with ";", as in "a;b;c"; a value that itself holds ";" cannot
      // be split back apart.
      foreach (object sPropertyValue in oProperties[sPropertyName]) {
        // The separator test uses the builder length, so when the first value is empty no
        // separator is added before the second.
        sbProperty.Append((sbProperty.Length > 0 ? ";" : ""));
        // Values are converted with AsString, so byte-array attributes such as objectSid are not
        // given hex or SID form here.
        sbProperty.Append(sPropertyValue.AsString(""));
      }

      // A single-valued attribute comes back as its plain string, with no separator.
      return sbProperty.ToString();
    }

    /// <summary>Gets value and/or values of the specified property.</summary>
    /// <param name="oSearchResult">A System.DirectoryServices.SearchResult having the property to report.</param>
    /// <param name="sPropertyName">A System.String containing the name of the property.</param>
    /// <returns>A System.String containing the value and/or values of the property.</returns>
    public static string GetProperty
      (
        SearchResult oSearchResult,
        string sPropertyName
      ) {
      // Do not continue if invalid.
      if (oSearchResult.IsNull()) {
        // A null result, for example FindOne finding nothing, gives "" instead of throwing.
        return "";
      }

      // Get the result property collection.
      ResultPropertyCollection oProperties = oSearchResult.Properties;

      // Don't continue if invalid.
      if (
           oProperties.IsNull()
           || !oProperties.Contains(sPropertyName)
         ) {
        // An attribute left out of PropertiesToLoad is absent here and also gives "".
        return "";
      }

      // Iterate over the values and join them.
      StringBuilder sbProperty = new StringBuilder();
      // Multiple values are joined with ";", as in "a;b;c"; a value that itself holds ";" cannot
      // be split back apart.
      foreach (object sPropertyValue in oProperties[sPropertyName]) {
        // The separator test uses the builder length, so when the first value is empty no
        // separator is added before the second.
        sbProperty.Append((sbProperty.Length > 0 ? ";" : ""));
        // Values are converted with AsString, so byte-array attributes are not decoded here.
        sbProperty.Append(sPropertyValue.AsString(""));
      }

      // A single-valued attribute comes back as its plain string, with no separator.
      return sbProperty.ToString();
    }

    /// <summary>Gets a System.Collections.Specialized.StringCollection containing the names of the properties that are defined for a System.DirectoryServices.DirectoryEntry.</summary>
    /// <param name="oConnection">A System.DirectoryServices.DirectoryEntry.</param>
    /// <returns>A System.Collections.Specialized.StringCollection.</returns>
    public static StringCollection GetPropertyList
      (
        DirectoryEntry oConnection
      ) {
      // Instantiate return.
      StringCollection lProperties = new StringCollection();

      // Do not continue if invalid.
      if (oConnection.IsNull()) {
        // A null entry gives an empty list, which in turn builds a table with no columns.
        return lProperties;
      }

      // Get the collection of properties.
      System.DirectoryServices.PropertyCollection oProperties = oConnection.Properties;

      // Do not continue if invalid.
      if (oProperties.IsNull()) {
        // Property names are read from the entry's cache, so only attributes that hold values
        // appear.
        return lProperties;
      }

      // Add each name to the collection.
      return Directory.GetPropertyList(oProperties.PropertyNames);
    }

    /// <summary>Gets a System.Collections.Specialized.StringCollection containing the names of the properties that are defined for a System.DirectoryServices.SearchResult.</summary>
    /// <param name="oSearchResult">A System.DirectoryServices.SearchResult.</param>
    /// <returns>A System.Collections.Specialized.StringCollection.</returns>
    public static StringCollection GetPropertyList
      (
        SearchResult oSearchResult
      ) {
      // Instantiate return.
      StringCollection lProperties = new StringCollection();

      // Do not continue if invalid.
      if (oSearchResult.IsNull()) {
        // A null result gives an empty list, which in turn builds a table with no columns.
        return lProperties;
      }

      // Get the collection of properties.
      ResultPropertyCollection oProperties = oSearchResult.Properties;

      // Do not continue if invalid.
      if (oProperties.IsNull()) {
        // Only attributes the search actually returned are listed, so the columns depend on
        // PropertiesToLoad.
        return lProperties;
      }

      // Add each name to the collection.
      return Directory.GetPropertyList(oProperties.PropertyNames);
    }

    /// <summary>Commits changes to a directory entry.</summary>
    /// <param name="oConnection">Object containing the connection to commit.</param>
    public static void Commit
      (
        DirectoryEntry oConnection
      ) {
      // Commit the changes.
      oConnection.CommitChanges();
    }

    /// <summary>Sets the specified properties to the specified value.</summary>
    /// <param name="oConnection">The DirectoryEntry object having properties to set.</param>
    /// <param name="sAttribute">A System.String containing the name of the attribute.</param>
    /// <param name="oValues">An array containing the values to set.</param>
    public static void SetProperties
      (
        DirectoryEntry oConnection,
        string sAttribute,
        object[] oValues
      ) {
      // Set a null property to null.
      oValues = oValues.IsNull() || oValues.Length < 1 ? null : oValues;

      // Set it.
      oConnection.Properties[sAttribute].Value = oValues;
    }

    /// <summary>Sets the specified properties to the specified value.</summary>
    /// <param name="oConnection">The DirectoryEntry object having properties to set.</param>
    /// <param name="sAttribute">A System.String containing the name of the attribute.</param>
    /// <param name="oValue">An System.Object containing the value to set.</param>
    public static void SetProperty
      (
        DirectoryEntry oConnection,
        string sAttribute,
        object oValue
      ) {
      // Set the property.
      Directory.SetProperties(oConnection, sAttribute, new object[] { oValue });
    }

    /// <summary>Clears the specified properties.</summary>
    /// <param name="oConnection">The DirectoryEntry object having properties to clear.</param>
    /// <param name="sAttribute">A System.String containing the name of the attribute.</param>
    public static void ClearProperties
      (
        DirectoryEntry oConnection,
        string sAttribute
      ) {
      // Clear the property.
      Directory.SetProperties(oConnection, sAttribute, null);
    }

    /// <summary>Clears the specified properties.</summary>
    /// <param name="oConnection">The DirectoryEntry object having properties to clear.</param>
    /// <param name="sAttribute">A System.String containing the name of the attribute.</param>
    public static void ClearProperty
      (
        DirectoryEntry oConnection,
        string sAttribute
      ) {
      // Clear the property.
      Directory.ClearProperties(oConnection, sAttribute);
    }

    #endregion Public Static Methods

    #region Private Static Methods

    /// <summary>Gets the columns from a DataTable.</summary>
    /// <param name="oTable">System.Data.DataTable containing the columns.</param>
    /// <returns>A System.Collections.Specialized.StringCollection containing the unqualified names of the columns.</returns>
    private static StringCollection GetDataTableColumnList
      (
        DataTable oTable
      ) {
      // Check parameters.
      StringCollection oColumns = new StringCollection();
      // A null table gives an empty list.
      if (oTable.IsNull()) {
        // Returning an empty list lets callers iterate the result without a separate null check.
        return oColumns;
      }

      // Iterate over table's columns.
      foreach (DataColumn oColumn in oTable.Columns) {
        // Names are copied in column order, so later lookups run in the same order as the table's
        // columns.
        oColumns.Add(oColumn.ColumnName);
      }

      // Return the results.
      return oColumns;
    }

    /// <summary>Creates a new data table based on the properties of the SearchResult.</summary>
    /// <param name="sTableName">A System.String containing the name of the table.</param>
    /// <param name="oSearchResult">A System.DirectoryServices.SearchResult containing the results to load.</param>
    /// <returns>A System.Data.DataTable containing the columns.</returns>
    private static DataTable GetNewDataTable
      (
        string sTableName,
        SearchResult oSearchResult
      ) {
      // Call the StringCollection overload.
      return Directory.GetNewDataTable(
        sTableName,
        Directory.GetPropertyList(oSearchResult));
    }

    /// <summary>Creates a new data table based on the properties of the DirectoryEntry.</summary>
    /// <param name="sTableName">A System.String containing the name of the table.</param>
    /// <param name="oConnection">A System.DirectoryServices.DirectoryEntry object containing the properties to load.</param>
    /// <returns>A System.Data.DataTable containing the columns.</returns>
    private static DataTable GetNewDataTable
      (
        string sTableName,
        DirectoryEntry oConnection
      ) {
      // Call the StringCollection overload.
      return Directory.GetNewDataTable(
        sTableName,
        Directory.GetPropertyList(oConnection));
    }

    /// <summary>Creates a new data table having the given columns.</summary>
    /// <param name="sTableName">A System.String containing the name of the table.</param>
    /// <param name="oColumns">System.Collections.Specialized.StringCollection containing the column (attribute) names.</param>
    /// <returns>A System.Data.DataTable containing the columns.</returns>
    private static DataTable GetNewDataTable
      (
        string sTableName,
        StringCollection oColumns
      ) {
      // Instantiate table.
      DataTable oTable = new DataTable(sTableName);

      // Build columns with attribute names.
      foreach (string sAttribute in oColumns) {
        // Columns are untyped, which means string, matching the ";"-joined strings written into
        // them; a duplicate name throws DuplicateNameException.
        oTable.Columns.Add(sAttribute);
      }

      // Return the table.
      return oTable;
    }

    /// <summary>Gets a DirectorySearcher.</summary>
    /// <param name="oConnection">A DirectoryEntry connection.</param>
    /// <param name="sSearchFilter">A System.String containing the filter to use for the search specified in RFC 2254 format.</param>
    /// <param name="oRetrievalAttributes">A System.Collections.Specialized.StringCollection containing the attributes to load.</param>
    /// <param name="oSearchScope">A System.DirectoryServices.SearchScope indicating the search scope.</param>
    /// <param name="iMaxResults">A System.Int32 indicating the maximum number of results to return.</param>
    /// <returns>A System.DirectoryServices.DirectorySearcher object.</returns>
    private static DirectorySearcher GetSearcher
      (
        DirectoryEntry oConnection,
        string sSearchFilter,
        StringCollection oRetrievalAttributes,
        SearchScope oSearchScope,
        int iMaxResults
      ) {
      // Instantiate searcher.
      DirectorySearcher oSearcher = new DirectorySearcher(oConnection);
      // The filter is passed through unchanged; values placed into it should go through
      // EscapeFilter first.
      oSearcher.Filter = sSearchFilter;
      // The scope decides which entries are searched: the base entry only, its direct children, or
      // the whole subtree below it.
      oSearcher.SearchScope = oSearchScope;
      // Referrals are followed across all servers, so results may come from other partitions and
      // searches may take longer.
      oSearcher.ReferralChasing = ReferralChasingOption.All;
      // A SizeLimit of 0 applies no client-side limit, leaving the server's own limit in force.
      oSearcher.SizeLimit = iMaxResults;

      // Add properties to load.
      if (
           oRetrievalAttributes != null
           && oRetrievalAttributes.Count > 0
         ) {
        // Names are added as given; the provider also adds ADsPath to the results without being
        // asked.
        foreach (string sAttribute in oRetrievalAttributes) {
          // Adding at least one name narrows the results to just these attributes.
          oSearcher.PropertiesToLoad.Add(sAttribute);
        }
      }

      // Return the searcher.
      return oSearcher;
    }

    /// <summary>Gets a System.Collections.Specialized.StringCollection containing strings for each entry in the given object.</summary>
    /// <param name="oPropertyNames">A System.Collections.ICollection.</param>
    /// <returns>A System.Collections.Specialized.StringCollection.</returns>
    private static StringCollection GetPropertyList
      (
        ICollection oPropertyNames
      ) {
      // Instantiate return.
      StringCollection lProperties = new StringCollection();

      // Iterate over the property names.
      IEnumerator e = oPropertyNames.GetEnumerator();
      // A plain enumerator is used because PropertyNames is only known here as a non-generic
      // ICollection.
      while (e.MoveNext()) {
        // Non-string names are turned into text, and a null name becomes "".
        lProperties.Add(e.Current.AsString(""));
      }

      // The list keeps the provider's enumeration order, which then sets the table's column order.
      return lProperties;
    }

    #endregion Private Static Methods

    #region Public Static Escaping Methods

    /// <summary>Appends the path to add to a Directory Entry connection string.</summary>
    /// <param name="sConnection">A System.String containing the connection string.</param>
    /// <param name="sPath">A System.String containing the path to append.</param>
    /// <returns>A System.String containing the appended connection string.</returns>
    public static string AppendPath
      (
        string sConnection,
        string sPath
      ) {
      return (
             sConnection
             + (sConnection.EndsWith("/") ? "" : "/")
             + Directory.EscapePath(sPath));
    }

    /// <summary>Escapes a Directory Entry connection string.</summary>
    /// <param name="sValue">A System.String containing the path to escape.</param>
    /// <returns>A System.String containing the escaped path.</returns>
    public static string EscapePath
      (
        string sValue
      ) {
      // Only forward slashes are escaped, as "a/b" becomes "a\/b"; other distinguished-name
      // special characters pass through unchanged.
      return sValue.IfNull("").Replace("/", "\\/");
    }

    /// <summary>Escapes a Directory Entry filter string.</summary>
    /// <param name="sValue">A System.String containing the value to escape.</param>
    /// <returns>A System.String containing the escaped value.</returns>
    public static string EscapeFilter
      (
        string sValue
      ) {
      // Backslash must be replaced first; otherwise the backslashes added by the later escapes
      // would be escaped again, for example "*" would end up as "\5c2a".
      return
      (
        sValue.IfNull("")
          .Replace("\\", "\\5c")
          .Replace("*", "\\2a")
          .Replace("(", "\\28")
          .Replace(")", "\\29")
          .Replace("\0", "\\00")
      );
    }

    #endregion Public Static Escaping Methods
  }
}
