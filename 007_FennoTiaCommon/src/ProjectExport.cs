/*
 * Loads one project's export from the database into a DataSet and can write it out as a compressed
 * stream. The constructor runs one query and reads several result sets from a single reader: an
 * error table first, then property values, then six data tables, each preceded by its schema
 * table. Failures are stored in Error instead of thrown, so callers check HasError before using
 * Data or PropertyValues.
 */
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;


namespace FennoTia.Common
{
    public sealed class ProjectExport
    {

        #region Instance and Construct Methods

        /// <summary>
        /// Stays null on success. It is set from the query's error message or from any exception
        /// raised while reading.
        /// </summary>
        private Exception _Error;
        private DataSet _DataSet;
        private Dictionary<Properties, string> _PropertyValues;
        
        public bool HasError { get { return !_Error.IsNull(); } }
        public Exception Error { get { return _Error; } }
        public DataSet Data { get { return _DataSet; } }
        public Dictionary<Properties, string> PropertyValues { get { return _PropertyValues; } }

        /// <summary>
        /// Creates a new instance of a projet export details
        /// from the database using the specified connection and project id.
        /// </summary>
        public ProjectExport(DbConnection oConnection, int iProjectId)
        {
            _Error = null;
            _DataSet = new DataSet("File");
            _PropertyValues = new Dictionary<Properties, string>();

            Dictionary<string, object> oParameters = new Dictionary<string, object>();
            string sSqlKeyName = "get_project_export";
            oParameters.Add("@project_id", iProjectId);

            string sQuery = DataBase.GetQuery(sSqlKeyName, oParameters);
            string sErrorMessage = "";
            DbDataReader oReader = null;
            DataTable oTable = null;

            try
            {
                oReader = DataBase.OpenDataReader(oConnection, sQuery, oParameters);
                oTable = DataBase.GetDataTable("error", oReader);
                // A missing or empty error result counts as failure. The load continues only when
                // the first row's message is empty.
                if (oTable.IsNull() || oTable.Rows.Count == 0)
                {
                    sErrorMessage = "An unspecified error occurred.";
                }
                else
                {
                    sErrorMessage = (oTable.Rows[0]["message"]).AsString("");
                }

                if (sErrorMessage.IsEmpty())
                {
                    // All these calls share one reader, so their order must match the order of
                    // result sets the query returns.
                    _SetPropertyValues(oReader);
                    _AddDataTable(oReader, "project");
                    _AddDataTable(oReader, "project_categories");
                    _AddDataTable(oReader, "project_tiles");
                    // Besides project_id, item_id is also dropped from the checklist items table.
                    _AddDataTable(oReader, "project_checklist_items", new string[] { "item_id" });
                    _AddDataTable(oReader, "project_finding");
                    _AddDataTable(oReader, "project_attachment");
                }
                else
                {
                    _Error = new Exception(sErrorMessage);
                }
            }
            catch (Exception oException)
            {
                _Error = oException;
            }
            // Runs after both success and a caught exception, so the reader is closed either way.
            DataBase.CloseDataReader(oReader);
        }

        #endregion

        #region Public Methods

        public void SaveFile(byte[] oPassword, byte[] oSalt, System.IO.Stream oOutputStream)
        {
            MemoryStream oInput = new MemoryStream();
            // Writing with the schema keeps column types in the XML. The stream is then rewound so
            // the compression call reads from its start.
            _DataSet.WriteXml(oInput, XmlWriteMode.WriteSchema);
            oInput.Position = 0;

            Compression.GZip(oInput, oOutputStream, oPassword, oSalt);
            oInput.Close();
        }

        #endregion

        #region Private Methods
        
        private void _AddDataTable(DbDataReader oReader, string sTableName, string[] oRemoveColumns = null)
        {
            // For "project_tiles" this adds "project_tiles_schema" and then "project_tiles".
            // project_id is always in the column list, followed by any extra names given, and the
            // same list goes to the metadata call and to RemoveColumns.
            string sSchemaTableName = sTableName + "_schema";
            List<string> oColumns = new List<string>();
            oColumns.Add("project_id");
            if (!oRemoveColumns.IsNull())
            {
                oColumns.AddRange(oRemoveColumns);
            }
            string[] oArray = oColumns.ToArray();

            DataTable oSchemaTable = SqlServer.GetMetaDataTable(oReader, sSchemaTableName, oArray);
            DataTable oTable = DataBase.GetDataTable(sTableName, oReader);
            DataBase.RemoveColumns(oTable, oArray);

            _DataSet.Tables.Add(oSchemaTable);
            _DataSet.Tables.Add(oTable);
        }

        private void _SetPropertyValues(DbDataReader oReader)
        {
            DataTable oTable = DataBase.GetDataTable("file_name", oReader);
            if (oTable.IsNull())
            {
                return;
            }
            int iTileId;
            string sValue;
            Properties ePropery;
            foreach (DataRow oDataRow in oTable.Rows)
            {
                // A row that fails is skipped. For example, a null tile_id fails the int cast, and
                // a repeated tile_id makes Add throw, so the first value for a tile wins.
                try
                {
                    iTileId = (int)oDataRow["tile_id"];
                    sValue = (oDataRow["text_value"]).AsString("");
                    // Enum.ToObject does not check for a named member, so an unknown tile id still
                    // becomes a key.
                    ePropery = (Properties)Enum.ToObject(typeof(Properties), iTileId);
                    _PropertyValues.Add(ePropery, sValue);
                }
                catch
                {
                    continue;
                }
            }
        }

        #endregion

    }
}
