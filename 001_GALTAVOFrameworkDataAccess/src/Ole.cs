/*
 * Adds OLE DB and Excel helpers to the DataBase statics. These build timestamped Excel file names,
 * pick the Jet or ACE provider from a file extension, open an OleDbConnection, list worksheets
 * from its table schema and describe a reader's columns. A string from GetExcelConnectionString is
 * passed to OpenConnection. The open connection then serves GetExcelWorksheetNames and the
 * inherited reader and table methods. GetMetaDataTable turns a reader's schema into one row per
 * selected column, mapping each provider type through _GetOleDbNativeTypeString.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using GALTAVO.Framework.Extensions;

namespace GALTAVO.Framework.DataAccess
{
    #region CLASS -- OLE (Sealed Class)
    /// <summary>
    /// The private constructor leaves only the static members and the inherited ones usable.
    /// </summary>
    public sealed class Ole : DataBase
    {
        #region CONSTRUCTOR(S)

        private Ole() {}

        #endregion
        #region Excel Factory Methods

        /// <summary>
        /// Joins a timestamp in the pattern yyyy-MM-dd-HH-mm-ss-fff with the cleaned name. Spaces
        /// and underscores become hyphens so the added underscore is the only separator: "Sales
        /// Report_Q1" gives "&lt;timestamp&gt;_Sales-Report-Q1". A null or empty name leaves just
        /// the timestamp.
        /// </summary>
        public static string GetExcelFileRoot(DateTime dDateTime, string sName)
        {
            sName = sName.IfNull("").Replace(" ", "-").Replace("_", "-");
            string sTimestamp = dDateTime.ToString("yyyy-MM-dd-HH-mm-ss-fff");
            string sPhrase = (sName.IsEmpty() ? "" : "_" + sName);
            return (sTimestamp + sPhrase);
        }

        public static string GetExcelFileName(DateTime dDateTime, string sName, Boolean bXml = false)
        {
            return (GetExcelFileRoot(dDateTime, sName) + ".xls" + (bXml ? "x" : ""));
        }

        /// <summary>
        /// Returns each TABLE_NAME from the Tables schema collection in the provider's order; for
        /// an Excel source these include the worksheet names.
        /// </summary>
        public static string[] GetExcelWorksheetNames(DbConnection oConnection)
        {
            DataTable dtSheets = oConnection.GetSchema(OleDbMetaDataCollectionNames.Tables);
            var oWorksheetNames = new String[dtSheets.Rows.Count];
            
            int iIndex = 0;
            foreach (DataRow oRow in dtSheets.Rows)
            {
                oWorksheetNames[iIndex] = oRow["TABLE_NAME"].ToString();
                iIndex++;
            }

            return (oWorksheetNames);
        }

        /// <summary>
        /// Re-reads the schema on every call, and an index outside 0..count-1 returns an empty
        /// string instead of throwing.
        /// </summary>
        public static string GetExcelWorksheetName(DbConnection oConnection, Int32 iIndex)
        {
            string[] oWorksheetNames = GetExcelWorksheetNames(oConnection);
            return ((iIndex < 0 || iIndex >= oWorksheetNames.Length) ? "" : oWorksheetNames[iIndex]);
        }

        /// <summary>
        /// ACE 12.0 with "Excel 12.0 Xml" serves .xlsx files and Jet 4.0 with "Excel 8.0" serves
        /// .xls. Extended Properties is quoted because it holds its own semicolons, and IMEX=1 has
        /// the driver read mixed-type columns as text.
        /// </summary>
        public static string GetExcelConnectionString(string sFilePath, Boolean bIncludeHeaderRow, Boolean bXml)
        {
            string sProvider = (bXml ? "Microsoft.ACE.OLEDB.12.0" : "Microsoft.Jet.OLEDB.4.0");
            string sFormat = (bXml ? "Excel 12.0 Xml" : "Excel 8.0");
            // True gives HDR=NO, so the first sheet row comes back as data rather than as column
            // names; false gives HDR=YES.
            string sHeader = "HDR=" + (bIncludeHeaderRow ? "NO" : "YES") + ";";
            return ("Provider=" + sProvider + ";Data Source=" + sFilePath + ";Extended Properties=\"" + sFormat + ";IMEX=1;" + sHeader + "\"");
        }

        /// <summary>
        /// "Book.XLSX" selects ACE, while "Book.xls" or "Book.xlsm" selects Jet.
        /// </summary>
        public static string GetExcelConnectionString(string sFilePath, Boolean bIncludeHeaderRow)
        {
            return (GetExcelConnectionString(sFilePath, bIncludeHeaderRow, IsExcel2007(sFilePath)));
        }

        public static string GetExcelExtension(string sFilePath, Boolean bIncludeDot = true)
        {
            string sDot = bIncludeDot ? "." : "";
            string sExcelFileExtension = (IsExcel2007(sFilePath) ? "xlsx" : "xls");
            return (sDot + sExcelFileExtension);
        }

        public static Boolean IsExcel2007(string sFilePath)
        {
            return (sFilePath.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Opens before returning; the caller owns the connection and can close it with
        /// CloseConnection.
        /// </summary>
        public static DbConnection OpenConnection(string sConnection)
        {
            DbConnection oConnection = new OleDbConnection(sConnection);
            oConnection.Open();
            return (oConnection);
        }

        /// <summary>
        /// Only ConnectionString is used, and the settings' ProviderName is ignored, since an
        /// OleDbConnection is always built.
        /// </summary>
        public static DbConnection OpenConnection(ConnectionStringSettings oConnection)
        {
            return (OpenConnection(oConnection.ConnectionString));
        }

        #endregion
        #region Schema Factory Methods

        /// <summary>
        /// Several types collapse: every character type to LongText, 64-bit integers to Double,
        /// date and time variants to DateTime, and unsigned integers to the same-width signed name.
        /// Variant, IUnknown, the other listed null cases and any unlisted type give null.
        /// </summary>
        private static string _GetOleDbNativeTypeString(OleDbType oOleDbType)
        {
            switch (oOleDbType)
            {
                case (OleDbType.Empty): { return (null); }
                case (OleDbType.TinyInt): { return ("Byte"); }
                case (OleDbType.SmallInt): { return ("Short"); }
                case (OleDbType.Integer): { return ("Long"); }
                case OleDbType.Single: { return ("Single"); }
                case OleDbType.Double: { return ("Double"); }
                case OleDbType.Currency: { return ("Currency"); }
                case OleDbType.Date: { return ("DateTime"); }
                case OleDbType.BSTR: { return ("LongText"); }
                case OleDbType.IDispatch: { return (null); }
                case OleDbType.Error: { return (null); }
                case OleDbType.Boolean: { return ("Bit"); }
                case OleDbType.Variant: { return (null); }
                case OleDbType.IUnknown: { return (null); }
                case OleDbType.Decimal: { return ("Decimal"); }
                case OleDbType.UnsignedTinyInt: { return ("Byte"); }
                case OleDbType.UnsignedSmallInt: { return ("Short"); }
                case OleDbType.UnsignedInt: { return ("Long"); }
                case OleDbType.BigInt: 
                case OleDbType.UnsignedBigInt:
                { return ("Double"); }
                case OleDbType.Filetime: { return ("DateTime"); }
                case OleDbType.Guid: { return ("GUID"); }
                case OleDbType.Binary: { return ("VarBinary"); }
                case OleDbType.Char:
                case OleDbType.WChar: 
                case OleDbType.VarChar:
                case OleDbType.LongVarChar:
                case OleDbType.VarWChar:
                case OleDbType.LongVarWChar:
                { return ("LongText"); }
                case OleDbType.VarBinary: { return ("VarBinary"); }
                case OleDbType.LongVarBinary: { return ("VarBinary"); }
                case OleDbType.PropVariant: { return (null); }
                case OleDbType.VarNumeric: 
                case OleDbType.Numeric:
                { return ("Decimal"); }
                case OleDbType.DBDate: 
                case OleDbType.DBTime: 
                case OleDbType.DBTimeStamp:
                { return ("DateTime"); }
                default: { return (null); }
            }
        }

        /// <summary>
        /// Builds one row per kept column. With oColumns null every named column is kept; otherwise
        /// true keeps only the listed names and false drops them, matched case-insensitively.
        /// </summary>
        public static DataTable GetMetaDataTable(DbDataReader oReader, String sSchemaTableName, string[] oColumns = null, Boolean bIncludeColumns = false)
        {
            DataTable oDataSchema = oReader.GetSchemaTable();

            var oMetaDataTable = new DataTable(sSchemaTableName);
            oMetaDataTable.Columns.Add("Column", typeof(String));
            oMetaDataTable.Columns.Add("DataType", typeof(Type));
            oMetaDataTable.Columns.Add("OleType", typeof(OleDbType));
            oMetaDataTable.Columns.Add("NativeType", typeof(String));
            oMetaDataTable.Columns.Add("Size", typeof(Int32));
            oMetaDataTable.Columns.Add("Precision", typeof(Byte));
            oMetaDataTable.Columns.Add("Scale", typeof(Byte));

            DataRow oRow;
            OleDbType oOleType;
            String sOleType;
            String sColumn, sNativeType;
            Boolean bFound;
            foreach (DataRow oSchemaRow in oDataSchema.Rows)
            {
                sColumn = oSchemaRow["ColumnName"].AsString("");
                if (sColumn.IsEmpty()) { continue; }
                if (oColumns != null)
                {
                    bFound = false;
                    foreach (string sColu in oColumns)
                    {
                        if (sColu.Equals(sColumn, StringComparison.OrdinalIgnoreCase))
                        {
                            bFound = true;
                            break;
                        }
                    }
                    // For example, oColumns {"id"} with bIncludeColumns false drops column "ID"
                    // and keeps the rest.
                    if ((bIncludeColumns && !bFound) || (!bIncludeColumns && bFound == true)) { continue; }
                }

                // ProviderType holds a numeric code, and Enum.TryParse accepts numeric text, so
                // "3" becomes Integer with NativeType "Long". Unparseable text falls back to
                // Variant, giving a null NativeType.
                sOleType = oSchemaRow["ProviderType"].AsString("");
                oOleType = (Enum.TryParse<OleDbType>(sOleType, true, out oOleType) ? oOleType : OleDbType.Variant);
                sNativeType = _GetOleDbNativeTypeString(oOleType);

                oRow = oMetaDataTable.NewRow();
                oRow["Column"] = sColumn;
                oRow["DataType"] = (Type)oSchemaRow["DataType"];
                oRow["OleType"] = oOleType;
                oRow["NativeType"] = sNativeType;
                oRow["Size"] = Convert.ToInt32(oSchemaRow["ColumnSize"]);
                oRow["Precision"] = Convert.ToByte(oSchemaRow["NumericPrecision"]);
                oRow["Scale"] = Convert.ToByte(oSchemaRow["NumericScale"]);
                oMetaDataTable.Rows.Add(oRow); 
            }

            return (oMetaDataTable);
        }

        #endregion
    }
    #endregion
}
