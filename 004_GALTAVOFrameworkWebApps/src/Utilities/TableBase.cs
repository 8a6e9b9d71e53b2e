using System;
using System.Text;

using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;

using GALTAVO.Framework.Extensions;


namespace GALTAVO.Framework.WebApps.Utilities {
	/// <summary>
	/// This object provides a method of bulding dynamically generated HTML tables.
	/// This defines a populated table.
	/// </summary>
	public abstract class TableBase {
		#region Properties: (twentySeven)
		/// <summary>
		/// This is a protected member that stores/returns a list of all the columns in the table.
		/// </summary>
		protected List<string> ColumnList = new List<string>();


		/// <summary>
		/// This is a protected member that stores/returns the metadata for each column in the table.
		/// </summary>
		protected Dictionary<string, Column> ColumnMetaData = new Dictionary<string, Column>();


		/// <summary>
		/// This is a protected member that stores running sums for selected columns.
		/// </summary>
		protected Dictionary<string, double> ColumnSums = new Dictionary<string, double>();


		/// <summary>
		/// This is raw text of the form "column [asc|desc]", and a name in brackets is allowed.
		/// PreRender parses it into the three fields below.
		/// </summary>
		protected string SortExpression = "";
		protected string SortColumn = "";
		protected bool SortAscending = true;
		/// <summary>
		/// This is a one-based position in ColumnList, where 0 means no sort column.
		/// </summary>
		protected int SortIndex;
		protected DataView SourceView;

		protected bool _Sortable;
		protected bool _ShowSortToolTips = true;
		protected string _OnSort = "";
		protected string _HeaderSortIndicatorClass = "";
		protected string _HeaderSortCharacterAscending = "^";
		protected string _HeaderSortCharacterDescending = "v";
		protected string _HeaderContainerSortClass = "";
		protected string _FooterContainerSortClass = "";
		protected string _CellContainerPriSortClass = "";
		protected string _CellContainerAltSortClass = "";

		protected bool _AutoNumberRows;
		protected string _AutoNumberHeaderName = "";
		protected HeaderAlignTypes _AutoNumberHeaderContentAlign = HeaderAlignTypes.Inherit;
		protected string _AutoNumberHeaderContentClass = "";
		protected string _AutoNumberCellContentClass = "";

		/// <summary>
		/// This is a public member that stores a number for the table.
		/// </summary>
		public int Number;


		/// <summary>
		/// This is a public member that defines where the columns of the table come from.
		/// </summary>
		public ColumnSourceTypes ColumnSourceType;


		/// <summary>
		/// This is a public member that defines how we will render our table footer.
		/// </summary>
		public FooterTypes FooterType;


		/// <summary>
		/// This is a public member that defines the default alignment of the column headers.
		/// </summary>
		public HeaderAlignTypes HeaderContentAlign;


		/// <summary>
		/// This is a public member that determines whether or not the table opening tag is rendered.
		/// </summary>
		public bool RenderOpenTag = true;


		/// <summary>
		/// This is a public member that determines whether or not the table closing tag is rendered.
		/// </summary>
		public bool RenderCloseTag = true;


		/// <summary>
		/// This is a public member that determines whether or not we will toggle between
		/// 'ProState' and 'AltState' row classes when rendering rows.
		/// </summary>
		public bool AlternateRowClasses = true;


		/// <summary>
		/// This is a public member that can be used to save a column from the source as a title
		/// tooltip for a given row.
		/// </summary>
		public string RowToolTipColumn = "";


		/// <summary>
		/// This is a public member that can be used to render the same text as a title tooltip
		/// for every row.
		/// </summary>
		public string RowToolTipText = "";


		/// <summary>
		/// This is a public member that defines whether or not we will display tooltips on the
		/// table rows.
		/// </summary>
		public bool ShowRowToolTips;


		/// <summary>
		/// This is a public member that assigns IDs and handles DOM component referencing.
		/// Note: The generated HTML in the table definitions relies on this property to assign names.
		/// </summary>
		public string Id = "";


		/// <summary>
		/// This is a public member that defines how we will render our column headers.
		/// </summary>
		public HeaderTypes HeaderType = HeaderTypes.SourceNames;


		/// <summary>
		/// This is a public member that will allow us to add HTML attributes to our table tag.
		/// </summary>
		public StringDictionary Attributes = new StringDictionary();


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our table
		/// header rows.
		/// </summary>
		public string HeaderRowClass = "";


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our table
		/// header containers.
		/// </summary>
		public string HeaderContainerClass = "";


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our table
		/// header content (if used).
		/// </summary>
		public string HeaderContentClass = "";


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our table
		/// footer rows.
		/// </summary>
		public string FooterRowClass = "";


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our table
		/// footer containers.
		/// </summary>
		public string FooterContainerClass = "";


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our table
		/// footer content (if used).
		/// </summary>
		public string FooterContentClass = "";


		/// <summary>
		/// This is a public member to format the 'row count' footer text.
		/// </summary>
		public string FooterRowCountText = "";


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our table
		/// cell containers.
		/// </summary>
		public string CellContainerClass = "";


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our table
		/// cell content (if used).
		/// </summary>
		public string CellContentClass = "";


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our 'primary' set of
		/// table rows.
		/// </summary>
		public string RowPrimaryClass = "";


		/// <summary>
		/// This is a public member that allows us to add an optional style class to our 'alternating' row
		/// of rows.
		/// </summary>
		public string RowAlternatingClass = "";


		/// <summary>
		/// This is a public member that allows us to specify the behavior of the table when
		/// the source table has no rows.
		/// </summary>
		public EmptyTableBehaviors EmptyTableBehavior = EmptyTableBehaviors.FollowSettings;


		/// <summary>
		/// This is a public member that allows us to specify an optional row style class for an
		/// empty table.
		/// </summary>
		public string EmptyRowClass = "";


		/// <summary>
		/// This is a public member that allows us to specify an optional container style class
		/// for an empty table.
		/// </summary>
		public string EmptyContainerClass = "";


		/// <summary>
		/// This is a public member that allows us to specify a message to display when there are
		/// no rows in the source table.
		/// </summary>
		public string EmptyTableMessage = "";


		/// <summary>
		/// This is a public member that allows us to specify a style class for the empty table
		/// content area.
		/// </summary>
		public string EmptyContentClass = "";


		/// <summary>
		/// This is a public member that allows us to specify an optional Javascript action for the
		/// table onMouseOver event.
		/// </summary>
		public string OnHover = "";


		/// <summary>
		/// This is a public member that allows us to specify an optional Javascript action for the
		/// table onMouseDown event. For a table that has a "clickable" column, we would NOT want to
		/// use this event for handling that action because the intent is that all JS event are
		/// handled the SAME across all columns. Thus, if the user wants a single column to be clickable
		/// then it would need to be the onClick event NOT the onMouseDown event. Any JS on the onMouseDown
		/// will act like the onClick event of the stated column; so if the probability of clicking the
		/// column is low, that will cause the other columns NOT to behave consistently.
		/// </summary>
		public string OnMouseDown = "";


		/// <summary>
		/// This is a public member that allows us to specify an optional Javascript action for the
		/// table onMouseUp event. For a table that has a "clickable" column, we would NOT want to
		/// use this event for handling that action because the intent is that all JS event are
		/// handled the SAME across all columns. Thus, if the user wants a single column to be clickable
		/// then it would need to be the onClick event NOT the onMouseDown event. Any JS on the onMouseUp
		/// will act like the onClick event of the stated column; so if the probability of clicking the
		/// column is low, that will cause the other columns NOT to behave consistently.
		/// </summary>
		public string OnMouseUp = "";


		/// <summary>
		/// This is a public member that allows us to specify an optional Javascript action for the
		/// table onClick event.
		/// </summary>
		public string OnClick = "";


		/// <summary>
		/// This is a public member that allows us to specify an optional Javascript action for the
		/// table onDoubleClick event.
		/// </summary>
		public string OnDoubleClick = "";


		/// <summary>
		/// This is a public member that allows us to specify an optional Javascript action for the
		/// table onContextMenu event (when the user clicks on the table using the right mouse button).
		/// </summary>
		public string OnContextMenu = "";


		/// <summary>
		/// This is a public member that allows us to specify a single column from the source table
		/// via the column name that has a 'clickable' Javascript action.
		/// </summary>
		public string ClickColumnName = "";


		/// <summary>
		/// This is a public member that defines to what degree we will format export values.
		/// </summary>
		public bool AutoFormatExport = true;


		/// <summary>
		/// This is a public member that holds the marker value used for non-matching replacements.
		/// </summary>
		public static readonly string NonMatchReplacement = Convert.ToChar(1).ToString();
		#endregion Properties

		#region Enums: (fiveTypes)
		/// <summary>
		/// This defines the alignment of the column headers.
		/// </summary>
		public enum HeaderAlignTypes {
			/// <summary>
			/// None and Inherit both write no alignment; Inherit first falls back to the table
			/// default.
			/// </summary>
			None,
			Inherit,
			Left,
			Center,
			Right
		}

		/// <summary>
		/// This defines the source type of our column.
		/// </summary>
		public enum ColumnSourceTypes {
			SourceDefined,
			CustomDefined
		}

		/// <summary>
		/// This defines various header types.
		/// </summary>
		public enum HeaderTypes {
			None,
			ColumnNumbers,
			SourceNames,
			CustomNames
		}

		/// <summary>
		/// This defines various footer types.
		/// </summary>
		public enum FooterTypes {
			None,
			RowCount,
			ColumnSums
		}

		/// <summary>
		/// This allows us to specify how our table should behave when the source table is empty.
		/// </summary>
		public enum EmptyTableBehaviors {
			RenderNothing,
			MessageOnly,
			FollowSettings
		}
		#endregion Enums

		#region Structs: (oneColumn)
		/// <summary>
		/// This defines the properties of a single column in our populated table object.
		/// </summary>
		protected struct Column {
			#region Properties: (fifteength)
			public string HeaderName;
			public string HeaderToolTip;
			public HeaderAlignTypes HeaderContentAlign;
			public string HeaderContentClass;
			public string CellContentClass;
			public string FooterContentClass;
			public string OnClick;
			public string ClickColumnName;
			public string ContentFormat;
			public bool IsDynamic;
			public string DynamicContent;
			public string DynamicFooterContent;
			public string[] IncludedColumns;
			public StringDictionary ReplacementValuesMap;
			public bool SumColumn;
			public string SumFormat;
			public bool Sortable;
			public bool IsBound;
			#endregion Properties
			
			#region Constructors: (twoJobs)
			/// <summary>
			/// This constructs a new column for a populated table (with replacement values).
			/// </summary>
			///<param name="sHeaderName">A string value specifying the column's header text. This can be an empty string to leave the column headerless.</param>
			///<param name="sHeaderNonSortToolTip">A string value specifying the title-tooltip that explains how the user can sort the column. If the sortable header is disabled, this can be the ONLY hover-tooltip for the column header.</param>
			///<param name="oHeaderAlign">A HeaderAlignTypes object specifying the horizontal alignment of the column headers.</param>
			///<param name="sHeaderClass">A string value specifying the column's header content style class.</param>
			///<param name="sCellClass">A string value specifying the column's cell content style class.</param>
			///<param name="sFooterClass">A string value specifying the column's footer content style class.</param>
			///<param name="sContentFormat">A string value specifying a formatting instruction for the main column content.</param>
			///<param name="sOnClick">A string value specifying the column's javascript onClick event (to be used with 'clickable columns').</param>
			///<param name="sClickColumnName">A string value specifying what column name contains the javascript onClick event (to be used with 'clickable columns').</param>
			///<param name="sDynamicContent">A string value specifying the dynamic content using any two or more of the included column values.</param>
			///<param name="sDynamicFooterContent">A string value specifying the dynamic footer content (only count or label) using any one of the included column values.</param>
			///<param name="oIncludedColumns">A string[] array specifying a list of two or more column names used to define the dynamic content.</param>
			///<param name="oReplaceValues">A StringDictionary object specifying formatted values that can replace actual values.</param>
			///<param name="bSum">A boolean value specifying the user's desire to create an ongoing sum of the column's values—the resulting sum optionally appears in the table footer.</param>
			///<param name="sSumFormat">A string value specifying a formatting instruction for the output of the column's total sum.</param>
			///<param name="bSortable">A boolean value specifying if the column is sortable.</param>
			public Column(string sHeaderName, string sHeaderNonSortToolTip, HeaderAlignTypes oHeaderAlign, string sHeaderClass, string sCellClass, string sFooterClass, string sContentFormat, string sOnClick, string sClickColumnName, string sDynamicContent, string sDynamicFooterContent, string[] oIncludedColumns, StringDictionary oReplaceValues, bool bSum, string sSumFormat, bool bSortable) {
				// Null included-column and replacement lists become empty ones, so later code can
				// enumerate them without null checks.
				oIncludedColumns = (string[])oIncludedColumns.IfNull(new string[0]);
				oReplaceValues = (StringDictionary)oReplaceValues.IfNull(new StringDictionary());
				
				this.HeaderName = sHeaderName;
				this.HeaderToolTip = sHeaderNonSortToolTip;
				this.HeaderContentAlign = oHeaderAlign;
				this.HeaderContentClass = sHeaderClass;
				this.CellContentClass = sCellClass;
				this.FooterContentClass = sFooterClass;
				this.ContentFormat = sContentFormat;
				this.OnClick = sOnClick;
				this.ClickColumnName = sClickColumnName;
				// A column counts as dynamic only when it has dynamic content text.
				this.IsDynamic = ! sDynamicContent.IsNullOrEmpty();
				this.DynamicContent = sDynamicContent;
				this.DynamicFooterContent = sDynamicFooterContent;
				this.IncludedColumns = oIncludedColumns;
				this.ReplacementValuesMap = oReplaceValues;
				this.SumColumn = bSum;
				this.SumFormat = sSumFormat;
				this.Sortable = bSortable;
				this.IsBound = true;
			}
			
			
			/// <summary>
			/// This constructs a new column for a populated table (w/o replacement values).
			/// </summary>
			///<param name="sHeaderName">A string value specifying the column's header text. This can be an empty string to leave the column headerless.</param>
			///<param name="sHeaderToolTip">A string value specifying the title-tooltip that will appear on hover over the column header.</param>
			///<param name="oHeaderAlign">A HeaderAlignTypes object specifying the horizontal alignment of the column headers.</param>
			///<param name="sHeaderClass">A string value specifying the column's header content style class.</param>
			///<param name="sCellClass">A string value specifying the column's cell content style class.</param>
			///<param name="sFooterClass">A string value specifying the column's footer content style class.</param>
			///<param name="sOnClick">A string value specifying the column's javascript onClick event (to be used with 'clickable columns').</param>
			///<param name="sClickColumnName">A string value specifying what column name contains the javascript onClick event (to be used with 'clickable columns').</param>
			///<param name="sDynamicContent">A string value specifying the dynamic content using any two or more of the included column values.</param>
			///<param name="sDynamicFooterContent">A string value specifying the dynamic footer content (only count or label) using any one of the included column values.</param>
			///<param name="oIncludedColumns">A string[] array specifying a list of two or more column names used to define the dynamic content.</param>
			public Column(string sHeaderName, string sHeaderToolTip, HeaderAlignTypes oHeaderAlign, string sHeaderClass, string sCellClass, string sFooterClass, string sOnClick, string sClickColumnName, string sDynamicContent, string sDynamicFooterContent, string[] oIncludedColumns) {
				oIncludedColumns = (string[])oIncludedColumns.IfNull(new string[0]);
				
				this.HeaderName = sHeaderName;
				this.HeaderToolTip = sHeaderToolTip;
				this.HeaderContentAlign = oHeaderAlign;
				this.HeaderContentClass = sHeaderClass;
				this.CellContentClass = sCellClass;
				this.FooterContentClass = sFooterClass;
				this.OnClick = sOnClick;
				this.ClickColumnName = sClickColumnName;
				this.ContentFormat = "";
				// Unbound columns are always dynamic and unbound, have no sum, and cannot be
				// sorted.
				this.IsDynamic = true;
				this.DynamicContent = sDynamicContent;
				this.DynamicFooterContent = sDynamicFooterContent;
				this.IncludedColumns = oIncludedColumns;
				this.ReplacementValuesMap = new StringDictionary();
				this.SumColumn = false;
				this.SumFormat = "";
				this.Sortable = false;
				this.IsBound = false;
			}
			#endregion Constructors
		}
		#endregion Structs

		protected TableBase() {
		}

		#region Functions: (tenNotDynamic, twentyFourDynamic)
		#region Protected Not Dynamic
		/// <summary>
		/// This returns the number of rows inside the resulting populated table.
		/// </summary>
		/// <returns>A integer value specifying the number of rows inside the resulting populated table.</returns>
		public int RowCount {
			get {
				// SourceView must be set before this is read; there is no check for a missing
				// view.
				return SourceView.Count;
			}
		}


		/// <summary>
		/// This returns the number of columns inside the resulting populated table (including any
		/// "auto-number" columns).
		/// </summary>
		/// <returns>A integer value specifying the number of columns inside the resulting populated table (including any "auto-number" columns).</returns>
		public int ColumnCount {
			get {
				// Source-defined tables count the source columns; custom-defined tables count
				// ColumnList. One column is added for auto-numbering.
				int iColumnCount = ((this.ColumnSourceType == ColumnSourceTypes.SourceDefined) ? SourceView.Table.Columns.Count : ColumnList.Count);
				return iColumnCount + ((_AutoNumberRows) ? 1 : 0);
			}
		}


		/// <summary>
		/// This determines if the string input is null.
		/// </summary>
		/// <returns>A boolean value specifying whether or not the string is null.</returns>
		protected bool IsNull(string sInput) {
			// A blank or whitespace-only string also counts as "null" here.
			return sInput.IfNull("").Trim().IsEmpty();
		}


		/// <summary>
		/// This determines if the input column is the column being used to sort our table.
		/// </summary>
		/// <returns>A boolean value specifying whether or not our input column is the sort column.</returns>
		protected bool IsSortColumn(string sColumn) {
			// The comparison ignores case, because list keys are lower case while the parsed sort
			// column may not be.
			return (sColumn.Equals(SortColumn, StringComparison.OrdinalIgnoreCase));
		}


		/// <summary>
		/// This determines if the column is a date value from our source table (using any and
		/// all DataDime types).
		/// </summary>
		/// <returns>A boolean value specifying whether or not the input is a DataTime type.</returns>
		protected bool IsColumnDate(object oColumn) {
			// A boxed nullable holds the plain value, so the nullable checks match the same values
			// as the plain ones. DBNull and null give false.
			if (oColumn is DateTime || oColumn is DateTime? || oColumn is DateTimeOffset || oColumn is DateTimeOffset?)
				return true;
			return false;
		}


		/// <summary>
		/// This determines if the column is a single/double/decimal value from our source table
		/// (using any and all floating number types).
		/// </summary>
		/// <returns>A boolean value specifying whether or not the column is of floating number type.</returns>
		protected bool IsColumnDecimal(object oColumn) {
			try {
				// A null value makes GetType throw; the catch turns that into false.
				switch (Type.GetTypeCode(oColumn.GetType())) {
					case TypeCode.Single:
					case TypeCode.Double:
					case TypeCode.Decimal:
						return true;
					default:
						break;
				}
			}
			catch {}
			return false;
		}


		/// <summary>
		/// This determines if the column is a sbyte/byte/short/ushort/int/uint/long/ulong value
		/// from our source table (using any and all integral number types).
		/// </summary>
		/// <returns>A boolean value specifying whether or not the column is of integeral number type.</returns>
		protected bool IsColumnIntegral(object oColumn) {
			try {
				switch (Type.GetTypeCode(oColumn.GetType())) {
					case TypeCode.SByte:
					case TypeCode.Byte:
					case TypeCode.Int16:
					case TypeCode.UInt16:
					case TypeCode.Int32:
					case TypeCode.UInt32:
					case TypeCode.Int64:
					case TypeCode.UInt64:
						return true;
					default:
						break;
				}
			}
			catch {}
			return false;
		}


		/// <summary>
		/// This returns the column name of the destination table based on a search against the
		/// source column name(s) (case insensitive).
		/// </summary>
		/// <returns>A string value specifying the column name of the destination table.</returns>
		protected string GetColumnName(string sColumn) {
			// The DataColumnCollection lookup by name ignores case, so a lower-cased key returns
			// the source spelling. Unknown names fall back to the input.
			DataColumn oColumn = SourceView.Table.Columns[sColumn];
			if (! oColumn.IsNull())
				return oColumn.ColumnName;
			return sColumn;
		}


		/// <summary>
		/// This returns a column value from the source table while preserving the column's type—when
		/// marked for dynamic rendering, we will ignore the results of this function because the
		/// decode will convert the values to string types—if this function returns a string and
		/// ContentFormat is used on a numeric column the value will NOT be formatted as the user intends.
		/// </summary>
		/// <returns>An object value specifying the column values from the source table.</returns>
		protected object GetColumn(DataRowView oRow, string sColumn) {
			object oValue = null;
			if (IsNull(sColumn))
				return oValue;
			try {
				// A column name that is missing from the row yields null instead of an exception.
				oValue = oRow[sColumn];
			}
			catch {}
			return oValue;
		}


		/// <summary>
		/// This returns a column value from the source table as a string value.
		/// </summary>
		/// <returns>A string value specifying the column values from the source table.</returns>
		protected string GetColumnValue(DataRowView oRow, string sColumn) {
			return GetColumn(oRow, sColumn).AsString("");
		}


		/// <summary>
		/// This returns 'checked' when rendering a table checkbox.
		/// </summary>
		/// <returns>String value "checked" if true value.</returns>
		protected string GetChecked(string sValue) {
			return (sValue.ToBoolean(false)) ? " checked" : "";
		}


		/// <summary>
		/// This returns 'disabled' when rendering a table input tag.
		/// </summary>
		/// <returns>String value "disabled" if false value.</returns>
		protected string GetDisabled(string sValue) {
			// This returns " disabled" when the value is false or unreadable, which is the
			// opposite of GetChecked.
			return (! sValue.ToBoolean(false))  ? " disabled" : "";
		}


		/// <summary>
		/// This returns 'readonly' when rendering a table input tag.
		/// </summary>
		/// <returns>String value "readonly" if false value.</returns>
		protected string GetReadOnly(string sValue) {
			return (! sValue.ToBoolean(false)) ? " readonly" : "";
		}


		/// <summary>
		/// This returns 'selected' when rendering a table option tag.
		/// </summary>
		/// <returns>String value "selected" if false value.</returns>
		protected string GetSelected(string sValue) {
			// This returns " selected" when the value is false or unreadable.
			return (! sValue.ToBoolean(false)) ? " selected" : "";
		}


		/// <summary>
		/// This returns a string '0' or '1' when we are handling numeric to boolean source data values.
		/// </summary>
		/// <returns>String value '0' or '1'.</returns>
		protected string GetNumericValue(string sValue) {
			return (! sValue.ToBoolean(false)) ? "0" : "1";
		}


		/// <summary>
		/// This returns a string 'false' or 'true' when we are handling numeric to boolean source data values.
		/// </summary>
		/// <returns>String value 'false' or 'true'.</returns>
		protected string GetBooleanValue(string sValue) {
			return (! sValue.ToBoolean(false)) ? "false" : "true";
		}


		/// <summary>
		/// This returns a string 'No' or 'Yes' when we are handling numeric to text source data values.
		/// </summary>
		/// <returns>String value 'No' or 'Yes'.</returns>
		protected string GetTextValue(string sValue) {
			return (! sValue.ToBoolean(false)) ? "No" : "Yes";
		}


		/// <summary>
		/// This creates the format map for our user-supplied value format expressions.
		/// </summary>
		/// <returns>A List object specifying all the value replacement that can be used in the format strings.</returns>
		protected List<object> GetFormatMap(int iRowNumber, int iColumnNumber, string sColumnValue, string sColumnReplacedValue, string sColumnFormattedValue, string sRowClickValue, string sClickValue, string sClickReplacedValue) {
			// The list order fixes the format indexes: {0} row, {1} column, {2} value, {3} to {8}
			// value flags, {9} replaced value, {10} formatted value, {11} row click value, {12}
			// click value, {13} to {18} click flags, {19} replaced click value. Reordering it
			// breaks existing format strings.
			List<object> oValueMap = new List<object>();
			oValueMap.Add(iRowNumber);
			oValueMap.Add(iColumnNumber);
			oValueMap.Add(sColumnValue);
			oValueMap.Add(GetChecked(sColumnValue));
			oValueMap.Add(GetDisabled(sColumnValue));
			oValueMap.Add(GetReadOnly(sColumnValue));
			oValueMap.Add(GetNumericValue(sColumnValue));
			oValueMap.Add(GetBooleanValue(sColumnValue));
			oValueMap.Add(GetTextValue(sColumnValue));
			oValueMap.Add(sColumnReplacedValue);
			oValueMap.Add(sColumnFormattedValue);
			oValueMap.Add(sRowClickValue);
			oValueMap.Add(sClickValue);
			oValueMap.Add(GetChecked(sClickValue));
			oValueMap.Add(GetDisabled(sClickValue));
			oValueMap.Add(GetReadOnly(sClickValue));
			oValueMap.Add(GetNumericValue(sClickValue));
			oValueMap.Add(GetBooleanValue(sClickValue));
			oValueMap.Add(GetTextValue(sClickValue));
			oValueMap.Add(sClickReplacedValue);
			return oValueMap;
		}


		/// <summary>
		/// This adds a new column to our populated table by also updating/adding the column to our list.
		/// </summary>
		protected void _AddColumn(string sSourceColumn, string sHeaderName, string sHeaderNonSortToolTip, HeaderAlignTypes oHeaderAlign, string sCellContentClassName, string sCellContentFormat, string sCellClickColumn, string sCellOnClick, string sDynamicContent, string[] oIncludedColumns, StringDictionary oReplacementValuesMap, string sHeaderContentClassName, string sFooterContentClassName, string sDynamicFooterContent, bool bSumColumn, string sSumFormat, bool bSortable) {
			// This adds to the list without a duplicate check, so adding the same column twice
			// renders it twice, while its metadata is overwritten.
			ColumnList.Add(sSourceColumn.ToLower());
			_SetColumn(sSourceColumn, sHeaderName, sHeaderNonSortToolTip, oHeaderAlign, sCellContentClassName, sCellContentFormat, sCellClickColumn, sCellOnClick, sDynamicContent, oIncludedColumns, oReplacementValuesMap, sHeaderContentClassName, sFooterContentClassName, sDynamicFooterContent, bSumColumn, sSumFormat, bSortable);
		}


		/// <summary>
		/// This modifies a new column in our populated table by also updating/adding the column to our list.
		/// </summary>
		protected void _SetColumn(string sSourceColumn, string sHeaderName, string sHeaderNonSortToolTip, HeaderAlignTypes oHeaderAlign, string sCellContentClassName, string sCellContentFormat, string sCellClickColumn, string sCellOnClick, string sDynamicContent, string[] oIncludedColumns, StringDictionary oReplacementValuesMap, string sHeaderContentClassName, string sFooterContentClassName, string sDynamicFooterContent, bool bSumColumn, string sSumFormat, bool bSortable) {
			sSourceColumn = sSourceColumn.ToLower();
			ColumnMetaData[sSourceColumn] = new Column(sHeaderName, sHeaderNonSortToolTip, oHeaderAlign, sHeaderContentClassName, sCellContentClassName, sFooterContentClassName, sCellContentFormat, sCellOnClick, sCellClickColumn, sDynamicContent, sDynamicFooterContent, oIncludedColumns, oReplacementValuesMap, bSumColumn, sSumFormat, bSortable);
			if (bSumColumn) {
				// Setting a column again resets its running sum to zero.
				ColumnSums[sSourceColumn] = 0;
			}
		}
		#endregion Not Dynamic

		#region Public Not Dynamic
		/// <summary>
		/// This returns the column name based on the index value (within the column list).
		/// </summary>
		/// <returns>A string value specifying the column name of the to-be-created column.</returns>
		public string GetColumnName(int iColumnIndex) {
			// Out-of-range indexes return an empty string instead of throwing.
			if (iColumnIndex < 0)
				return "";
			try {
				return ColumnList[iColumnIndex].IfNull("");
			}
			catch {
				return "";
			}
		}


		/// <summary>
		/// This adds an unbound column to our populated table (with replacement values and
		/// javascript choices).
		/// </summary>
		/// <summary>
		/// This adds a new column to our populated table by also updating/adding the column to our list.
		/// </summary>
		public void AddUnboundColumn(string sColumnName, string sHeaderName, string sHeaderToolTip, HeaderAlignTypes oHeaderAlign, string sHeaderContentClassName, string sCellContentClassName, string sFooterContentClassName, string sCellOnClick, string sCellClickColumn, string sDynamicCellContent, string sDynamicFooterContent, string[] oIncludedColumns) {
			sColumnName = sColumnName.ToLower();
			ColumnList.Add(sColumnName);
			// An unbound column is always dynamic, cannot be sorted and is never summed.
			ColumnMetaData[sColumnName] = new Column(sHeaderName, sHeaderToolTip, oHeaderAlign, sHeaderContentClassName, sCellContentClassName, sFooterContentClassName, sCellOnClick, sCellClickColumn, sDynamicCellContent, sDynamicFooterContent, oIncludedColumns);
		}


		/// <summary>
		/// This adds an unbound column to our populated table (without replacement values or
		/// javascript choices).
		/// </summary>
		/// <summary>
		/// This adds a new column to our populated table by also updating/adding the column to our list.
		/// </summary>
		public void AddUnboundColumn(string sColumnName, string sHeaderName, string sHeaderToolTip, HeaderAlignTypes oHeaderAlign, string sHeaderContentClassName, string sCellContentClassName, string sFooterContentClassName, string sDynamicCellContent, string sDynamicFooterContent, string[] oIncludedColumns) {
			AddUnboundColumn(sColumnName, sHeaderName, sHeaderToolTip, oHeaderAlign, sHeaderContentClassName, sCellContentClassName, sFooterContentClassName, "", "", sDynamicCellContent, sDynamicFooterContent, oIncludedColumns);
		}
		
		
		/// <summary>
		/// This adds an unbound column to our populated table via ONLY a header and content.
		/// </summary>
		/// <summary>
		/// This adds a new column to our populated table by also updating/adding the column to our list.
		/// </summary>
		public void AddUnboundColumn(string sColumnName, string sHeaderName, string sHeaderToolTip, HeaderAlignTypes oHeaderAlign, string sHeaderContentClassName, string sCellContentClassName, string sFooterContentClassName, string sDynamicCellContent, string sDynamicFooterContent) {
			AddUnboundColumn(sColumnName, sHeaderName, sHeaderToolTip, oHeaderAlign, sHeaderContentClassName, sCellContentClassName, sFooterContentClassName, sDynamicCellContent, sDynamicFooterContent, null);
		}


		/// <summary>
		/// This starts an HTML page for our to-be-exported table.
		/// </summary>
		public virtual string GetExportStart(bool bIncludeTableTag) {
			StringBuilder oOut = new StringBuilder();
			oOut.AppendLine("<html>\n");
			oOut.AppendLine("<head>\n");
			oOut.AppendLine("<style>\n");
			oOut.AppendLine("td { font-family: Arial; font-size: 8pt; font-weight: normal; color: #000000; white-space: nowrap; }");
			// This style keeps a line break inside one spreadsheet cell instead of splitting the
			// cell.
			oOut.AppendLine("br { mso-data-placement: same-cell; }");
			oOut.AppendLine(".header { background-color: #333333; color: #ffffff; font-weight: bold; white-space: normal; }");
			oOut.AppendLine(".number { mso-number-format: \"#,##0\"; }");
			oOut.AppendLine(".decimal { mso-number-format: \"#,##0.00##\"; }");
			oOut.AppendLine(".percent { mso-number-format: \"#,##0%\"; }");
			oOut.AppendLine(".percentage { mso-number-format: \"#,##0.00##%\"; }");
			// This style forces the cell to be read as text, so the spreadsheet does not reformat
			// values such as leading-zero codes.
			oOut.AppendLine(".text { mso-number-format: \\@; }");
			oOut.AppendLine(".date { mso-number-format: \"dd-mmm-yyyy\"; }");
			oOut.AppendLine("\n</style>\n");
			oOut.AppendLine("</head>\n");
			oOut.AppendLine("<body>\n");
			if (bIncludeTableTag) {
				oOut.AppendLine("<table cellpadding=\"1\" cellspacing=\"0\" border=\"1\" bordercolor=\"#000000\">");
			}
			return oOut.ToString();
		}
		/// <summary>
		/// PASSES NEST: Created because of reduncancy caused by including parameter to inform whether or not to include the table tag WITH the call to GetExportStart;
		/// </summary>
		public virtual string GetExportStart() { return GetExportStart(true); }


		/// <summary>
		/// This creates the header row for our to-be-exported table.
		/// </summary>
		public virtual string GetExportHeader() {
			if (HeaderType == HeaderTypes.None) return "";
			HeaderAlignTypes oAlign;
			Column oColumn;
			StringBuilder oOut = new StringBuilder();
			oOut.AppendLine("<tr>");
			// The export header has no auto-number cell, unlike GetHeader.
			for (int iCol = 0; iCol < ColumnList.Count; iCol++) {
				int iColIndex = iCol + 1;
				string sSourceCol = ColumnList[iCol];
				oColumn = ColumnMetaData[sSourceCol];
				string sCol = ((oColumn.IsBound) ? GetColumnName(sSourceCol) : oColumn.HeaderName);
				oAlign = ((oColumn.HeaderContentAlign == HeaderAlignTypes.Inherit) ? HeaderContentAlign : oColumn.HeaderContentAlign);
				// ColumnNumbers headers are one-based, for example "Column 1"; CustomNames
				// overrides this with the custom header name.
				sCol = ((HeaderType == HeaderTypes.ColumnNumbers) ? "Column " + iColIndex : sCol);
				sCol = ((HeaderType == HeaderTypes.CustomNames) ? oColumn.HeaderName : sCol);
				oOut.Append("<td class=\"header\"");
				oOut.Append((((oAlign == HeaderAlignTypes.None) || (oAlign == HeaderAlignTypes.Inherit)) ? "" : " align=\"" + oAlign.ToString().ToLower() + "\""));
				oOut.Append(">");
				oOut.Append(IsNull(sCol) ? "" : sCol.ToHtml(true, false));
				oOut.AppendLine("</td>");
			}
			oOut.AppendLine("</tr>");
			return oOut.ToString();
		}


		/// <summary>
		/// This finishes the HTML page for our to-be-exported table.
		/// </summary>
		public virtual string GetExportEnd(bool bIncludeTableTag) {
			return ((bIncludeTableTag) ? "</table>\n\n" : "") + "</body>\n\n</html>";
		}
		/// <summary>
		/// PASSES NEST: Created because of reduncancy caused by including parameter to inform whether or not to include the table tag WITH the call to GetExportEnd;
		/// </summary>
		public virtual string GetExportEnd() { return GetExportEnd(true); }


		/// <summary>
		/// This obtains the table opening tag.
		/// </summary>
		public virtual string GetOpenTag() {
			if (! RenderOpenTag) {
				return "";
			}
			StringBuilder oOut = new StringBuilder();
			oOut.Append("<table id=\"Table:" + Id + "\"");
			// Any caller-supplied "id" attribute is removed, and removed permanently from
			// Attributes, so it cannot clash with the generated "Table:" + Id.
			Attributes.Remove("id");
			foreach (string sKey in Attributes.Keys) {
				// Attribute values are written without encoding, so a value containing a double
				// quote ends the attribute early.
				oOut.Append(" " + sKey.Trim() + "=\"" + Attributes[sKey] + "\"");
			}
			oOut.AppendLine(">");
			return oOut.ToString();
		}


		/// <summary>
		/// This obtains the table header columns.
		/// </summary>
		public virtual string GetHeader() {
			if (HeaderType == HeaderTypes.None) return "";
			HeaderAlignTypes oAlign;
			Column oColumn;
			StringBuilder oOut = new StringBuilder();
			string sClass = HeaderContainerClass, sClassName, sSourceCol, sCol, sColNames, sColValue, sColOnClick, sSortDir;
			bool bIsSortColumn, bSortNow;
			oOut.AppendLine("<thead>");
			oOut.Append("<tr");
			oOut.Append((IsNull(HeaderRowClass) ? "" : " class=\"" + HeaderRowClass + "\""));
			oOut.AppendLine(">");
			if (_AutoNumberRows) {
				bool bClass, bAlign;
				sClassName = (IsNull(_AutoNumberHeaderContentClass)) ? HeaderContentClass : _AutoNumberHeaderContentClass;
				oAlign = ((_AutoNumberHeaderContentAlign == HeaderAlignTypes.Inherit) ? HeaderContentAlign : _AutoNumberHeaderContentAlign);
				// sClass here still holds HeaderContainerClass from its declaration, because the
				// column loop below has not yet reassigned it.
				bClass = (! IsNull(sClass));
				bAlign = ((oAlign != HeaderAlignTypes.None) && (oAlign != HeaderAlignTypes.Inherit));
				oOut.Append("<td");
				if (bClass || bAlign) {
					oOut.Append(" class=\"");
					oOut.Append(sClass.Trim());
					oOut.Append(((bClass && bAlign)) ? " " : "");
					oOut.Append((bAlign) ? oAlign.ToString().ToLower() : "");
					oOut.Append("\"");
				}
				oOut.Append("><span");
				oOut.Append((IsNull(sClassName)) ? "" : " class=\"" + sClassName.Trim() + "\"");
				oOut.AppendLine(">" + HttpUtility.HtmlEncode(_AutoNumberHeaderName) + "</span></td>");
			}
			for (int iCol = 0; iCol < ColumnList.Count; iCol++) {
				int iColIndex = iCol + 1;
				sSourceCol = ColumnList[iCol];
				oColumn = ColumnMetaData[sSourceCol];
				sCol = (oColumn.IsBound) ? GetColumnName(sSourceCol) : oColumn.HeaderName;
				
				// For clickable headers.
				sColNames = (oColumn.IsBound) ? sCol : sSourceCol;
				bIsSortColumn = IsSortColumn(sSourceCol);
				// The click on the current ascending column asks for descending; a click on any
				// other column, or on a descending one, asks for ascending. sSortDir holds the
				// "ascending" value passed to the script, so bSortNow true gives "false".
				bSortNow = ((bIsSortColumn) ? SortAscending : false);
				sSortDir = ((bSortNow) ? "false" : "true");
				
				// For header <td> and <span> classes.
				sClassName = (IsNull(oColumn.HeaderContentClass)) ? HeaderContentClass : oColumn.HeaderContentClass;
				// The sort container class applies only to the current sort column and only when
				// the table and the column are both sortable. Otherwise the plain container class
				// is used.
				sClass = ((_Sortable && oColumn.Sortable && bIsSortColumn && ! IsNull(_HeaderContainerSortClass)) ? _HeaderContainerSortClass : HeaderContainerClass);
				oAlign = ((oColumn.HeaderContentAlign == HeaderAlignTypes.Inherit) ? HeaderContentAlign : oColumn.HeaderContentAlign);
				sCol = ((HeaderType == HeaderTypes.ColumnNumbers) ? "Column " + iColIndex : sCol);
				sCol = ((HeaderType == HeaderTypes.CustomNames) ? oColumn.HeaderName : sCol);
				sColValue = sCol;
				
				// For column span header content.
				bool bClass, bAlign;
				bool bHasSortCharacterAscending, bHasSortCharacterDescending;
				bClass = (! IsNull(sClass));
				// Alignment is written as an extra CSS class name ("left", "center" or "right"),
				// not as an align attribute, so the stylesheet must define those classes.
				bAlign = ((oAlign != HeaderAlignTypes.None) && (oAlign != HeaderAlignTypes.Inherit));
				// For <td> and <span>.
				oOut.Append("<td");
				if (bClass || bAlign) {
					oOut.Append(" class=\"");
					oOut.Append(sClass.Trim());
					oOut.Append(((bClass && bAlign) ? " " : ""));
					oOut.Append((bAlign) ? oAlign.ToString().ToLower() : "");
					oOut.Append("\"");
				}
				oOut.Append("><span");
				oOut.Append((IsNull(sClassName)) ? "" : " class=\"" + sClassName.Trim() + "\"");
				if (_Sortable && oColumn.Sortable && ! IsNull(_OnSort)) {
					sColOnClick = _OnSort.Trim();
					// _OnSort is a composite format string: {0} is the script-escaped table Id,
					// {1} is the zero-based column index, {2} is the column name, and {3} is
					// "true" or "false" for ascending. Any literal braces in the script must be
					// doubled or String.Format throws.
					string _sColOnClick = String.Format(sColOnClick,
						Id.ToScript(),
						iCol,
						sColNames.ToScript(),
						sSortDir);
					oOut.Append(" onclick=\"" + _sColOnClick + "\"");
					if (_ShowSortToolTips) {
						oOut.Append(" title=\"Sort by '" + HttpUtility.HtmlEncode(sColValue) + "' in " + ((bSortNow) ? "descending" : "ascending") + " order\"");
					}
				}
				else if (! IsNull(oColumn.HeaderToolTip)) {
					oOut.Append(" title=\"" + HttpUtility.HtmlEncode(oColumn.HeaderToolTip) + "\"");
				}
				oOut.Append(">");
				// An empty header renders a non-breaking space so the cell keeps its height.
				oOut.Append((IsNull(sCol)) ? "&nbsp;" : sCol.ToHtml(true, false));
				oOut.Append("</span>");
				// The sort marker follows the direction of the current sort. When the character
				// for that direction is blank, no marker span is written.
				bHasSortCharacterAscending = (SortAscending && ! IsNull(_HeaderSortCharacterAscending));
				bHasSortCharacterDescending = (! SortAscending && ! IsNull(_HeaderSortCharacterDescending));
				if (_Sortable && oColumn.Sortable && bIsSortColumn) {
					if (bHasSortCharacterAscending || bHasSortCharacterDescending) {
						oOut.Append("<span");
						oOut.Append((IsNull(_HeaderSortIndicatorClass)) ? "" : " class=\"" + _HeaderSortIndicatorClass.Trim() + "\"");
						oOut.Append(">");
						oOut.Append(SortAscending ? _HeaderSortCharacterAscending : _HeaderSortCharacterDescending);
						oOut.Append("</span>");
					}
				}
				oOut.AppendLine("</td>");
			}
			oOut.AppendLine("</tr>");
			oOut.AppendLine("</thead>");
			return oOut.ToString();
		}


		/// <summary>
		/// This obtains the table footer columns.
		/// </summary>
		public virtual string GetFooter() {
			if (FooterType == FooterTypes.None) return "";
			Column oColumn;
			StringBuilder oOut = new StringBuilder();
			string sClass = FooterContainerClass, sClassName, sSourceCol, sFormat;
			oOut.AppendLine("\n<tfoot>");
			oOut.Append("<tr");
			oOut.Append((IsNull(FooterRowClass) ? "" : " class=\"" + FooterRowClass + "\""));
			oOut.AppendLine(">");
			if (FooterType == FooterTypes.RowCount) {
				string sRowsPlural, sRowsPluralWithES, sRowsPluralWithIES;
				// The plural suffixes let FooterRowCountText agree with the count: {0} is the
				// count with group separators, and {1}, {2} and {3} give "s", "es" and "ies"
				// forms. Example: with 1 row they are "", "" and "y"; with 1500 rows {0} is
				// "1,500" under a culture that uses commas.
				sRowsPlural = (RowCount == 1) ? "" : "s";
				sRowsPluralWithES = (RowCount == 1) ? "" : "es";
				sRowsPluralWithIES = (RowCount == 1) ? "y" : "ies";
				// The row-count cell spans every column, including the auto-number column.
				oOut.Append("<td colspan=\"" + ColumnCount + "\"");
				oOut.Append((IsNull(sClass) ? "" : " class=\"" + sClass.Trim() + "\""));
				oOut.Append("><div");
				oOut.Append((IsNull(FooterContentClass) ? "" : " class=\"" + FooterContentClass.Trim() + "\""));
				oOut.Append(">");
				oOut.Append(String.Format(FooterRowCountText,
					RowCount.ToString("n0"),
					sRowsPlural,
					sRowsPluralWithES,
					sRowsPluralWithIES
				));
				oOut.AppendLine("</div></td>");
			}
			else {
				// This blank cell keeps the footer columns lined up under an auto-number column.
				if (_AutoNumberRows) {
					oOut.Append("<td");
					oOut.Append((IsNull(sClass) ? "" : " class=\"" + sClass.Trim() + "\""));
					oOut.Append("><div");
					oOut.Append((IsNull(FooterContentClass) ? "" : " class=\"" + FooterContentClass.Trim() + "\""));
					oOut.AppendLine(">&nbsp;</div></td>");
				}
				bool bIsSortColumn;
				for (int iCol = 0; iCol < ColumnList.Count; iCol++) {
					sSourceCol = ColumnList[iCol];
					oColumn = ColumnMetaData[sSourceCol];
					bIsSortColumn = IsSortColumn(sSourceCol);
					sClassName = IsNull(oColumn.FooterContentClass) ? FooterContentClass : oColumn.FooterContentClass;
					sClass = (_Sortable && oColumn.Sortable && bIsSortColumn && ! IsNull(_FooterContainerSortClass)) ?_FooterContainerSortClass
						 :FooterContainerClass;
					oOut.Append("<td");
					oOut.Append((IsNull(sClass) ? "" : " class=\"" + sClass.Trim() + "\""));
					oOut.Append("><div");
					oOut.Append((IsNull(sClassName) ? "" : " class=\"" + sClassName.Trim() + "\""));
					oOut.Append(">");
					sFormat = "";
					if (oColumn.SumColumn && oColumn.IsBound) {
						try {
							double ddSum = ColumnSums[sSourceCol];
							// If SumFormat is not a valid numeric format, the catch falls back to
							// the default rendering of the sum.
							sFormat = ddSum.ToString(oColumn.SumFormat);
						}
						catch {
							sFormat = ColumnSums[sSourceCol].ToString();
						}
						if (! IsNull(oColumn.DynamicFooterContent)) {
							// DynamicFooterContent gets {0} as RowCount + 1 and {1} as the encoded
							// sum text. Example: 4 rows and a sum of 12.5 under format "n2" give
							// {0} = 5 and {1} = "12.50".
							object[] oValueMap = new object[] {(RowCount + 1), HttpUtility.HtmlEncode(sFormat)};
							sFormat = String.Format(oColumn.DynamicFooterContent, oValueMap);
						}
						else {
							sFormat = HttpUtility.HtmlEncode(sFormat);
						}
					}
					else if (! oColumn.IsBound) {
						// Unbound footers get only {0} (RowCount + 1). A {1} in their format
						// string makes String.Format throw.
						sFormat = String.Format(oColumn.DynamicFooterContent, (RowCount + 1));
					}
					// A footer cell with no content renders a non-breaking space.
					oOut.Append(sFormat.IfEmpty("&nbsp;"));
					oOut.AppendLine("</div></td>");
				}
			}
			oOut.AppendLine("</tr>");
			oOut.AppendLine("</tfoot>");
			return oOut.ToString();
		}


		/// <summary>
		/// This obtains the table closing tag.
		/// </summary>
		public virtual string GetCloseTag() {
			return ((RenderCloseTag) ? "</table>" : "");
		}


		/// <summary>
		/// This creates a table for when the source table is empty.
		/// </summary>
		public virtual string GetEmptyTable() {
			if (EmptyTableBehavior == EmptyTableBehaviors.RenderNothing) return "";
			StringBuilder oOut = new StringBuilder();
			// Under FollowSettings the empty table keeps a one-cell header and footer. MessageOnly
			// renders only the message row.
			if ((EmptyTableBehavior == EmptyTableBehaviors.FollowSettings) && (HeaderType != HeaderTypes.None)) {
				oOut.AppendLine("<thead>");
				oOut.Append("<tr");
				oOut.Append((IsNull(HeaderRowClass) ? "" : " class=\"" + HeaderRowClass + "\""));
				oOut.AppendLine(">");
				oOut.Append("<td");
				oOut.Append((IsNull(HeaderContainerClass) ? "" : " class=\"" + HeaderContainerClass.Trim() + "\""));
				oOut.AppendLine("><div>&nbsp;</div></td>");
				oOut.AppendLine("</tr>");
				oOut.AppendLine("</thead>");
			}
			oOut.AppendLine("<tbody>");
			oOut.Append("<tr");
			oOut.Append((IsNull(EmptyRowClass) ? "" : " class=\"" + EmptyRowClass + "\""));
			oOut.AppendLine(">");
			oOut.Append("<td");
			oOut.Append((IsNull(EmptyContainerClass) ? "" : " class=\"" + EmptyContainerClass.Trim() + "\""));
			oOut.Append("><div");
			oOut.Append((IsNull(EmptyContentClass) ? "" : " class=\"" + EmptyContentClass.Trim() + "\""));
			oOut.Append(">");
			oOut.Append((IsNull(EmptyTableMessage) ? "&nbsp;" : EmptyTableMessage.ToHtml(true, false)));
			oOut.AppendLine("</div></td>");
			oOut.AppendLine("</tr>");
			oOut.AppendLine("</tbody>");
			if ((EmptyTableBehavior == EmptyTableBehaviors.FollowSettings) && (FooterType != FooterTypes.None)) {
				oOut.AppendLine("<tfoot>");
				oOut.Append("<tr");
				oOut.Append((IsNull(FooterRowClass) ? "" : " class=\"" + FooterRowClass + "\""));
				oOut.AppendLine(">");
				oOut.Append("<td");
				oOut.Append((IsNull(FooterContainerClass) ? "" : " class=\"" + FooterContainerClass.Trim() + "\""));
				oOut.AppendLine("><div>&nbsp;</div></td>");
				oOut.AppendLine("</tr>");
				oOut.AppendLine("</tfoot>");
			}
			return oOut.ToString();
		}
		#endregion Public Not Dynamic

		#region Protected Dynamic
		/// <summary>
		/// This sets up the table for rendering.
		/// </summary>
		public virtual void PreRender() {
			// Id falls back to the concrete table type name when it is blank, and is trimmed
			// otherwise. It is assigned before any markup is built because the open tag and the
			// sort script use it.
			Id = (IsNull(Id) ? TableType : Id.Trim());
			// Each render or export sums the rows anew.
			foreach (string sSumColumn in new List<string>(ColumnSums.Keys)) ColumnSums[sSumColumn] = 0;
			if (ColumnSourceType == ColumnSourceTypes.SourceDefined) {
				// For source-defined tables the column list is rebuilt from the source on each
				// render, so columns added earlier through _AddColumn are replaced by the source
				// order. Metadata already set for a matching lower-cased name is kept.
				ColumnList = new List<string>();
				string sSourceCol;
				foreach (DataColumn oColumn in SourceView.Table.Columns) {
					sSourceCol = oColumn.ColumnName.ToLower();
					ColumnList.Add(sSourceCol);
					if (! ColumnMetaData.ContainsKey(sSourceCol)) {
						// Source columns with no configured metadata get defaults: inherited
						// alignment, no classes, no sum, and the table's own sortable flag.
						ColumnMetaData[sSourceCol] = new Column("", "", HeaderAlignTypes.Inherit, "", "", "", "", "", "", "", "", null, null, false, "", _Sortable);
					}
				}
			}
			// Sort state is parsed only for sortable tables; otherwise SortColumn keeps its
			// earlier value, which defaults to an empty string.
			if (! _Sortable) return;
			// Lowered so it matches ColumnList entries, which are stored in lower case.
			string sColumn = SortExpression.Trim().ToLower();
			// An empty or blank sort expression clears any earlier sort state, so a later render
			// does not keep a stale sort column.
			if (IsNull(sColumn)) {
				SortIndex = 0;
				SortColumn = "";
				SortAscending = true;
				return;
			}
			// The expression is split at its first space after any bracketed name: the column name
			// comes before it and the direction after it.
			int iIndexDir = (sColumn.StartsWith("[")) ? sColumn.IndexOf(" ", Math.Max(sColumn.IndexOf("]"), 0)) : sColumn.IndexOf(" ");
			string sColumnName = sColumn;
			string sDirection = "";
			if (iIndexDir > -1) {
				sColumnName = sColumn.Substring(0, iIndexDir).Trim();
				sDirection = sColumn.Substring(iIndexDir).Trim();
			}
			// Any direction word that starts with 'd' ("desc", "down") means descending; an empty
			// or other word means ascending. Example: "Amount DESC" is lowered to "amount desc",
			// giving column "amount" and descending.
			SortAscending = ((sDirection.Length < 1) || ! (sDirection[0] == 'd'));
			// A bracketed name drops its first and last characters, so "[order date]" becomes
			// "order date". A name with only an opening bracket drops just that bracket.
			SortColumn = (sColumnName.StartsWith("[")) ? sColumnName.Substring(1, sColumnName.Length - (sColumnName.EndsWith("]") ? 2 : 1)) : sColumnName;
			// SortIndex is one-based and is 0 when no listed column matches, since FindIndex
			// returns -1 on a miss. Example: a sort column third in ColumnList gives 3.
			SortIndex = ColumnList.FindIndex(this.IsSortColumn) + 1;
		}
		#endregion Protected Dynamic

		#region Public Dynamic
		/// <summary>
		/// This renders the stream version of the table output.
		/// </summary>
		public virtual void Render(System.IO.Stream oStream) {
			PreRender();
			// The markup is written as UTF-8, so non-ASCII text reaches the stream intact.
			byte[] oOpen = System.Text.Encoding.UTF8.GetBytes(GetOpenTag());
			oStream.Write(oOpen, 0, oOpen.Length);
			// An empty source renders the empty-table markup in place of the header, body and
			// footer; the open and close tags are still written.
			if (RowCount > 0) {
				byte[] oHeader = System.Text.Encoding.UTF8.GetBytes(GetHeader());
				oStream.Write(oHeader, 0, oHeader.Length);
				oHeader = System.Text.Encoding.UTF8.GetBytes("\n<tbody>");
				oStream.Write(oHeader, 0, oHeader.Length);
				// RowCount is read on every pass, so the count of the view decides how many rows
				// are rendered.
				for (int iRow = 0; iRow < RowCount; iRow++) {
					oHeader = System.Text.Encoding.UTF8.GetBytes(_GetRow(iRow));
					oStream.Write(oHeader, 0, oHeader.Length);
				}
				oHeader = System.Text.Encoding.UTF8.GetBytes("</tbody>\n");
				oStream.Write(oHeader, 0, oHeader.Length);
				// The footer is built after every row has been rendered, so any sums accumulated
				// during row rendering are complete by then.
				oHeader = System.Text.Encoding.UTF8.GetBytes(GetFooter());
				oStream.Write(oHeader, 0, oHeader.Length);
			}
			else {
				byte[] oHeader = System.Text.Encoding.UTF8.GetBytes(GetEmptyTable());
				oStream.Write(oHeader, 0, oHeader.Length);
			}
			byte[] oClose = System.Text.Encoding.UTF8.GetBytes(GetCloseTag());
			oStream.Write(oClose, 0, oClose.Length);
		}


		/// <summary>
		/// This renders the TextWriter version of the table output.
		/// </summary>
		public virtual void Render(System.IO.TextWriter oWriter) {
			PreRender();
			oWriter.Write(GetOpenTag());
			if (RowCount > 0) {
				oWriter.Write(GetHeader());
				oWriter.Write("\n<tbody>");
				for (int iRow = 0; iRow < RowCount; iRow++) {
					oWriter.Write(_GetRow(iRow));
				}
				oWriter.Write("</tbody>\n");
				oWriter.Write(GetFooter());
			}
			else {
				oWriter.Write(GetEmptyTable());
			}
			oWriter.Write(GetCloseTag());
		}


		/// <summary>
		/// This renders the HTML table output (passes __TextWriter Render()__).
		/// </summary>
		public string Render() {
			System.IO.StringWriter oWriter = new System.IO.StringWriter();
			Render(oWriter);
			// The writer is closed before its buffer is read; a StringWriter's builder still holds
			// the text after it is closed.
			oWriter.Close();
			return oWriter.GetStringBuilder().ToString();
		}


		/// <summary>
		/// This renders the stream version of the table export.
		/// </summary>
		public virtual void Export(System.IO.Stream oStream, bool bTableOnly) {
			// The writer is flushed but not disposed, so the caller's stream is left open.
			System.IO.StreamWriter oWriter = new System.IO.StreamWriter(oStream);
			Export(oWriter, bTableOnly);
			oWriter.Flush();
		}
		/// <summary>
		/// PASSES NEST: Created because of reduncancy caused by including parameter to inform whether or not to include an HTML header/shell;
		/// </summary>
		public virtual void Export(System.IO.Stream oStream) { Export(oStream, false); }


		/// <summary>
		/// This renders the TextWriter version of the table export.
		/// </summary>
		public virtual void Export(System.IO.TextWriter oWriter, bool bTableOnly) {
			PreRender();
			// With bTableOnly true, neither the page shell nor the table tags are written, only
			// the rows.
			if (! bTableOnly) {
				oWriter.Write(GetExportStart());
			}
			// An empty source exports no header and no rows, only the page shell when bTableOnly
			// is false.
			if (RowCount > 0) {
				oWriter.Write(GetExportHeader());
				for (int iRow = 0; iRow < RowCount; iRow++) {
					oWriter.Write(_GetExportRow(iRow));
				}
			}
			if (! bTableOnly) {
				oWriter.Write(GetExportEnd());
			}
		}
		/// <summary>
		/// PASSES NEST: Created because of reduncancy caused by including parameter to inform whether or not to include an HTML header/shell;
		/// </summary>
		public virtual void Export(System.IO.TextWriter oWriter) { Export(oWriter, false); }


		/// <summary>
		/// This renders the html table export (passes __TextWriter Export()__).
		/// </summary>
		public string Export(bool bTableOnly) {
			System.IO.StringWriter oWriter = new System.IO.StringWriter();
			Export(oWriter, bTableOnly);
			oWriter.Close();
			return oWriter.GetStringBuilder().ToString();
		}
		/// <summary>
		/// PASSES NEST: Created because of reduncancy caused by including parameter to inform whether or not to include an HTML header/shell;
		/// </summary>
		public string Export() { return Export(false); }


		/// <summary>
		/// This converts the table to a string (passes __Render()__).
		/// </summary>
		public override string ToString() {
			return Render();
		}
		#endregion Public Dynamic
		#endregion Functions (tenNotDynamic, twentyFourDynamic)
		
		#region Abstracts: (twoAbstracts, notDynamic, dynamic)
		#region Protected Dynamic
		/// <summary>
		/// This returns the name of the specific type of table we are creating.
		/// </summary>
		/// <returns>A string value specifying the name of the populated decent table type.</returns>
		protected abstract string TableType { get; }


		/// <summary>
		/// This builds the content of the html table row.
		/// </summary>
		protected abstract string _GetRow(int iRow);


		/// <summary>
		/// This builds the content of the export table row.
		/// </summary>
		protected abstract string _GetExportRow(int iRow);
		#endregion Protected Dynamic
		#endregion Abstract (notDynamic, dynamic)


	}

}
