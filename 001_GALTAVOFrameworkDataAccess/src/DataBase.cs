/*
 * Static helpers over ADO.NET's provider-neutral DbConnection and DbTransaction types, used to run
 * SQL and read the results. Every path starts in GetCommand, which builds a command on a
 * connection or on a transaction's connection and can attach parameters from a DbParameter list or
 * a name/value dictionary. The command is then run as a non-query by Execute, returned as a reader
 * by OpenDataReader, or read into a DataTable by MergeDataTable, which closes its reader in a
 * finally block. GetDataTable only creates a fresh table and passes it to MergeDataTable.
 * Connections are opened by the caller; only closing is wrapped here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.DirectoryServices;

using GALTAVO.Framework.Extensions;

namespace GALTAVO.Framework.DataAccess
{
    #region CLASS -- DataBase (Abstract Class)
    public abstract class DataBase
    {
        #region Public Methods

        /// <summary>
        /// Swallows every exception, so a null connection or a failing Close is silently ignored.
        /// </summary>
        public static void CloseConnection(DbConnection oConnection)
        {
            try { oConnection.Close(); }
            catch { }
        }

        #region Query Factory Methods

        public static string GetQuery(string sProcedure, Dictionary<string, Object> oParameters = null)
        {
            System.Text.StringBuilder oSb = new System.Text.StringBuilder();
            // The check is exact and case-sensitive, so "exec dbo.X" is kept as is and no second
            // "exec " is added.
            string sQuery = sProcedure.StartsWith("exec ") ? "" : "exec ";
            if (oParameters != null)
            {
                foreach (String sParameterName in oParameters.Keys)
                {
                    // Emits a leading space before the first name and comma separators after it;
                    // with no parameters the result is just "exec " plus the procedure name.
                    oSb.Append(oSb.Length == 0 ? " " : ", ");
                    oSb.Append(sParameterName);
                }
            }
            return (sQuery + sProcedure + oSb.ToString());
        }

        /// <summary>
        /// Same text as the dictionary overload, but this one has no null check and needs a
        /// non-null list; pass an empty list for a call without parameters.
        /// </summary>
        public static string GetQuery(string sProcedure, List<DbParameter> oParameters)
        {
            System.Text.StringBuilder oSb = new System.Text.StringBuilder();
            string sQuery = sProcedure.StartsWith("exec ") ? "" : "exec ";
            foreach (DbParameter oParameter in oParameters)
            {
                oSb.Append(oSb.Length == 0 ? " " : ", ");
                oSb.Append(oParameter.ParameterName);
            }
            return (sQuery + sProcedure + oSb.ToString());
        }

        #endregion
        #region DataReader

        /// <summary>
        /// The command is not disposed and the reader is handed to the caller, who must close it
        /// (for example with CloseDataReader). The connection must already be open, because nothing
        /// here opens it.
        /// </summary>
        public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            return (GetCommand(oConnection, sQuery, oParameters, iTimeout).ExecuteReader());
        }

        public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            return (GetCommand(oConnection, sQuery, oParameters, iTimeout).ExecuteReader());
        }

        public static DbDataReader OpenDataReader(DbConnection oConnection, string sQuery, int iTimeout = -1)
        {
            return (GetCommand(oConnection, sQuery, iTimeout).ExecuteReader());
        }

        /// <summary>
        /// Runs on the transaction's connection with the command enlisted in that transaction; see
        /// GetCommand(DbTransaction, ...).
        /// </summary>
        public static DbDataReader OpenDataReader(DbTransaction oTransaction, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            return (GetCommand(oTransaction, sQuery, oParameters, iTimeout).ExecuteReader());
        }

        public static DbDataReader OpenDataReader(DbTransaction oTransaction, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            return (GetCommand(oTransaction, sQuery, oParameters, iTimeout).ExecuteReader());
        }

        public static DbDataReader OpenDataReader(DbTransaction oTransaction, string sQuery, int iTimeout = -1)
        {
            return (GetCommand(oTransaction, sQuery, iTimeout).ExecuteReader());
        }

        /// <summary>
        /// Like CloseConnection, this ignores a null reader and any exception thrown by Close.
        /// </summary>
        public static void CloseDataReader(DbDataReader oDataReader)
        {
            try { oDataReader.Close(); }
            catch { }
        }

        /// <summary>
        /// DataTable.Load reads the reader to its end and adds its rows to the given table. When
        /// the table has a primary key, rows whose keys match are updated instead of added. The
        /// same instance is returned, so callers can chain calls.
        /// </summary>
        public static DataTable MergeDataTable(DataTable oDataTable, DbDataReader oDataReader)
        {
            oDataTable.Load(oDataReader);
            return (oDataTable);
        }

        public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            // The reader is closed even if Load throws, so it does not stay open on the connection.
            DbDataReader oReader = OpenDataReader(oConnection, sQuery, oParameters, iTimeout);
            try { oDataTable = MergeDataTable(oDataTable, oReader); }
            finally { CloseDataReader(oReader); }
            return (oDataTable);
        }

        /// <summary>
        /// Same open, load and close-in-finally pattern as the list overload above, with parameters
        /// taken from a name/value dictionary.
        /// </summary>
        public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            DbDataReader oReader = OpenDataReader(oConnection, sQuery, oParameters, iTimeout);
            try { oDataTable = MergeDataTable(oDataTable, oReader); }
            finally { CloseDataReader(oReader); }
            return (oDataTable);
        }

        public static DataTable MergeDataTable(DataTable oDataTable, DbConnection oConnection, string sQuery, int iTimeout = -1)
        {
            DbDataReader oReader = OpenDataReader(oConnection, sQuery, iTimeout);
            try { oDataTable = MergeDataTable(oDataTable, oReader); }
            finally { CloseDataReader(oReader); }
            return (oDataTable);
        }

        /// <summary>
        /// The transaction overloads repeat the connection ones; the reader is closed before
        /// returning, so the transaction's connection is free for the next command.
        /// </summary>
        public static DataTable MergeDataTable(DataTable oDataTable, DbTransaction oTransaction, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            DbDataReader oReader = OpenDataReader(oTransaction, sQuery, oParameters, iTimeout);
            try { oDataTable = MergeDataTable(oDataTable, oReader); }
            finally { CloseDataReader(oReader); }
            return (oDataTable);
        }

        public static DataTable MergeDataTable(DataTable oDataTable, DbTransaction oTransaction, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            DbDataReader oReader = OpenDataReader(oTransaction, sQuery, oParameters, iTimeout);
            try { oDataTable = MergeDataTable(oDataTable, oReader); }
            finally { CloseDataReader(oReader); }
            return (oDataTable);
        }

        public static DataTable MergeDataTable(DataTable oDataTable, DbTransaction oTransaction, string sQuery, int iTimeout = -1)
        {
            DbDataReader oReader = OpenDataReader(oTransaction, sQuery, iTimeout);
            try { oDataTable = MergeDataTable(oDataTable, oReader); }
            finally { CloseDataReader(oReader); }
            return (oDataTable);
        }

        #endregion
        #region DataTable

        /// <summary>
        /// Wraps the reader's rows in a new table but leaves the reader open, unlike the query
        /// overloads below, which close their reader.
        /// </summary>
        public static DataTable GetDataTable(string sTableName, DbDataReader oDataReader)
        {
            return (MergeDataTable(GetNewDataTable(sTableName), oDataReader));
        }

        /// <summary>
        /// A null or empty table name gives an unnamed DataTable; see GetNewDataTable.
        /// </summary>
        public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(sTableName), oConnection, sQuery, oParameters, iTimeout));
        }

        public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(sTableName), oConnection, sQuery, oParameters, iTimeout));
        }

        public static DataTable GetDataTable(string sTableName, DbConnection oConnection, string sQuery, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(sTableName), oConnection, sQuery, iTimeout));
        }

        /// <summary>
        /// Overloads without a table name always produce an unnamed table.
        /// </summary>
        public static DataTable GetDataTable(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(), oConnection, sQuery, oParameters, iTimeout));
        }

        public static DataTable GetDataTable(DbConnection oConnection, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(), oConnection, sQuery, oParameters, iTimeout));
        }

        public static DataTable GetDataTable(DbConnection oConnection, string sQuery, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(), oConnection, sQuery, iTimeout));
        }

        public static DataTable GetDataTable(string sTableName, DbTransaction oTransaction, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(sTableName), oTransaction, sQuery, oParameters, iTimeout));
        }

        public static DataTable GetDataTable(string sTableName, DbTransaction oTransaction, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(sTableName), oTransaction, sQuery, oParameters, iTimeout));
        }

        public static DataTable GetDataTable(string sTableName, DbTransaction oTransaction, string sQuery, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(sTableName), oTransaction, sQuery, iTimeout));
        }

        public static DataTable GetDataTable(DbTransaction oTransaction, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(), oTransaction, sQuery, oParameters, iTimeout));
        }

        public static DataTable GetDataTable(DbTransaction oTransaction, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(), oTransaction, sQuery, oParameters, iTimeout));
        }

        public static DataTable GetDataTable(DbTransaction oTransaction, string sQuery, int iTimeout = -1)
        {
            return (MergeDataTable(GetNewDataTable(), oTransaction, sQuery, iTimeout));
        }

        /// <summary>
        /// Does nothing when the column is missing or when CanRemove is false, which happens when
        /// the column is used by a constraint, a relation or an expression column. No exception is
        /// raised either way.
        /// </summary>
        public static void RemoveColumn(DataTable oDataTable, string sColumn)
        {
            if ((oDataTable.Columns.Contains(sColumn)) && (oDataTable.Columns.CanRemove(oDataTable.Columns[sColumn])))
            {
                oDataTable.Columns.Remove(sColumn);
            }
        }

        /// <summary>
        /// Names are removed one by one in array order; missing or unremovable names are skipped,
        /// as in RemoveColumn.
        /// </summary>
        public static void RemoveColumns(DataTable oDataTable, String[] oColumns)
        {
            foreach (String sColumn in oColumns)
            {
                RemoveColumn(oDataTable, sColumn);
            }
        }

        #endregion
        #region Execute

        /// <summary>
        /// The command is disposed by the using block once it has run; the affected-row count from
        /// ExecuteNonQuery is discarded.
        /// </summary>
        public static void Execute(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            using (DbCommand oCommand = GetCommand(oConnection, sQuery, oParameters, iTimeout)) { oCommand.ExecuteNonQuery(); }
        }

        public static void Execute(DbConnection oConnection, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            using (DbCommand oCommand = GetCommand(oConnection, sQuery, oParameters, iTimeout)) { oCommand.ExecuteNonQuery(); }
        }

        public static void Execute(DbConnection oConnection, string sQuery, int iTimeout = -1)
        {
            using (DbCommand oCommand = GetCommand(oConnection, sQuery, iTimeout)) { oCommand.ExecuteNonQuery(); }
        }

        /// <summary>
        /// Enlists the command in the transaction; committing or rolling back is left to the
        /// caller.
        /// </summary>
        public static void Execute(DbTransaction oTransaction, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            using (DbCommand oCommand = GetCommand(oTransaction, sQuery, oParameters, iTimeout)) { oCommand.ExecuteNonQuery(); }
        }

        public static void Execute(DbTransaction oTransaction, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            using (DbCommand oCommand = GetCommand(oTransaction, sQuery, oParameters, iTimeout)) { oCommand.ExecuteNonQuery(); }
        }

        public static void Execute(DbTransaction oTransaction, string sQuery, int iTimeout = -1)
        {
            using (DbCommand oCommand = GetCommand(oTransaction, sQuery, iTimeout)) { oCommand.ExecuteNonQuery(); }
        }

        #endregion
        #region Helper Methods

        /// <summary>
        /// The DbParameter objects themselves are added, not copies. With providers such as
        /// SqlClient, a parameter still owned by another command's collection is rejected, so
        /// reusing one list across commands can fail.
        /// </summary>
        private static void AppendParameters(DbCommand oCommand, List<DbParameter> oParameters)
        {
            // Lets callers pass no list at all, so the parameterless paths and these overloads can
            // share one command builder.
            if (oParameters.IsNull()) { return; }
            foreach (DbParameter oParameter in oParameters)
            {
                oCommand.Parameters.Add(oParameter);
            }
        }

        /// <summary>
        /// A parameter is created through the command, so it matches the command's provider; its
        /// type is left for the provider to infer from the value.
        /// </summary>
        private static void AppendParameters(DbCommand oCommand, Dictionary<string, Object> oParameters)
        {
            if (oParameters.IsNull()) { return; }
            foreach (KeyValuePair<string, Object> oKvp in oParameters)
            {
                var oParameter = oCommand.CreateParameter();
                oParameter.ParameterName = oKvp.Key;
                // A C# null is replaced by DBNull.Value because providers such as SqlClient treat
                // a null Value as a parameter that was not supplied, rather than as SQL NULL.
                oParameter.Value = oKvp.Value ?? DBNull.Value;
                oCommand.Parameters.Add(oParameter);
            }
        }

        /// <summary>
        /// Parameters are added after the base command exists, so both parameter shapes share one
        /// place where the text and timeout are set.
        /// </summary>
        public static DbCommand GetCommand(DbConnection oConnection, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            DbCommand oCommand = GetCommand(oConnection, sQuery, iTimeout);
            AppendParameters(oCommand, oParameters);
            return (oCommand);
        }

        public static DbCommand GetCommand(DbConnection oConnection, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            DbCommand oCommand = GetCommand(oConnection, sQuery, iTimeout);
            AppendParameters(oCommand, oParameters);
            return (oCommand);
        }

        /// <summary>
        /// Every command built in this class is created here, even the transaction-bound ones.
        /// </summary>
        public static DbCommand GetCommand(DbConnection oConnection, string sQuery, int iTimeout = -1)
        {
            DbCommand oCommand = oConnection.CreateCommand();
            oCommand.CommandText = sQuery;
            // Any negative timeout, including the default -1, becomes 0, which ADO.NET providers
            // treat as no time limit. For example, -1 gives 0 (unlimited) and 30 stays 30 seconds.
            oCommand.CommandTimeout = (iTimeout < 0 ? 0 : iTimeout);
            return (oCommand);
        }

        public static DbCommand GetCommand(DbTransaction oTransaction, string sQuery, List<DbParameter> oParameters, int iTimeout = -1)
        {
            DbCommand oCommand = GetCommand(oTransaction, sQuery, iTimeout);
            AppendParameters(oCommand, oParameters);
            return (oCommand);
        }

        public static DbCommand GetCommand(DbTransaction oTransaction, string sQuery, Dictionary<string, Object> oParameters, int iTimeout = -1)
        {
            DbCommand oCommand = GetCommand(oTransaction, sQuery, iTimeout);
            AppendParameters(oCommand, oParameters);
            return (oCommand);
        }

        /// <summary>
        /// The command is created on the transaction's connection, so a finished transaction whose
        /// Connection is null fails at this point.
        /// </summary>
        public static DbCommand GetCommand(DbTransaction oTransaction, string sQuery, int iTimeout = -1)
        {
            DbCommand oCommand = GetCommand(oTransaction.Connection, sQuery, iTimeout);
            // Setting Transaction is needed because providers such as SqlClient refuse to run a
            // command on a connection with a pending local transaction unless the command is
            // enlisted in it.
            oCommand.Transaction = oTransaction;
            return (oCommand);
        }

        #endregion

        #endregion

        #region Internal Methods

        /// <summary>
        /// Shared by every GetDataTable overload. A name that IsNullOrEmpty rejects gives an
        /// unnamed table, and any other name is used as the TableName.
        /// </summary>
        internal static DataTable GetNewDataTable(string sTableName = null)
        {
            return (sTableName.IsNullOrEmpty() ? new DataTable() : new DataTable(sTableName));
        }

        #endregion
    }
    #endregion
}
