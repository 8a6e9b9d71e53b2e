using System;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using GALTAVO.Framework.Extensions;

namespace GALTAVO.Framework.WebApps.Utilities
{
    /// <summary>
    /// Renders a data source as a collapsible, indented tree table.
    /// </summary>
    public class TableTree : TableBase
    {
        #region Public Properties

        /// <summary>
        /// Counts rows actually emitted by GetRowHtml. It excludes rows skipped by the render
        /// control column, so it can be smaller than RowCount.
        /// </summary>
        public int RenderedRowCount
        {
            get { return RenderRow; }
        }

        /// <summary>
        /// Packs one bit per row into a character string using Map. See GetExpandState for the
        /// format.
        /// </summary>
        public string TreeExpandState
        {
            get { return GetExpandState(); }
        }

        /// <summary>
        /// Expose the alphabet so client script can encode and decode the same expand-state string.
        /// Each character's index in this string is its 6-bit value.
        /// </summary>
        public string TreeCharacterMap
        {
            get { return Map; }
        }

        #endregion

        #region Protected Properties

        protected override string TableType
        {
            get { return "Tree"; }
        }

        #endregion

        #region Public Fields

        // Flag for determining whether the tree rows are collapsible or not
        public bool Collapsible = true;

        // Flag for determining whether the rows are collapsed or expanded on load
        public bool StartCollapsed = true;

        // The indent level of the top-most records when StartCollapsed is on
        public int StartCollapseLevel = 1;

        /// <summary>
        /// When set to a column that exists, only rows whose numeric value in it is "1" render.
        /// Descendants of a row that does not render are skipped too.
        /// </summary>
        public string RenderControlColumn = "";

        // Javascript event called after node click
        public string OnNodeClick = "";

        // CSS class of icon image (when toggling node expansion)
        public string NodeImageClass = "";

        // CSS class of the container of the icon image (when toggling node expansion)
        public string NodeImageContainerClass = "";

        // CSS class of the element the node's inner "table" HTML tag is enclosed in
        public string NodeContainerClass = "";

        // Image use for the optional node expansion icon (when Collapsible is on; image displayed when node is displayed)
        public string CollapseImagePath = "";

        // Image use for the optional node expansion icon (when Collapsible is on; image displayed when node is hidden)
        public string ExpandImagePath = "";

        // Image use for the optional node expansion icon (when Collapsible is on; image displayed when node does not nave any expansion child nodes)
        public string ItemImagePath = "";

        // Flag for determining whether child rows are indended or not
        public bool IndentChildren = true;
        /// <summary>
        /// Column holding the integer tree depth of each row. A value that does not parse counts as
        /// level -1.
        /// </summary>
        public string IndentLevelColumn = "";
        /// <summary>
        /// Pixels of indent per level below the first rendered row's level. For example, at level 3
        /// with a start level of 1 and a size of 10, the indent is 20px.
        /// </summary>
        public int IndentSize = 10;

        #endregion

        #region Private Fields

        /// <summary>
        /// Character at index N encodes the 6-bit value N, so the string must keep exactly 64
        /// characters in this order. Index 0 means all six rows are collapsed. Trailing index-0
        /// characters are stripped when encoding.
        /// </summary>
        string Map = "|" + "$" + "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ" + "0123456789";

        #endregion

        #region Private Fields

        /// <summary>
        /// Raw string last passed to SetExpandState. It is kept as given, not re-encoded.
        /// </summary>
        string ExpandString = "";
        /// <summary>
        /// Indent level of the last row hidden by the render control column. -1 means no hidden
        /// subtree is in progress, so deeper rows after that row are dropped until a row at that
        /// level or shallower appears.
        /// </summary>
        int RenderIndentLevel = -1;

        #endregion

        #region Private Fields

        /// <summary>
        /// Deepest indent level currently visible. A row deeper than this is emitted with display:
        /// none. Each rendered row updates it according to its own expand state.
        /// </summary>
        int DrawLevel;

        #endregion

        #region  Private Fields

        /// <summary>
        /// True once a non-empty state string has been applied. From then on, ExpandState replaces
        /// the StartCollapsed defaults for every row.
        /// </summary>
        bool HasExpandState = false;
        /// <summary>
        /// One flag per row, sized from RowCount when the constructor runs. It is indexed by
        /// source-row order in GetRowHtml and in Set/GetExpandState.
        /// </summary>
        bool[] ExpandState;

        /// <summary>
        /// Indent level of the first rendered row. All indents and the collapse level are measured
        /// relative to it.
        /// </summary>
        int IndentStartLevel;
        /// <summary>
        /// StartCollapseLevel counted from IndentStartLevel, set on the first rendered row.
        /// </summary>
        int CollapseLevel;
        /// <summary>
        /// Running count of rendered rows, incremented once per emitted row. It drives row ids and
        /// the alternate-row classes, so rows must be requested in order, once each.
        /// </summary>
        int RenderRow;

        #endregion

        #region Protected Methods

        protected TableTree()
        {
        }

        #endregion

        #region Public Methods

        public TableTree(
            DataView oDataView  // Required - data source
            )
        {
            SourceView = oDataView;
            // RowCount is read here, so the array length is fixed by the view's row count at
            // construction.
            ExpandState = new bool[RowCount];
        }

        public TableTree(
            DataTable oDataTable    // Required - data source
            )
            : this(oDataTable.DefaultView)
        {
        }

        /// <summary>
        /// Decodes a string produced by GetExpandState into ExpandState. A null or empty string
        /// leaves the default StartCollapsed behaviour in place.
        /// </summary>
        public void SetExpandState(
            string sExpandState // Required - Expand state
            )
        {
            if (sExpandState.IsNullOrEmpty())
                return;

            ExpandString = sExpandState;

            HasExpandState = true;

            char[] asExpand = sExpandState.ToCharArray();

            // Rows are numbered from 1 here, and the index used is iRow - 1. Each character
            // supplies 6 rows, most significant bit first.
            int iRow = 1;
            int iChar = 0;
            int iMap = 0;
            int iMark = 6; // represents the number of bits to shift right
            while (iRow <= RowCount)
            {
                // Once the string runs out, iMap stays 0, so every remaining row decodes as
                // collapsed. This is why the encoder can drop trailing index-0 characters.
                iMap = 0;
                if (iChar < sExpandState.Length)
                {
                    char chState = asExpand[iChar];
                    iMap = Map.IndexOf(chState);
                    // A character not found in Map decodes as 0 (all six rows collapsed) rather
                    // than failing.
                    iMap = (iMap < 0 ? 0 : iMap);
                }

                int iRowIdx;
                bool bExpand;

                for (int iStep = 1; iStep <= iMark; iStep++)
                {
                    // The last character may carry more bits than there are rows left. The extra
                    // low bits are ignored.
                    if (iRow > RowCount)
                        break;

                    iRowIdx = iRow - 1;
                    // Bit 5 is the first row of the group and bit 0 is the sixth. For example, a
                    // character at Map index 40 (binary 101000) expands the 1st and 3rd rows of
                    // its group.
                    bExpand = (iMap >> (iMark - iStep) & 1) == 1;

                    ExpandState[iRowIdx] = bExpand;

                    iRow++;
                }

                iChar++;
            }
        }

        /// <summary>
        /// Builds the packed expand-state string: one bit per source row, six rows per Map
        /// character. When no state was set, it falls back to the StartCollapsed defaults per row.
        /// </summary>
        private string GetExpandState()
        {
            var sbExpandState = new StringBuilder();
            bool bExpand = false;
            bool bDefaultExpand = false;
            string sDefaultMap = Map[0].ToString();
            // Matches a run of index-0 characters at the end of the string. They decode the same
            // as absent characters, so dropping them shortens the string without changing its
            // meaning.
            string sDefaultMapRegex = @"[\" + sDefaultMap + "]+$";

            string sLevel = "";
            int iLevel = 0;
            int iMap = 0;
            int iMark = 6; // number of bits stored per character
            int iStep = 0;

            // A StartCollapseLevel below 1 is treated as 1, so the top level is always counted as
            // expanded depth 1.
            int iStartLevel = (StartCollapseLevel > 1 ? StartCollapseLevel : 1);
            int iLevelMark = 0;
            for (int iRow = 0; iRow < RowCount; iRow++)
            {
                sLevel = GetColumnValue(SourceView[iRow], IndentLevelColumn);
                iLevel = (int.TryParse(sLevel, out iLevel) ? iLevel : -1);
                // The threshold is fixed from the first row's level. For example, a first row at
                // level 2 with StartCollapseLevel 2 gives 3, so rows at levels 0 to 2 default to
                // expanded.
                iLevelMark = (iRow == 0 ? iLevel + iStartLevel - 1 : iLevelMark);

                bDefaultExpand = !StartCollapsed || (StartCollapsed && iLevel < iLevelMark);
                bExpand = (HasExpandState ? ExpandState[iRow] : bDefaultExpand);
                // The new bit goes in the lowest position. Shifting after each of the first five
                // bits moves earlier rows toward bit 5.
                iMap += (bExpand ? 1 : 0);
                if (++iStep < iMark)
                {
                    // Shift only while the group is unfinished. After the sixth bit, iMap is
                    // already a complete 0–63 value.
                    iMap <<= 1;
                }
                else
                {
                    sbExpandState.Append(Map[iMap]);
                    iStep = 0;
                    iMap = 0;
                }
            }

            // A final partial group has been shifted iStep times but needs 6 - iStep shifts to be
            // MSB-aligned, hence the extra shift of 6 - iStep - 1. For example, two rows both
            // expanded give 3 << 1 = 6, then << 3 = 48 (binary 110000).
            if (iStep > 0)
            {
                iMap <<= (iMark - iStep - 1);
                sbExpandState.Append(Map[iMap]);
            }

            string sExpandState = Regex.Replace(sbExpandState.ToString(), sDefaultMapRegex, "", RegexOptions.Compiled);

            // If every character was stripped, return a single index-0 character rather than an
            // empty string, so the result is never empty.
            return sExpandState.IfEmpty(sDefaultMap);
        }

        public void SetColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName,   // Optional - data cell content class name
            string sCellContentFormat,      // Optional - applied to data content
            string sCellClickColumn,    // Optional - column that will be click-enabled
            string sCellOnClick,        // Optional - for use if event is different than row
            string sDynamicCellContent, // Optional - allows for columns to display regardless of source column
            string[] oIncludedColumns,  // Optional - for use if mulitple column values are needed
            System.Collections.Specialized.StringDictionary oReplacementValuesMap,  // Optional - for replacing a column's contents with a mapped value
            string sHeaderContentClassName, // Reserved - for future use
            string sFooterContentClassName, // Reserved - for future use
            string sDynamicFooterContent,   // Reserved - for future use
            bool bSumColumn,
            string sSumFormat
            )
        {
            _SetColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                sCellContentFormat,
                sCellClickColumn,
                sCellOnClick,
                sDynamicCellContent,
                oIncludedColumns,
                oReplacementValuesMap,
                sHeaderContentClassName,
                sFooterContentClassName,
                sDynamicFooterContent,
                bSumColumn,
                sSumFormat,
                _Sortable
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName,   // Optional - data cell content class name
            string sCellContentFormat,      // Optional - applied to data content
            string sCellClickColumn,    // Optional - column that will be click-enabled
            string sCellOnClick,        // Optional - for use if event is different than row
            string sDynamicCellContent, // Optional - allows for columns to display regardless of source column
            string[] oIncludedColumns,  // Optional - for use if mulitple column values are needed
            StringDictionary oReplacementValuesMap, // Optional - for replacing a column's contents with a mapped value
            string sHeaderContentClassName, // Reserved - for future use
            string sFooterContentClassName, // Reserved - for future use
            string sDynamicFooterContent,   // Reserved - for future use
            bool bSumColumn,
            string sSumFormat
            )
        {
            _AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                sCellContentFormat,
                sCellClickColumn,
                sCellOnClick,
                sDynamicCellContent,
                oIncludedColumns,
                oReplacementValuesMap,
                sHeaderContentClassName,
                sFooterContentClassName,
                sDynamicFooterContent,
                bSumColumn,
                sSumFormat,
                _Sortable
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName,   // Optional - data cell content class name
            string sCellContentFormat,      // Optional - applied to data content
            string sCellClickColumn,    // Optional - column that will be click-enabled
            string sCellOnClick,        // Optional - for use if event is different than row
            string sDynamicCellContent, // Optional - allows for columns to display regardless of source column
            string[] oIncludedColumns,  // Optional - for use if mulitple column values are needed
            StringDictionary oReplacementValuesMap, // Optional - for replacing a column's contents with a mapped value
            string sHeaderContentClassName, // Reserved - for future use
            string sFooterContentClassName, // Reserved - for future use
            string sDynamicFooterContent    // Reserved - for future use
            )
        {
            AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                sCellContentFormat,
                sCellClickColumn,
                sCellOnClick,
                sDynamicCellContent,
                oIncludedColumns,
                oReplacementValuesMap,
                sHeaderContentClassName,
                sFooterContentClassName,
                sDynamicFooterContent,
                false,
                ""
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName,   // Optional - data cell content class name
            string sCellContentFormat,      // Optional - applied to data content
            string sCellClickColumn,    // Optional - column that will be click-enabled
            string sCellOnClick,        // Optional - for use if event is different than row
            string sDynamicCellContent, // Optional - allows for columns to display regardless of source column
            string[] oIncludedColumns,  // Optional - for use if mulitple column values are needed
            StringDictionary oReplacementValuesMap  // Optional - for replacing a column's contents with a mapped value
            )
        {
            AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                sCellContentFormat,
                sCellClickColumn,
                sCellOnClick,
                sDynamicCellContent,
                oIncludedColumns,
                oReplacementValuesMap,
                "",
                "",
                ""
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName,   // Optional - data cell content class name
            string sCellContentFormat,      // Optional - applied to data content
            string sCellClickColumn,    // Optional - column that will be click-enabled
            string sCellOnClick,        // Optional - for use if event is different than row
            string sDynamicCellContent, // Optional - allows for columns to display regardless of source column
            string[] oIncludedColumns   // Optional - for use if mulitple column values are needed
            )
        {
            AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                sCellContentFormat,
                sCellClickColumn,
                sCellOnClick,
                sDynamicCellContent,
                oIncludedColumns,
                null
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName,   // Optional - data cell content class name
            string sCellContentFormat,      // Optional - applied to data content
            string sCellClickColumn,    // Optional - column that will be click-enabled
            string sCellOnClick,        // Optional - for use if event is different than row
            string sDynamicCellContent  // Optional - allows for columns to display regardless of source column
            )
        {
            AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                sCellContentFormat,
                sCellClickColumn,
                sCellOnClick,
                sDynamicCellContent,
                null
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName,   // Optional - data cell content class name
            string sCellContentFormat,      // Optional - applied to data content
            string sCellClickColumn,    // Optional - column that will be click-enabled
            string sCellOnClick         // Optional - for use if event is different than row
            )
        {
            AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                sCellContentFormat,
                sCellClickColumn,
                sCellOnClick,
                null
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName,   // Optional - data cell content class name
            string sCellContentFormat,      // Optional - applied to data content
            string sCellClickColumn     // Optional - column that will be click-enabled
            )
        {
            AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                sCellContentFormat,
                sCellClickColumn,
                null
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName,   // Optional - data cell content class name
            string sCellContentFormat   // Optional - applied to data content
            )
        {
            AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                sCellContentFormat,
                null
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip,  // Required - prints in the header element
            HeaderAlignTypes oHeaderAlign,  // Required - aligns header element, as well as data cell element
            string sCellContentClassName    // Optional - data cell content class name
            )
        {
            AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                oHeaderAlign,
                sCellContentClassName,
                null
            );
        }

        public void AddColumn(
            string sSourceColumn,   // Required - data source column
            string sHeaderDescription,  // Required - prints in the header element
            string sHeaderToolTip   // Required - prints in the header element
            )
        {
            AddColumn(
                sSourceColumn,
                sHeaderDescription,
                sHeaderToolTip,
                HeaderAlignTypes.Inherit,
                ""
            );
        }

        /// <summary>
        /// Rows must be requested in ascending source order, because each call advances RenderRow
        /// and the tree drawing state.
        /// </summary>
        public string GetRow(
            int iRow    // required - row index
            )
        {
            return _GetRow(iRow);
        }

        /// <summary>
        /// Same row as GetRow but without ids, classes or script handlers. It shares the same
        /// sequential counters as GetRow.
        /// </summary>
        public string GetExportRow(
            int iRow    // required - row index
            )
        {
            return _GetExportRow(iRow);
        }

        #endregion

        #region Protected Methods

        protected override string _GetRow(
            int iRow    // required - row index
            )
        {
            return GetRowHtml(iRow, false);
        }

        protected override string _GetExportRow(int iRow)
        {
            return GetRowHtml(iRow, true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Enabled only when the column name is non-empty and the column exists in the source
        /// table. A misspelled name therefore silently disables filtering.
        /// </summary>
        private bool IsRenderControlEnabled()
        {
            string sRenderControlColumn = RenderControlColumn.IfNull("");
            bool bRenderControlEnabled = (!sRenderControlColumn.IsEmpty() && SourceView.Table.Columns.Contains(sRenderControlColumn));

            return bRenderControlEnabled;
        }

        /// <summary>
        /// Returns the next source row after iRow that would render under the render control
        /// column, or null past the end. Its level decides whether the current row has children.
        /// </summary>
        private DataRowView GetNextRow(int iRow)
        {
            DataRowView oDataRowView;

            bool bEndOfView, bCanRender;
            bool bRenderControlEnabled = IsRenderControlEnabled();

            while (++iRow <= RowCount)
            {
                // Index RowCount is one past the last row, so the view is never read there.
                bEndOfView = (iRow == RowCount);
                if (bEndOfView)
                {
                    return null;
                }

                oDataRowView = SourceView[iRow];

                if (!bRenderControlEnabled)
                {
                    return oDataRowView;
                }

                // The value is compared as a string. Only a numeric value of exactly "1" lets the
                // row render.
                bCanRender = GetNumericValue(GetColumnValue(oDataRowView, RenderControlColumn)).Equals("1");
                if (bCanRender)
                {
                    return oDataRowView;
                }
            }

            return null;
        }

        /// <summary>
        /// Emits one tree row. It depends on the state left by the previous call (RenderRow,
        /// DrawLevel, RenderIndentLevel), so calls must follow source order.
        /// </summary>
        private string GetRowHtml(int iRow, bool bExport)
        {
            int iNextRow = iRow + 1;
            // For the last source row, the next level is forced to -1, so that row is always
            // treated as a leaf.
            bool bEndOfView = (iNextRow == RowCount);

            // This is the StringBuilder we will use to generate the HTML
            StringBuilder oRowHtml = new StringBuilder();

            // Get the numeric indent levels of the current record and the next
            DataRowView oDataRowView = SourceView[iRow];
            DataRowView oNextDataRowView = GetNextRow(iRow);

            string sIndentLevel = GetColumnValue(oDataRowView, IndentLevelColumn);
            string sNextIndentLevel = (bEndOfView ? "-1" : GetColumnValue(oNextDataRowView, IndentLevelColumn));

            int iIndentLevel;
            iIndentLevel = (int.TryParse(sIndentLevel, out iIndentLevel) ? iIndentLevel : -1);

            int iNextIndentLevel;
            iNextIndentLevel = (int.TryParse(sNextIndentLevel, out iNextIndentLevel) ? iNextIndentLevel : -1);

            // Don't render child rows (usually for full tree-view renderings)
            bool bRenderControlEnabled = IsRenderControlEnabled();
            bool bCanRender = true;

            if (bRenderControlEnabled)
            {
                // A row deeper than a previously hidden row belongs to its subtree and is dropped.
                // No counters advance for it.
                if (RenderIndentLevel > -1 && iIndentLevel > RenderIndentLevel)
                {
                    return "";
                }

                bCanRender = GetNumericValue(GetColumnValue(oDataRowView, RenderControlColumn)).Equals("1");
                if (!bCanRender)
                {
                    // Remember this level so that following deeper rows are skipped as well.
                    RenderIndentLevel = iIndentLevel;
                    return "";
                }
            }

            // Reached only by a rendered row, which ends any hidden subtree.
            RenderIndentLevel = -1;

            int iRowCount = ++RenderRow;
            int iRowIdx = iRow;

            bool bAlternateRow = (iRowCount % 2 == 0);
            string sAlternateRow = (AlternateRowClasses ? (bAlternateRow ? "true" : "false") : "false");
            string sRowClassName = (AlternateRowClasses ? (bAlternateRow ? RowAlternatingClass : RowPrimaryClass) : RowPrimaryClass);
            string sCellContainerClass = CellContainerClass;

            string sRowIdx = Id + "_" + iRowCount;
            string sRowIdxJs = HttpUtility.HtmlEncode(sRowIdx);
            string sNodeIdxJs = HttpUtility.HtmlEncode(Id + "_Node_" + iRowCount);

            string sTableIdJs = Id.ToScript();

            string sRowToolTip = GetColumnValue(oDataRowView, RowToolTipColumn);
            string sClickCol = GetColumnValue(oDataRowView, ClickColumnName);
            string sClickColJs = sClickCol.ToScript();

            List<object> oFormatValues;
            Column oColumn;
            object oContent;
            int iColumn;
            string sColumnName, sColumnValue, sFormattedValue, sContent, sDisplayValue, sClickValue, sIncludedValue, sRowValue, sCellFormattedValue, sCellContentClass, sDataType, sPadding, sIndent, sOutput;
            bool bMapped, bDisplayMapped, bDynamicCell, bRenderDynamicColumn, bIndent;

            double iMathValue;

            bool bSortColumn, bIsLeaf;
            int iStepIndent;

            // reset indenting
            if (iRowCount == 1)
            {
                IndentStartLevel = iIndentLevel;
                // The collapse level is counted from the first row's level here. For example, a
                // first level of 2 with a setting of 2 gives 3, the threshold GetExpandState
                // computes.
                CollapseLevel = (IndentStartLevel - 1) + (StartCollapseLevel > 1 ? StartCollapseLevel : 1);
                // With a saved state, only the start level is visible at first. Otherwise,
                // everything up to the collapse threshold is visible.
                DrawLevel = (HasExpandState ? IndentStartLevel : CollapseLevel);
            }

            // A row with no deeper next row has no children. It gets the item image and cannot be
            // expanded.
            bIsLeaf = (iNextIndentLevel <= iIndentLevel);
            bool bDefaultExpand = (!StartCollapsed || (StartCollapsed && iIndentLevel < CollapseLevel));
            bool bExpanded = (HasExpandState ? ExpandState[iRowIdx] : bDefaultExpand);
            string sImageExpaned = (bExpanded ? CollapseImagePath : ExpandImagePath);
            string sImage = (bIsLeaf ? ItemImagePath : sImageExpaned);

            // render row?
            bool bRenderRow = iIndentLevel <= DrawLevel;

            // Leaves are stored as collapsed, so the encoded state never marks a childless row as
            // expanded.
            ExpandState[iRowIdx] = (bExpanded && !bIsLeaf);

            // indent levels control
            if (bRenderRow)
            {
                // An expanded visible row reveals exactly one level below it. A collapsed one
                // pulls the visible depth back to its own level, hiding its children.
                if (bExpanded)
                {
                    DrawLevel = iIndentLevel + 1;
                }
                else
                {
                    DrawLevel = (iIndentLevel < DrawLevel ? iIndentLevel : DrawLevel);
                }
            }

            // start html of row
            if (bExport)
            {
                oRowHtml.AppendLine("\n" + "<tr>");
            }
            else
            {
                oRowHtml.Append("\n" + "<tr id=\"" + sRowIdxJs + "\"");
                oRowHtml.Append(IsNull(sRowClassName) ? "" : " class=\"" + sRowClassName + "\"");
                oRowHtml.Append(IsNull(OnHover) ? "" : " onmouseover=\"" + OnHover.Trim() + "( event, this, '" + sTableIdJs + "', " + iRowCount + ", " + sAlternateRow + ", " + SortIndex + ", true );\"");
                oRowHtml.Append(IsNull(OnHover) ? "" : " onmouseout=\"" + OnHover.Trim() + "( event, this, '" + sTableIdJs + "', " + iRowCount + ", " + sAlternateRow + ", " + SortIndex + ", false );\"");
                oRowHtml.Append(IsNull(OnMouseDown) ? "" : " onmousedown=\"" + OnMouseDown.Trim() + "( event, this, '" + sTableIdJs + "', " + iRowCount + ", '" + sClickColJs + "' );\"");
                oRowHtml.Append(IsNull(OnMouseUp) ? "" : " onmouseup=\"" + OnMouseUp.Trim() + "( event, this, '" + sTableIdJs + "', " + iRowCount + ", '" + sClickColJs + "' );\"");
                oRowHtml.Append(IsNull(OnClick) ? "" : " onclick=\"" + OnClick.Trim() + "( event, this, '" + sTableIdJs + "', " + iRowCount + ", '" + sClickColJs + "' );\"");
                oRowHtml.Append(IsNull(OnDoubleClick) ? "" : " ondblclick=\"" + OnDoubleClick.Trim() + "( event, this, '" + sTableIdJs + "', " + iRowCount + ", '" + sClickColJs + "' );\"");
                oRowHtml.Append(IsNull(OnContextMenu) ? "" : " oncontextmenu=\"" + OnContextMenu.Trim() + "( event, this, '" + sTableIdJs + "', " + iRowCount + ", '" + sClickColJs + "' );\"");
                oRowHtml.Append(ShowRowToolTips ? " title=\"" + string.Format(RowToolTipText, HttpUtility.HtmlEncode(sRowToolTip)) + "\"" : "");
                // The attributes e (expanded flag, 0 or 1) and l (indent level) are what client
                // script reads to toggle rows. Hidden rows are still emitted so they can be shown
                // without a round trip.
                oRowHtml.Append(Collapsible ? " e=\"" + (bIsLeaf || !bExpanded ? "0" : "1") + "\" l=\"" + iIndentLevel + "\"" + (bRenderRow ? "" : " style=\"display: none;\"") : "");
                oRowHtml.AppendLine(">");
            }

            // add all columns to the row
            for (int iCol = 0; iCol < ColumnList.Count; iCol++)
            {
                // figure out what to put inside the cell
                iColumn = iCol + 1;

                sColumnName = ColumnList[iCol];

                oColumn = ColumnMetaData[sColumnName];

                oContent = GetColumn(oDataRowView, sColumnName);

                sColumnValue = GetColumnValue(oDataRowView, sColumnName);
                sContent = sColumnValue;
                // A column-specific click column overrides the row-level one for this cell only.
                sClickValue = IsNull(oColumn.ClickColumnName) ? sClickCol : GetColumnValue(oDataRowView, oColumn.ClickColumnName);
                sClickColJs = sClickValue.ToScript();
                sDisplayValue = sClickValue;

                bMapped = false;
                bDisplayMapped = false;

                bIndent = (iCol == 0 && (IndentChildren || Collapsible));
                bDynamicCell = iCol == 0 && IndentChildren;

                iStepIndent = (iIndentLevel - IndentStartLevel) * IndentSize;
                string sReplacement = (oColumn.ReplacementValuesMap.ContainsKey(NonMatchReplacement) ? (oColumn.ReplacementValuesMap[NonMatchReplacement] ?? "").IfNull("") : "");

                // The NonMatchReplacement entry, a substitute for every cell of the column, is applied
                // first. An exact match on the cell value below then overrides the content but keeps
                // the substituted display value.
                if (oColumn.ReplacementValuesMap.ContainsKey(NonMatchReplacement))
                {
                    bMapped = true;

                    sContent = sReplacement;
                    sDisplayValue = sReplacement;
                    bDisplayMapped = true;
                }

                if (oColumn.ReplacementValuesMap.ContainsKey(sColumnValue))
                {
                    bMapped = true;

                    // Mapped values are inserted without HTML encoding, so map entries may contain
                    // markup.
                    sContent = (oColumn.ReplacementValuesMap[sColumnValue] ?? "").IfNull("");
                }

                if (oColumn.ReplacementValuesMap.ContainsKey(sClickValue))
                {
                    sDisplayValue = (oColumn.ReplacementValuesMap[sClickValue] ?? "").IfNull("");
                    bDisplayMapped = true;
                }

                // Format Value
                sFormattedValue = sColumnValue;
                if (!IsNull(oColumn.ContentFormat))
                {
                    try
                    {
                        // The format is applied through the value's own ToString(string) overload.
                        // Values without one, including DBNull, throw and keep the raw text.
                        sFormattedValue = (string)oContent.GetType().InvokeMember("ToString", BindingFlags.InvokeMethod, null, oContent, new object[] { oColumn.ContentFormat });
                    }
                    catch
                    {
                    }
                }

                // Mapped values are treated like dynamic content, so their text goes through
                // string.Format with the placeholders from GetFormatMap.
                bRenderDynamicColumn = (oColumn.IsDynamic ? true : bMapped);

                oFormatValues = GetFormatMap(
                    iRowCount,
                    iColumn,
                    HttpUtility.HtmlEncode(sColumnValue),
                    (bMapped ? sContent : HttpUtility.HtmlEncode(sContent)),
                    HttpUtility.HtmlEncode(sFormattedValue),
                    HttpUtility.HtmlEncode(sClickCol),
                    HttpUtility.HtmlEncode(sClickValue),
                    (bDisplayMapped ? sDisplayValue : HttpUtility.HtmlEncode(sDisplayValue)));

                // Extra columns are appended after the standard placeholders, in the order listed,
                // and are HTML encoded.
                foreach (string sIncludedColumn in oColumn.IncludedColumns)
                {
                    sIncludedValue = GetColumnValue(oDataRowView, sIncludedColumn);

                    oFormatValues.Add(HttpUtility.HtmlEncode(sIncludedValue));
                }

                if (oColumn.SumColumn)
                {
                    // Values that do not parse as a double add 0 to the column sum.
                    iMathValue = (double.TryParse(sColumnValue, out iMathValue) ? iMathValue : 0);

                    ColumnSums[sColumnName] = ColumnSums[sColumnName] + iMathValue;
                }

                // add data to cell
                sRowValue = (bMapped ? sContent : sFormattedValue);
                sRowValue = (oColumn.IsDynamic ? (oColumn.DynamicContent ?? "").IfNull("") : sRowValue);
                // Literal braces in dynamic or mapped content must be doubled, or string.Format
                // throws.
                sRowValue = (bRenderDynamicColumn ? string.Format(sRowValue, oFormatValues.ToArray()) : sRowValue);

                sCellFormattedValue = (bRenderDynamicColumn ? sRowValue : sRowValue.ToHtml(true, false));
                sOutput = (IsNull(sCellFormattedValue) ? "&nbsp;" : sCellFormattedValue);

                // add class to cell and cell content elements
                bSortColumn = IsSortColumn(sColumnName);
                sCellContainerClass = (AlternateRowClasses && bAlternateRow ? _CellContainerAltSortClass : _CellContainerPriSortClass);
                sCellContainerClass = (bSortColumn && _Sortable && oColumn.Sortable && !IsNull(sCellContainerClass) ? sCellContainerClass : CellContainerClass);
                sCellContentClass = (IsNull(oColumn.CellContentClass) ? CellContentClass : oColumn.CellContentClass);
                sDataType = (IsColumnDecimal(oContent) ? "decimal" : "text");
                // The later checks override the earlier ones, so date takes precedence over
                // number, and number over decimal.
                sDataType = (IsColumnIntegral(oContent) ? "number" : sDataType);
                sDataType = (IsColumnDate(oContent) ? "date" : sDataType);
                // A value ending in % is classed percent when integral and percentage when
                // decimal. Both classes are only emitted when AutoFormatExport is on.
                sDataType = (sCellFormattedValue.EndsWith("%") && sDataType.Equals("number") ? "percent" : sDataType);
                sDataType = (sCellFormattedValue.EndsWith("%") && sDataType.Equals("decimal") ? "percentage" : sDataType);
                sDataType = (!AutoFormatExport ? "" : sDataType);
                sDataType = (sDataType.IsEmpty() ? "" : " class=\"" + sDataType + "\"");
                // Only the first column indents. The export form uses padding on the cell, while
                // the page form uses a margin on the inner table.
                sPadding = (bDynamicCell ? " style=\"padding-left: " + iStepIndent + "px;\"" : "");
                sIndent = (bDynamicCell ? " style=\"margin-left: " + iStepIndent + "px;\"" : "");

                if (bExport)
                {
                    oRowHtml.Append("<td" + sDataType + sPadding + ">");
                    oRowHtml.Append(sCellFormattedValue);
                    oRowHtml.AppendLine("</td>");
                }
                else
                {
                    oRowHtml.Append("<td id=\"" + sRowIdxJs + "_" + iColumn + "\"");
                    oRowHtml.Append(IsNull(sCellContainerClass) ? "" : " class=\"" + sCellContainerClass.Trim() + "\"");

                    // add the required HTML to render the collapsible table inside a cell in the current (parent) row
                    if (bIndent)
                    {
                        if (!IsNull(NodeContainerClass))
                        {
                            oRowHtml.Append("><div class=\"" + NodeContainerClass.Trim() + "\"");
                        }

                        oRowHtml.AppendLine(">" + "\n" + "\n" + "<table" + sIndent + ">");
                        oRowHtml.AppendLine("<tr>");
                        oRowHtml.Append("<td");
                        // add expand echo image (if collapsible tree-view and image for toggle has been provided)
                        if (Collapsible && !IsNull(sImage))
                        {
                            oRowHtml.Append(IsNull(NodeImageContainerClass) ? "" : " class=\"" + NodeImageContainerClass.Trim() + "\"");
                            oRowHtml.Append("><img src=\"" + sImage.Trim() + "\"");
                            // Only nodes with children get the click handler and id. Leaves show
                            // the item image without a handler.
                            if (!bIsLeaf && !IsNull(OnNodeClick))
                            {
                                oRowHtml.Append(" alt=\"\" title=\"Expand/Collapse\" id=\"" + sNodeIdxJs + "\" onclick=\"" + OnNodeClick.Trim() + "( event, this, '" + sTableIdJs + "', " + iRowCount + ", " + RowCount + " );\"");
                                oRowHtml.Append(IsNull(NodeImageClass) ? "" : " class=\"" + NodeImageClass.Trim() + "\"");
                            }
                            oRowHtml.AppendLine(" /></td>");
                            // The content cell inside the nested table gets a trailing underscore
                            // in its id, so it does not clash with the outer cell's id.
                            oRowHtml.Append("<td id=\"" + sRowIdxJs + "_" + iColumn + "_\"");
                        }
                    }

                    oRowHtml.Append("><div");
                    oRowHtml.Append(IsNull(oColumn.OnClick) ? "" : " onclick=\"" + oColumn.OnClick.Trim() + "( event, this, " + iRowCount + ", " + iColumn + ", '" + sClickColJs + "' );\"");
                    oRowHtml.Append(IsNull(sCellContentClass) ? "" : " class=\"" + sCellContentClass.Trim() + "\"");
                    oRowHtml.Append(">");
                    oRowHtml.Append(sOutput);
                    oRowHtml.Append("</div>");
                    // These closing tags must mirror the nested table opened above for the first
                    // column, or the row markup will not balance.
                    if (bIndent)
                    {
                        oRowHtml.AppendLine("</td>");
                        oRowHtml.AppendLine("</tr>");
                        oRowHtml.AppendLine("</table>" + "\n");

                        if (!IsNull(NodeContainerClass))
                        {
                            oRowHtml.Append("</div>");
                        }
                    }
                    oRowHtml.AppendLine("</td>");
                }
            }

            // close current row
            oRowHtml.AppendLine("</tr>");

            return oRowHtml.ToString();
        }

        #endregion
    }
}
