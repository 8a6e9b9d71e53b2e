#region █ GLOBAL USING DIRECTIVES ██████████████████████████████████████████████████████████████████████████████████████████

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using GALTAVO.Framework.Extensions;

#endregion

namespace GALTAVO.Framework.DataAccess
{
  #region ████████████████████████████████████████████████████████████████████████████████████████████████████████████████████

  public sealed class Oracle : DataBase
  {
    #region ►Constructor

    private Oracle()
    {
    }

    #endregion

    #region ►Optional Functionalities

    public static DbConnection OpenConnection(string sConnection)
    {
      // Create a new connection to the data source using the given connection string and return the connection to the caller.
      DbConnection oConnection = new OracleConnection(sConnection);
      oConnection.Open();
      return oConnection;
    }

    public static DbConnection OpenConnection(ConnectionStringSettings oConnection)
    {
      return OpenConnection(oConnection.ConnectionString);
    }

    #endregion

    #region ►Utility Functionalities

    private static string _GetOracleNativeTypeString(OracleType oOracleType, int iSize, byte iPrecision, byte iScale)
    {
      // Obtain the data source dependent type.
      string sOracleTypeName = oOracleType.ToString().ToUpper();

      // Construct the native type.
      switch (oOracleType)
      {
        case OracleType.BFile:        // BFILE Large Binary Object
        case OracleType.Blob:         // BLOB Large Binary Object
        case OracleType.Clob:         // CLOB Character Large Object
        case OracleType.NClob:        // NCLOB Character Large Object with National Character Set
        case OracleType.RowId:        // ROWID A 64-bit Hexadecimal Value representing the Unique Address of a row in a database
        case OracleType.Timestamp:    // TIMESTAMP A Date and Time Value with Fractional Seconds
          return sOracleTypeName;

        case OracleType.Byte:         // BYTE A single-byte value from 0 to 255
        case OracleType.UInt16:       // UNSIGNED SHORT
        case OracleType.UInt32:       // UNSIGNED INTEGER
        case OracleType.SByte:        // SIGNED   BYTE A single-byte value from -128 to 127
        case OracleType.Int16:        // SHORT
        case OracleType.Int32:        // INTEGER
          return "INTEGER";

        case OracleType.DateTime:
          return "DATE";

        case OracleType.IntervalDayToSecond:
          return "INTERVAL DAY TO SECOND";

        case OracleType.IntervalYearToMonth:
          return "INTERVAL YEAR TO MONTH";

        case OracleType.LongRaw:      // Raw Binary Data
          return "LONG RAW";

        case OracleType.LongVarChar:  // LONG Character Data
          return "LONG";

        case OracleType.TimestampWithTZ:
          return "TIMESTAMP WITH TIME ZONE";

        case OracleType.TimestampLocal:
          return "TIMESTAMP WITH LOCAL TIME ZONE";

        case OracleType.Char:         // CHAR
        case OracleType.NChar:        // CHAR With Character Set Support
        case OracleType.Raw:          // RAW Binary Data
          return sOracleTypeName + "(" + iSize + ")";

        case OracleType.NVarChar:     // VARCHAR With Character Set Support
        case OracleType.VarChar:      // Text With Colation
          return sOracleTypeName + "2(" + iSize + ")";

        case OracleType.Number:       // NUMBER
        case OracleType.Float:        // Floating Point Number
        case OracleType.Double:       // Double Precision Floating Point Number
          if (iPrecision == 38 && iScale == 0) return "INTEGER";
          if (iPrecision == 0) return "NUMBER";
          if (iScale == 129) return "FLOAT(" + iPrecision + ")";
          return "NUMBER(" + iPrecision + "," + iScale + ")";

        default:
          return null;
      }
    }

    public static DataTable GetMetaDataTable(DbDataReader oReader, string sSchemaTableName, string[] oColumns = null, bool bIncludeColumns = false)
    {
      // Obtain the metadata table from data reader.
      DataTable oSchema = oReader.GetSchemaTable();

      // Create a new empty metadata table.
      DataTable oMetaDataTable = new DataTable(sSchemaTableName);
      oMetaDataTable.Columns.Add("Column", typeof(string));
      oMetaDataTable.Columns.Add("DataType", typeof(Type));
      oMetaDataTable.Columns.Add("OracleObject", typeof(Type));
      oMetaDataTable.Columns.Add("OracleType", typeof(OracleType));
      oMetaDataTable.Columns.Add("NativeType", typeof(string));
      oMetaDataTable.Columns.Add("Size", typeof(int));
      oMetaDataTable.Columns.Add("Precision", typeof(byte));
      oMetaDataTable.Columns.Add("Scale", typeof(byte));

      // Shift metadata infomation from metadata table to the new empty metadata table.
      foreach (DataRow oSchemaRow in oSchema.Rows)
      {
        if (!(oSchemaRow["ColumnName"].AsString("") ?? "").IsEmpty())
        {
          // Obtain the data source column name.
          string sColumn = oSchemaRow["ColumnName"].AsString("");

          // Check if the columns will be ignored.
          if (oColumns != null)
          {
            bool bFoundFlag = false;

            foreach (string sIgnoreColumn in oColumns)
            {
              if (sIgnoreColumn.Equals(sColumn, StringComparison.OrdinalIgnoreCase))
              {
                bFoundFlag = true;
                break;
              }
            }

            if (bIncludeColumns && !bFoundFlag) continue;
            if (!bIncludeColumns && bFoundFlag) continue;
          }

          // Obtain the data source column data type.
          int iOracleTypeValue = (int)oSchemaRow["ProviderType"];
          OracleType oOracleType = (OracleType)Enum.ToObject(typeof(OracleType), iOracleTypeValue);

          // Obtain the data source column size, precision and scale.
          int iSize = Convert.ToInt32(oSchemaRow["ColumnSize"]);
          byte iPrecision = Convert.ToByte(oSchemaRow["NumericPrecision"]);
          byte iScale = Convert.ToByte(oSchemaRow["NumericScale"]);

          // Obtain the data source column native type.
          string sNativeType = _GetOracleNativeTypeString(oOracleType, iSize, iPrecision, iScale);

          // Update metadata table.
          DataRow oMetaRow = oMetaDataTable.NewRow();
          oMetaRow["Column"] = sColumn;
          oMetaRow["DataType"] = (Type)oSchemaRow["DataType"];
          oMetaRow["OracleObject"] = (Type)oSchemaRow["ProviderSpecificDataType"];
          oMetaRow["OracleType"] = oOracleType;
          oMetaRow["NativeType"] = sNativeType;
          oMetaRow["Size"] = iSize;
          oMetaRow["Precision"] = iPrecision;
          oMetaRow["Scale"] = iScale;
          oMetaDataTable.Rows.Add(oMetaRow);
        }
      }

      // Returns the metadata table.
      return oMetaDataTable;
    }

    #endregion

    #region ►Reader Functionalities

    public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bRefCursor)
    {
      // Return a new data reader using the specified connection object, query string, parameters, timeout and command type.
      return GetCommand(oConnection, sQuery, oParameters, iTimeout, bRefCursor).ExecuteReader();
    }

    public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bRefCursor)
    {
      // Return a new data reader using the specified connection object, query string, parameters and command type with default timeout.
      return OpenDataReader(oConnection, sQuery, oParameters, -1, bRefCursor);
    }

    public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bRefCursor)
    {
      // Return a new data reader using the specified connection object, query string, parameters, timeout and command type.
      return GetCommand(oConnection, sQuery, oParameters, iTimeout, bRefCursor).ExecuteReader();
    }

    public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bRefCursor)
    {
      // Return a new data reader using the specified connection object, query string, parameters and command type with default timeout.
      return OpenDataReader(oConnection, sQuery, oParameters, -1, bRefCursor);
    }

    public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, int iTimeout, bool bRefCursor)
    {
      // Return a new data reader using the specified connection object, query string, timeout and command type.
      return GetCommand(oConnection, sQuery, iTimeout, bRefCursor).ExecuteReader();
    }

    public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, bool bRefCursor)
    {
      // Return a new data reader using the specified connection object, query string and command type with default timeout.
      return OpenDataReader(oConnection, sQuery, -1, bRefCursor);
    }

    #endregion

    #region ►Table Functionalities

    public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bRefCursor)
    {
      // Fill the existing data table results using the specified connection object, query string, parameters, timeout and command type.
      DbDataReader oReader = OpenDataReader(oConnection, sQuery, oParameters, iTimeout, bRefCursor);
      try
      {
        oDataTable = MergeDataTable(oDataTable, oReader);
      }
      finally
      {
        CloseDataReader(oReader);
      }
      return oDataTable;
    }

    public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bRefCursor)
    {
      // Fill the existing data table results using the specified connection object, query string, parameters and command type.
      return MergeDataTable(oDataTable, oConnection, sQuery, oParameters, -1, bRefCursor);
    }

    public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bRefCursor)
    {
      // Fill the existing data table results using the specified connection object, query string, parameters, timeout and command type.
      DbDataReader oReader = OpenDataReader(oConnection, sQuery, oParameters, iTimeout, bRefCursor);
      try
      {
        oDataTable = MergeDataTable(oDataTable, oReader);
      }
      finally
      {
        CloseDataReader(oReader);
      }
      return oDataTable;
    }

    public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bRefCursor)
    {
      // Fill the existing data table results using the specified connection object, query string, parameters and command type.
      return MergeDataTable(oDataTable, oConnection, sQuery, oParameters, -1, bRefCursor);
    }

    public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, int iTimeout, bool bRefCursor)
    {
      // Fill the existing data table results using the specified connection object, query string, timeout and command type.
      DbDataReader oReader = OpenDataReader(oConnection, sQuery, iTimeout, bRefCursor);
      try
      {
        oDataTable = MergeDataTable(oDataTable, oReader);
      }
      finally
      {
        CloseDataReader(oReader);
      }
      return oDataTable;
    }

    public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, bool bRefCursor)
    {
      // Fill the existing data table results using the specified connection object, query string and command type.
      return MergeDataTable(oDataTable, oConnection, sQuery, -1, bRefCursor);
    }

    public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bRefCursor)
    {
      // Create a new data table results using the specified connection object, query string, parameters, timeout and command type.
      return MergeDataTable(GetNewDataTable(sTableName), oConnection, sQuery, oParameters, iTimeout, bRefCursor);
    }

    public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bRefCursor)
    {
      // Create a new data table results using the specified connection object, query string, parameters and command type.
      return GetDataTable(sTableName, oConnection, sQuery, oParameters, -1, bRefCursor);
    }

    public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bRefCursor)
    {
      // Create a new data table results using the specified connection object, query string, parameters, timeout and command type.
      return MergeDataTable(GetNewDataTable(sTableName), oConnection, sQuery, oParameters, iTimeout, bRefCursor);
    }

    public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bRefCursor)
    {
      // Create a new data table results using the specified connection object parameters and command type.
      return GetDataTable(sTableName, oConnection, sQuery, oParameters, -1, bRefCursor);
    }

    public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, int iTimeout, bool bRefCursor)
    {
      // Create a new data table results using the specified connection object, query string, timeout and command type.
      return MergeDataTable(GetNewDataTable(sTableName), oConnection, sQuery, iTimeout, bRefCursor);
    }

    public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, bool bRefCursor)
    {
      // Create a new data table results using the specified connection object, query string and command type.
      return GetDataTable(sTableName, oConnection, sQuery, -1, bRefCursor);
    }

    #endregion

    #region ►Update Functionalities

    private static void Execute(DbCommand oCommand, bool bIsProcedure)
    {
      try
      {
        // Associate the procedure with the command.
        PrepareProcedure(oCommand, bIsProcedure);

        // Execute a SQL statement against the connection.
        oCommand.ExecuteNonQuery();
      }
      finally
      {
        oCommand.Dispose();
      }
    }

    public static void Execute(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bIsProcedure)
    {
      // Execute a non-query against the data source using the specified connection object, query string, parameters, timeout and type.
      Execute(GetCommand(oConnection, sQuery, oParameters, iTimeout), bIsProcedure);
    }

    public static void Execute(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bIsProcedure)
    {
      // Execute a non-query against the data source using the specified connection object, query string, parameters and type with default timeout.
      Execute(oConnection, sQuery, oParameters, -1, bIsProcedure);
    }

    public static void Execute(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bIsProcedure)
    {
      // Execute a non-query against the data source using the specified connection object, query string, parameters, timeout and type.
      Execute(GetCommand(oConnection, sQuery, oParameters, iTimeout), bIsProcedure);
    }

    public static void Execute(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bIsProcedure)
    {
      // Execute a non-query against the data source using the specified connection object, query string, parameters and type with default timeout.
      Execute(oConnection, sQuery, oParameters, -1, bIsProcedure);
    }

    public static void Execute(DbConnection oConnection, string sQuery, int iTimeout, bool bIsProcedure)
    {
      // Execute a non-query against the data source using the specified connection object, query string, timeout and type.
      Execute(GetCommand(oConnection, sQuery, iTimeout), bIsProcedure);
    }

    public static void Execute(DbConnection oConnection, string sQuery, bool bIsProcedure)
    {
      // Execute a non-query against the data source using the specified connection object, query string and type with default timeout.
      Execute(oConnection, sQuery, -1, bIsProcedure);
    }

    #endregion

    #region ►Command Functionalities

    private static void PrepareProcedure(DbCommand oCommand, bool bIsProcedure)
    {
      // Check if the procedure is not defined.
      if (!bIsProcedure) return;

      // Associate the procedure with the command.
      oCommand.CommandType = CommandType.StoredProcedure;
    }

    private static void PrepareCursor(DbCommand oCommand, bool bRefCursor)
    {
      // Check if the REF CURSOR is not defined.
      if (!bRefCursor) return;

      // Create a new parameter for ref cursor.
      OracleParameter oParameter = new OracleParameter();
      oParameter.OracleType = OracleType.Cursor;
      oParameter.Direction = ParameterDirection.ReturnValue;

      // Associate the procedure with the command.
      PrepareProcedure(oCommand, true);

      // Associate the ref cursor with the command's parameters.
      oCommand.Parameters.Add(oParameter);
    }

    public static DbCommand GetCommand(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bRefCursor)
    {
      // Create a command using the specified connection object, query string, parameters, timeout and command type.
      DbCommand oCommand = GetCommand(oConnection, sQuery, oParameters, iTimeout);
      PrepareCursor(oCommand, bRefCursor);
      return oCommand;
    }

    public static DbCommand GetCommand(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bRefCursor)
    {
      // Create a command using the specified connection object, query string, parameters and command type with default timeout.
      return GetCommand(oConnection, sQuery, oParameters, -1, bRefCursor);
    }

    public static DbCommand GetCommand(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bRefCursor)
    {
      // Create a command using the specified connection object, query string, parameters, timeout and command type.
      DbCommand oCommand = GetCommand(oConnection, sQuery, oParameters, iTimeout);
      PrepareCursor(oCommand, bRefCursor);
      return oCommand;
    }

    public static DbCommand GetCommand(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bRefCursor)
    {
      // Create a command using the specified connection object, query string, parameters and command type with default timeout.
      return GetCommand(oConnection, sQuery, oParameters, -1, bRefCursor);
    }

    public static DbCommand GetCommand(DbConnection oConnection, string sQuery, int iTimeout, bool bRefCursor)
    {
      // Create a command using the specified connection object, query string, timeout and command type.
      DbCommand oCommand = GetCommand(oConnection, sQuery, iTimeout);
      PrepareCursor(oCommand, bRefCursor);
      return oCommand;
    }

    public static DbCommand GetCommand(DbConnection oConnection, string sQuery, bool bRefCursor)
    {
      // Create a command using the specified connection object, query string and command type with default timeout.
      return GetCommand(oConnection, sQuery, -1, bRefCursor);
    }

    #endregion
  }

  #endregion
}
