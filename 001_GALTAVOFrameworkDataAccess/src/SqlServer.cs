#region █ GLOBAL USING DIRECTIVES ██████████████████████████████████████████████████████████████████████████████████████████

using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using GALTAVO.Framework.Extensions;

#endregion

namespace GALTAVO.Framework.DataAccess
{
  #region ████████████████████████████████████████████████████████████████████████████████████████████████████████████████████

  public sealed class SqlServer : DataBase
  {
    #region ►Constructor

    private SqlServer()
    {
    }

    #endregion

    #region ►Optional Functionalities

    public static DbConnection OpenConnection(string sConnection)
    {
      // Create a new connection to the data source using the given connection string and return the connection to the caller.
      DbConnection oConnection = new SqlConnection(sConnection);
      oConnection.Open();
      return oConnection;
    }

    public static DbConnection OpenConnection(ConnectionStringSettings oConnection)
    {
      return OpenConnection(oConnection.ConnectionString);
    }

    #endregion

    #region ►Utility Functionalities

    public static DataTable GetMetaDataTable(DbDataReader oReader, string sSchemaTableName, string[] oColumns = null, bool bIncludeColumns = false)
    {
      // Obtain the metadata table from data reader.
      DataTable oSchema = oReader.GetSchemaTable();

      // Create a new empty metadata table.
      DataTable oMetaDataTable = new DataTable(sSchemaTableName);
      oMetaDataTable.Columns.Add("Column", typeof(string));
      oMetaDataTable.Columns.Add("DataType", typeof(Type));
      oMetaDataTable.Columns.Add("SqlType", typeof(SqlDbType));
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
          string sSqlTypeValue = oSchemaRow["DataTypeName"].AsString("");
          SqlDbType oSqlType = Enum.TryParse(sSqlTypeValue, true, out oSqlType) ? oSqlType : SqlDbType.Variant;

          // Update metadata table.
          DataRow oMetaRow = oMetaDataTable.NewRow();
          oMetaRow["Column"] = sColumn;
          oMetaRow["DataType"] = (Type)oSchemaRow["DataType"];
          oMetaRow["SqlType"] = oSqlType;
          oMetaRow["Size"] = Convert.ToInt32(oSchemaRow["ColumnSize"]);
          oMetaRow["Precision"] = Convert.ToByte(oSchemaRow["NumericPrecision"]);
          oMetaRow["Scale"] = Convert.ToByte(oSchemaRow["NumericScale"]);
          oMetaDataTable.Rows.Add(oMetaRow);
        }
      }

      // Returns the metadata table.
      return oMetaDataTable;
    }

    #endregion
  }

  #endregion
}
