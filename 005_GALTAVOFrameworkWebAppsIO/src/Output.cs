/*
 * Writes a DataTable as delimited text, with character U+0002 between fields and U+0001 between
 * rows, optionally preceded by a header row of column names. Each value is turned into text on the
 * way: booleans become "1" or "0", and dates become pipe-separated components. Strings may be
 * passed through a caller-supplied decryption delegate, chosen by column name. The public
 * WriteTable overloads write either to a given TextWriter or to a returned string, and both hand
 * the data rows to _WriteTable.
 */
using System;
using System.Data;

using GALTAVO.Framework.Extensions;
using System.IO;

namespace GALTAVO.Framework.WebApps.IO
{
    public class Output
    {
        public delegate string DecryptionHandler(string sValue);

        private DecryptionHandler _Decryptor;

        private bool _Decrypt = false;

        private string _DecryptColumnPrefix = "";
        private string _DecryptColumnContains = "";
        private string _DecryptColumnSuffix = "";

        public Output() { }

        /// <summary>
        /// Passing a handler turns decryption on; with all three filters empty, every non-empty
        /// string column is decrypted.
        /// </summary>
        public Output(DecryptionHandler oDecryptionHandler, string sDecryptColumnPrefix = "", string sDecryptColumnContains = "", string sDecryptColumnSuffix = "")
        {
            _Decryptor = oDecryptionHandler;

            _DecryptColumnPrefix = sDecryptColumnPrefix;
            _DecryptColumnContains = sDecryptColumnContains;
            _DecryptColumnSuffix = sDecryptColumnSuffix;

            _Decrypt = true;
        }

        public void WriteTable(TextWriter oWriter, DataTable oTable, bool bIncludeColumnRow = true)
        { 
            // The header is written only when requested and the table exists. A row separator
            // follows it only if data rows come next, so a table without rows yields just the
            // column names.
            if (bIncludeColumnRow && !oTable.IsNull())
            {
                int iCols = oTable.Columns.Count;
                int iCol = 0;

                foreach (DataColumn oCol in oTable.Columns)
                {
                    if (iCol++ > 0)
                    {
                        oWriter.Write('\u0002');
                    }

                    oWriter.Write(oCol.ColumnName);
                }

                if (!oTable.IsNull() && oTable.Rows.Count > 0)
                {
                    oWriter.Write('\u0001');
                }
            }

            _WriteTable(oWriter, oTable);
        }
        public string WriteTable(DataTable oTable, bool bIncludeColumnRow = true)
        {
            StringWriter oString = new StringWriter();
            WriteTable(oString, oTable, bIncludeColumnRow);

            string sRaw = oString.ToString();

            oString.Close();

            return sRaw;
        }

        private void _WriteTable(TextWriter oWriter, DataTable oTable)
        {
            #region Write

            // A null table or one without rows writes nothing more.
            if (oTable.IsNull() || oTable.Rows.Count == 0)
            {
                return;
            }

            int iCols = oTable.Columns.Count;

            int iRow = 0;
            int iCol = 0;

            string sColumnPrefix = _DecryptColumnPrefix.IfNull("");
            string sColumnContains = _DecryptColumnContains.IfNull("").ToLower();
            string sColumnSuffix = _DecryptColumnSuffix.IfNull("");

            foreach (DataRow oRow in oTable.Rows)
            {
                // The row separator goes before every row except the first, so no trailing
                // separator is written.
                if (iRow++ > 0)
                {
                    oWriter.Write('\u0001');
                }

                iCol = 0;

                while (iCol < iCols)
                {
                    if (iCol > 0)
                    {
                        oWriter.Write('\u0002');
                    }

                    string sColumnName = oTable.Columns[iCol].ColumnName;

                    object oValue = oRow[iCol];

                    bool bValueIsDateTime = 
                        (oValue is DateTime || oValue is DateTime?);

                    bool bValueIsDateTimeOffset =                         
                        (oValue is DateTimeOffset || oValue is DateTimeOffset?);

                    // Decided before the conversions below; a string value never matches the bool
                    // or date branches, so only strings reach decryption.
                    bool bDecrypt = (_Decrypt && oValue is string);

                    if (oValue is bool)
                    {
                        oValue = ((bool)oValue) ? "1" : "0";
                    }

                    else if (bValueIsDateTime || bValueIsDateTimeOffset)
                    {
                        if (bValueIsDateTimeOffset)
                        {
                            DateTimeOffset? aDateOffset = oValue.ToNullableDateOffset();

                            if (aDateOffset.HasValue)
                            {
                                DateTimeOffset dOffset = aDateOffset.Value;
                                // A DateTimeOffset is shifted to the server's local time and then
                                // formatted like a DateTime, as six pipe-separated numbers from
                                // year to second.
                                oValue = dOffset.ToLocalTime().ToString("yyyy|MM|dd|HH|mm|ss");
                            }
                        }

                        if (bValueIsDateTime)
                        {
                            DateTime? aDate = oValue.ToNullableDate();

                            if (aDate.HasValue)
                            {
                                oValue = aDate.Value.ToString("yyyy|MM|dd|HH|mm|ss");
                            }
                        }
                    }

                    else if (bDecrypt)
                    {
                        bool bUsePrefix = (!sColumnPrefix.IsEmpty() && sColumnName.StartsWith(sColumnPrefix, StringComparison.OrdinalIgnoreCase));
                        bool bUseContains = (!sColumnContains.IsEmpty() && sColumnName.ToLower().Contains(sColumnContains));
                        bool bUseSuffix = (!sColumnSuffix.IsEmpty() && sColumnName.EndsWith(sColumnSuffix, StringComparison.OrdinalIgnoreCase));

                        string sValue = oValue.AsString("");

                        bool bValueIsEmpty = sValue.IsEmpty();

                        // Decrypts only non-empty values, in columns that match any configured
                        // filter case-insensitively, or in every column when no filter is set.
                        // With prefix "Enc", column "EncName" is decrypted and "Name" is left as
                        // is.
                        bool bCanDecrypt = ((sColumnPrefix + sColumnContains + sColumnSuffix).IsEmpty() || bUsePrefix || bUseContains || bUseSuffix) && !bValueIsEmpty;

                        oValue = bCanDecrypt ? _Decryptor(sValue) : oValue;
                    }

                    // Values not handled above are written through AsString with an empty
                    // fallback.
                    oWriter.Write(oValue.AsString(""));
                    iCol++;
                }
            }

            #endregion
        }
    }
}
