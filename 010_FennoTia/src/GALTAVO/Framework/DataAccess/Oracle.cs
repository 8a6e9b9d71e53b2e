/*
 * Opens Oracle connections through System.Data.OracleClient and runs queries on them, returning
 * open readers, filled DataTables, or running non-queries. Every query path starts from a
 * GetCommand overload, and the bRefCursor overloads then add a cursor return parameter.
 * OpenDataReader executes the command; MergeDataTable and GetDataTable consume that reader and
 * close it when done; Execute disposes its own command. None of these close the connection, so the
 * caller opens it with OpenConnection and owns it. GetMetaDataTable separately turns a reader's
 * schema table into rows holding the name, CLR type, OracleType and a rebuilt Oracle column type
 * string.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Collections.Generic;
using GALTAVO.Framework.Extensions;

namespace GALTAVO.Framework.DataAccess
{
    public sealed class Oracle : DataBase
    {
        #region Constructor
        /// <summary>
        /// Private so the class, whose members are all static, cannot be instantiated.
        /// </summary>
        private Oracle() { }
        #endregion

        #region Opening Connections
        /// <summary>
        /// Returns the connection already opened; a bad string or unreachable server surfaces as
        /// the exception from Open, and closing or disposing the connection is left to the caller.
        /// </summary>
        public static DbConnection OpenConnection(string sConnection)
        {
            DbConnection oConnection = new OracleConnection(sConnection);
            oConnection.Open();
            return oConnection;
        }

        /// <summary>
        /// Only the ConnectionString of the configuration entry is used; its provider name plays no
        /// part.
        /// </summary>
        public static DbConnection OpenConnection(ConnectionStringSettings oConnection)
        { return OpenConnection(oConnection.ConnectionString); }
        #endregion

        #region GetMetaDataTable
        /// <summary>
        /// Rebuilds the Oracle DDL type text for one column from the provider type and the size,
        /// precision and scale read from the schema table. Types with no case here return null, and
        /// GetMetaDataTable stores that null as is in NativeType.
        /// </summary>
        private static string _GetOracleNativeTypeString(OracleType oOracleType, int iSize, byte iPrecision, byte iScale)
        {
            // Default text for types that need nothing beyond their enum name in upper case, e.g.
            // Clob gives CLOB.
            string sNativeType = oOracleType.ToString().ToUpper();
            switch (oOracleType)
            { /// Types that Require no additional information
                case OracleType.BFile: case OracleType.Blob: case OracleType.Clob: case OracleType.NClob:
                case OracleType.RowId: case OracleType.Timestamp:
                    return sNativeType;
                /// OracleTypes that map to ints
                case OracleType.Byte: case OracleType.UInt16: case OracleType.UInt32: case OracleType.SByte:
                case OracleType.Int16: case OracleType.Int32:                           return "INTEGER";
                case OracleType.DateTime:                                               return "DATE";
                case OracleType.IntervalDayToSecond:                                    return "INTERVAL DAY TO SECOND";
                case OracleType.IntervalYearToMonth:                                    return "INTERVAL YEAR TO MONTH";
                case OracleType.LongRaw:                                                return "LONG RAW";
                case OracleType.LongVarChar:                                            return "LONG";
                case OracleType.TimestampWithTZ:                                        return "TIMESTAMP WITH TIME ZONE";
                case OracleType.TimestampLocal:                                         return "TIMESTAMP WITH LOCAL TIME ZONE";
                /// Types that need size
                case OracleType.Char: case OracleType.NChar: case OracleType.Raw:        return sNativeType + "(" + iSize + ")";
                // Varying character types get the 2 suffix: VarChar with size 50 gives
                // VARCHAR2(50), NVarChar gives NVARCHAR2(50).
                case OracleType.NVarChar: case OracleType.VarChar:                       return sNativeType + "2(" + iSize + ")";
                // The checks run in this order. Precision 38 with scale 0 is INTEGER. Precision 0
                // gives plain NUMBER whatever the scale. Scale 129 gives FLOAT with the precision.
                // Anything else is NUMBER(p,s), e.g. precision 10 and scale 2 give NUMBER(10,2).
                case OracleType.Number: case OracleType.Float: case OracleType.Double:
                    /// Int
                    if (iPrecision == 38 && iScale == 0) { return "INTEGER"; }
                    /// Double
                    if (iPrecision == 0) { return "NUMBER"; }
                    /// Float
                    if (iScale == 129/* -127 */) { return "FLOAT(" + iPrecision + ")"; }
                    /// Number
                    return "NUMBER(" + iPrecision + "," + iScale + ")";
                // Reached by Cursor and by any other type not listed above.
                default:                                return null;
            }
        }

        /// <summary>
        /// Builds a table named sSchemaTableName with one row per reader column, in the reader's
        /// order. oColumns filters by case-insensitive name: null keeps every column,
        /// bIncludeColumns true keeps only the listed ones, and false drops them. For example,
        /// oColumns {"ID"} with false returns every column except ID.
        /// </summary>
        public static DataTable GetMetaDataTable(DbDataReader oReader, string sSchemaTableName, string[] oColumns = null, bool bIncludeColumns = false)
        {
            DataTable oSchemaTable  = oReader.GetSchemaTable();
            DataTable oMetaData     = new DataTable(sSchemaTableName);
            oMetaData.Columns.Add("Column",         typeof (string));
            oMetaData.Columns.Add("DataType",       typeof (Type));
            oMetaData.Columns.Add("OracleObject",   typeof (Type));
            oMetaData.Columns.Add("OracleType",     typeof (OracleType));
            oMetaData.Columns.Add("NativeType",     typeof (string));
            oMetaData.Columns.Add("Size",           typeof (int));
            oMetaData.Columns.Add("Precision",      typeof (byte));
            oMetaData.Columns.Add("Scale",          typeof (byte));
            foreach (DataRow oColumn in oSchemaTable.Rows)
            {
                // Schema rows whose name satisfies IsEmpty are skipped and produce no metadata
                // row.
                string  sColumn = oColumn["ColumnName"].AsString();
                if (sColumn.IsEmpty()) { continue; }

                bool    bMatch  = false;
                if (oColumns != null)
                {
                    foreach (string sDboField in oColumns)
                    { bMatch = sDboField.Equals(sColumn, StringComparison.OrdinalIgnoreCase); if (bMatch) { break; } }
                    // && binds tighter than ||, so this reads (include mode and not listed) or
                    // (exclude mode and listed); the column is skipped when its match state
                    // disagrees with the mode.
                    if (bIncludeColumns && !bMatch || !bIncludeColumns && bMatch) { continue; }
                }

                // ProviderType holds the OracleType value as a boxed integer, so it is unboxed to
                // int and mapped back to the enum.
                OracleType  eOracleType = (OracleType)Enum.ToObject(typeof(OracleType), (int)oColumn["ProviderType"]);
                int         iSize       = Convert.ToInt32(oColumn["ColumnSize"]);
                // Precision and scale are kept as bytes to match the Precision and Scale columns
                // and the parameters of _GetOracleNativeTypeString.
                byte        iPrecision  = Convert.ToByte(oColumn["NumericPrecision"]);
                byte        iScale      = Convert.ToByte(oColumn["NumericScale"]);
                string      sNativeType = _GetOracleNativeTypeString(eOracleType, iSize, iPrecision, iScale);

                DataRow oRow            = oMetaData.NewRow();
                oRow["Column"]          = sColumn;
                oRow["DataType"]        = (Type)oColumn["DataType"];
                oRow["OracleObject"]    = (Type)oColumn["ProviderSpecificDataType"];
                oRow["OracleType"]      = eOracleType;
                oRow["NativeType"]      = sNativeType;
                oRow["Size"]            = iSize;
                oRow["Precision"]       = iPrecision;
                oRow["Scale"]           = iScale;
                oMetaData.Rows.Add(oRow);
            }
            return oMetaData;
        }
        #endregion

        #region Open Reader
        #region With Query
        /// <summary>
        /// Builds the command, adding the cursor parameter if requested, and executes it. The
        /// reader comes back open on the caller's connection and must be closed by the caller, as
        /// MergeDataTable does with CloseDataReader.
        /// </summary>
        public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bRefCursor)
        { return GetCommand(oConnection, sQuery, oParameters, iTimeout, bRefCursor).ExecuteReader(); }

        /// <summary>
        /// Same as above with iTimeout -1; every overload below that lacks iTimeout follows this
        /// pattern.
        /// </summary>
        public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bRefCursor)
        { return OpenDataReader(oConnection, sQuery, oParameters, -1 /* Default */, bRefCursor); }

        /// <summary>
        /// Parameters arrive as name-value pairs instead of prebuilt DbParameter objects and are
        /// handed to the dictionary overload of GetCommand.
        /// </summary>
        public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bRefCursor)
        { return GetCommand(oConnection, sQuery, oParameters, iTimeout, bRefCursor).ExecuteReader(); }

        public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bRefCursor)
        { return OpenDataReader(oConnection, sQuery, oParameters, -1 /* Default */, bRefCursor); }

        /// <summary>
        /// Variant for queries without parameters.
        /// </summary>
        public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, int iTimeout, bool bRefCursor)
        { return GetCommand(oConnection, sQuery, iTimeout, bRefCursor).ExecuteReader(); }

        public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, bool bRefCursor)
        { return OpenDataReader(oConnection, sQuery, -1 /* Default */, bRefCursor); }
        #endregion
        #endregion

        #region Merge/Create DataTable
        #region Merge
        /// <summary>
        /// Reads the query result into oDataTable through the reader-based MergeDataTable. The
        /// finally block closes the reader even when the merge throws, while the connection stays
        /// open. The table returned is whatever that merge returns.
        /// </summary>
        public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bRefCursor)
        {
            DbDataReader    oReader = OpenDataReader(oConnection, sQuery, oParameters, iTimeout, bRefCursor);
            try             { oDataTable = MergeDataTable(oDataTable, oReader); } finally { CloseDataReader(oReader); }
            return oDataTable;
        }

        public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bRefCursor)
        { return MergeDataTable(oDataTable, oConnection, sQuery, oParameters, -1 /* Default */, bRefCursor); }

        public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bRefCursor)
        {
            DbDataReader    oReader = OpenDataReader(oConnection, sQuery, oParameters, iTimeout, bRefCursor);
            try             { oDataTable = MergeDataTable(oDataTable, oReader); } finally { CloseDataReader(oReader); }
            return oDataTable;
        }

        public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bRefCursor)
        { return MergeDataTable(oDataTable, oConnection, sQuery, oParameters, -1 /* Default */, bRefCursor); }

        public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, int iTimeout, bool bRefCursor)
        {
            DbDataReader    oReader = OpenDataReader(oConnection, sQuery, iTimeout, bRefCursor);
            try             { oDataTable = MergeDataTable(oDataTable, oReader); } finally { CloseDataReader(oReader); }
            return oDataTable;
        }

        public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, bool bRefCursor)
        { return MergeDataTable(oDataTable, oConnection, sQuery, -1 /* Default */, bRefCursor); }
        #endregion

        #region Create DataTable
        /// <summary>
        /// Same as MergeDataTable, but starts from GetNewDataTable(sTableName) instead of a table
        /// supplied by the caller.
        /// </summary>
        public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bRefCursor)
        { return MergeDataTable(GetNewDataTable(sTableName), oConnection, sQuery, oParameters, iTimeout, bRefCursor); }

        public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bRefCursor)
        { return GetDataTable(sTableName, oConnection, sQuery, oParameters, -1 /* Default */, bRefCursor); }

        public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bRefCursor)
        { return MergeDataTable(GetNewDataTable(sTableName), oConnection, sQuery, oParameters, iTimeout, bRefCursor); }

        public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bRefCursor)
        { return GetDataTable(sTableName, oConnection, sQuery, oParameters, -1 /* Default */, bRefCursor); }

        public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, int iTimeout, bool bRefCursor)
        { return MergeDataTable(GetNewDataTable(sTableName), oConnection, sQuery, iTimeout, bRefCursor); }

        public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, bool bRefCursor)
        { return GetDataTable(sTableName, oConnection, sQuery, -1 /* Default */, bRefCursor); }
        #endregion
        #endregion

        #region Execute Query
        #region With Query
        /// <summary>
        /// Switches the command to a stored procedure call when asked and runs it without reading
        /// rows. The command is disposed in finally whether or not the call throws; the connection
        /// is left open.
        /// </summary>
        private static void Execute(DbCommand oCommand, bool bIsProcedure)
        { try { PrepareProcedure(oCommand, bIsProcedure); oCommand.ExecuteNonQuery(); } finally { oCommand.Dispose(); } }

        /// <summary>
        /// Execute has no ref-cursor option, so it builds its command with the GetCommand overloads
        /// that take no bRefCursor.
        /// </summary>
        public static void Execute(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bIsProcedure)
        { Execute(GetCommand(oConnection, sQuery, oParameters, iTimeout), bIsProcedure); }

        public static void Execute(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bIsProcedure)
        { Execute(oConnection, sQuery, oParameters, -1 /* Default */, bIsProcedure); }

        public static void Execute(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bIsProcedure)
        { Execute(GetCommand(oConnection, sQuery, oParameters, iTimeout), bIsProcedure); }

        public static void Execute(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bIsProcedure)
        { Execute(oConnection, sQuery, oParameters, -1 /* Default */, bIsProcedure); }

        public static void Execute(DbConnection oConnection, string sQuery, int iTimeout, bool bIsProcedure)
        { Execute(GetCommand(oConnection, sQuery, iTimeout), bIsProcedure); }

        public static void Execute(DbConnection oConnection, string sQuery, bool bIsProcedure)
        { Execute(oConnection, sQuery, -1 /* Default */, bIsProcedure); }
        #endregion
        #endregion

        #region Get DbCommand
        /// <summary>
        /// Can only set StoredProcedure; with a false flag the command type stays as GetCommand
        /// built it.
        /// </summary>
        private static void PrepareProcedure(DbCommand oCommand, bool bIsProcedure)
        { if (!bIsProcedure) { return; } oCommand.CommandType = CommandType.StoredProcedure; }

        /// <summary>
        /// For ref-cursor queries, turns the command into a stored procedure call and appends an
        /// unnamed Cursor parameter with ReturnValue direction. sQuery therefore has to name a
        /// function returning a cursor, and the reader's rows come from that cursor.
        /// </summary>
        private static void PrepareCursor(DbCommand oCommand, bool bRefCursor)
        {
            if (!bRefCursor) { return; }

            OracleParameter oRefCursor  = new OracleParameter();
            oRefCursor.OracleType       = OracleType.Cursor;
            oRefCursor.Direction        = ParameterDirection.ReturnValue;
            PrepareProcedure(oCommand, true);
            // Added after the caller's parameters, so it is always last in the collection.
            oCommand.Parameters.Add(oRefCursor);
        }

        #region With Query
        /// <summary>
        /// Adds the ref-cursor setup to the command built by the four-argument GetCommand; with
        /// bRefCursor false the command comes back unchanged.
        /// </summary>
        public static DbCommand GetCommand(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout, bool bRefCursor)
        {
            DbCommand oCommand = GetCommand(oConnection, sQuery, oParameters, iTimeout);
            PrepareCursor(oCommand, bRefCursor);
            return oCommand;
        }

        public static DbCommand GetCommand(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, bool bRefCursor)
        { return GetCommand(oConnection, sQuery, oParameters, -1 /* Default */, bRefCursor); }

        public static DbCommand GetCommand(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, int iTimeout, bool bRefCursor)
        {
            DbCommand oCommand = GetCommand(oConnection, sQuery, oParameters, iTimeout);
            PrepareCursor(oCommand, bRefCursor);
            return oCommand;
        }

        public static DbCommand GetCommand(DbConnection oConnection, string sQuery, Dictionary<string, object> oParameters, bool bRefCursor)
        { return GetCommand(oConnection, sQuery, oParameters, -1 /* Default */, bRefCursor); }

        public static DbCommand GetCommand(DbConnection oConnection, string sQuery, int iTimeout, bool bRefCursor)
        {
            DbCommand oCommand = GetCommand(oConnection, sQuery, iTimeout);
            PrepareCursor(oCommand, bRefCursor);
            return oCommand;
        }

        public static DbCommand GetCommand(DbConnection oConnection, string sQuery, bool bRefCursor)
        { return GetCommand(oConnection, sQuery, -1 /* Default */, bRefCursor); }
        #endregion
        #endregion
    }
}
