  /*
   * Builds HTML table rows from a DataView whose sorting, filtering and column setup are
   * configured through this class, with the rest of the table handled by TableBase. Columns are
   * registered through a chain of AddColumn overloads that all end in the base _AddColumn. Sort
   * and Filter change the shared SourceView, so row indexes given to GetRow and GetExportRow refer
   * to the sorted, filtered view. GetRowHtml then walks ColumnList in order, applying value
   * replacement, formatting, dynamic templates and running sums to each cell. It emits either an
   * interactive row with event attributes and wrapper divs, or a bare export row carrying only
   * data-type classes.
   */
  using System;
  using System.Data;
  using System.Text;
  using System.Web;
  using System.Web.UI;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Reflection;
  using GALTAVO.Framework.Extensions;
  using GALTAVO.Framework.WebApps.Extensions;
  
  namespace GALTAVO.Framework.WebApps.Utilities
  {
  	public class TableGrid : TableBase
  	{
  		/// <summary>
  		/// The public constructors set this to true. The shorter AddColumn overloads copy its
  		/// current value into each new column, so changing it later does not affect columns already
  		/// added.
  		/// </summary>
  		public bool Sortable					{ get { return _Sortable;					} set { _Sortable						= value; } }
  		public bool AutoNumberRows				{ get { return _AutoNumberRows;				} set { _AutoNumberRows					= value; } }
  		public bool ShowSortToolTips			{ get { return _ShowSortToolTips;			} set { _ShowSortToolTips				= value; } }
  		
  		public string OnSort					{ get { return _OnSort;						} set { _OnSort							= value; } }
  		public string HeaderSortIndicatorClass	{ get { return _HeaderSortIndicatorClass;	} set { _HeaderSortIndicatorClass		= value; } }
  		public string HeaderSortCharacterAscending	{ get { return _HeaderSortCharacterAscending;	} set { _HeaderSortCharacterAscending = value; } }
  		public string HeaderSortCharacterDescending	{ get { return _HeaderSortCharacterDescending;	} set { _HeaderSortCharacterDescending = value; } }
  		public string HeaderContainerSortClass	{ get { return _HeaderContainerSortClass;	} set { _HeaderContainerSortClass		= value; } }
  		public string FooterContainerSortClass	{ get { return _FooterContainerSortClass;	} set { _FooterContainerSortClass		= value; } }
  		/// <summary>
  		/// Used by GetRowHtml for the currently sorted column on non-alternate rows.
  		/// CellContainerAltSortClass is used on alternate rows, and an empty value falls back to
  		/// CellContainerClass.
  		/// </summary>
  		public string CellContainerPriSortClass	{ get { return _CellContainerPriSortClass;	} set { _CellContainerPriSortClass		= value; } }
  		public string CellContainerAltSortClass	{ get { return _CellContainerAltSortClass;	} set { _CellContainerAltSortClass		= value; } }
  		public string AutoNumberHeaderName		{ get { return _AutoNumberHeaderName;		} set { _AutoNumberHeaderName			= value; } }
  		public string AutoNumberHeaderContentClass	{ get { return _AutoNumberHeaderContentClass;	} set { _AutoNumberHeaderContentClass = value; } }
  		public string AutoNumberCellContentClass	{ get { return _AutoNumberCellContentClass;	} set { _AutoNumberCellContentClass		= value; } }
  		public HeaderAlignTypes AutoNumberHeaderContentAlign	{ get { return _AutoNumberHeaderContentAlign;	} set { _AutoNumberHeaderContentAlign = value; } }
  		
  		
  		
  		protected override string TableType { get { return "Grid"; } }
  		
  		/// <summary>
  		/// Leaves SourceView unset and Sortable false, so a derived class must assign SourceView
  		/// before any row is built.
  		/// </summary>
  		protected TableGrid() { }
  		
  		public TableGrid(DataView oDataView) { SourceView = oDataView; Sortable = true; }
  		
  		/// <summary>
  		/// Wraps the table's DefaultView, so later Sort and Filter calls change that view for any
  		/// other code that reads it.
  		/// </summary>
  		public TableGrid(DataTable oDataTable) : this(oDataTable.DefaultView) { }
  		
  		
  		
  		//---------------------
  		// Sorting Methods
  		//---------------------
  		public void Sort(string sExpression)
  		{
  			// Records the expression for the grid, which GetRowHtml's IsSortColumn check consults,
  			// and also reorders the view. The expression uses DataView syntax, for example "Name
  			// asc, Id desc".
  			SetSortExpression(sExpression);
  			SourceView.Sort = sExpression;
  		}
  		
  		public void Sort(string sPipeDelimitedSortExpression, string sDefaultColumn, SortingDirections oDefaultDirection = SortingDirections.Ascending)
  		{
  			int iSortColumn = -1;
  			bool bSortDirection = true;
  			string[] oSortParts;
  			
  			// Expects "columnIndex|isAscending". If splitting or parsing throws, the values read
  			// so far are kept. For example, "3" alone sets the column and then fails on the
  			// missing second part, so the direction stays ascending.
  			try { oSortParts = sPipeDelimitedSortExpression.Split('|'); iSortColumn = oSortParts[0].ToInteger(iSortColumn); bSortDirection = oSortParts[1].ToBoolean(false); } catch { }
  			
  			string sDefaultSort = sDefaultColumn + " " + ((oDefaultDirection == SortingDirections.Ascending)? "asc" : "desc");
  			// A source-defined grid fills its column list in PreRender, so the index needs it first.
  			PreRender();
  			string sSortColumn = GetColumnName(iSortColumn);
  			string sSortExpression = sDefaultSort;
  			
  			// With "3|false", default column "Name" and column index 3 naming "Price", the result
  			// is "Price desc, Name asc". With no resolved name, only "Name asc" is used.
  			if(!sSortColumn.IsEmpty())
  			{
  				sSortExpression = sSortColumn + " " + ((bSortDirection)? "asc" : "desc") + ", " + sDefaultSort;
  			}
  			
  			Sort(sSortExpression);
  		}
  		
  		public void Sort(HttpRequest Request, string sDefaultColumn, SortingDirections oDefaultDirection = SortingDirections.Ascending)
  		{
  			// Reads this grid's pipe-delimited sort value from the request and feeds it through
  			// the same parsing path as the string overload.
  			string sPipeDelimitedSortExpression = Request.GetGridSortExpression(this);
  			Sort(sPipeDelimitedSortExpression, sDefaultColumn, oDefaultDirection);
  		}
  		
  		public void SetSortExpression(string sSortColumn, bool bSortAscending)
  		{
  			// Only records the expression. Unlike Sort, it does not reorder SourceView.
  			SortExpression = sSortColumn + ((bSortAscending)? " asc" : " desc");
  		}
  		
  		public void SetSortExpression(string sExpression)
  		{
  			SortExpression = sExpression;
  		}
  		
  		//---------------------
  		// Filtering methods
  		//---------------------
  		public void Filter(string sExpression)
  		{
  			// Uses DataView RowFilter syntax, for example "Status = 'Open'". Filtered-out rows
  			// disappear from the indexes GetRow uses.
  			SourceView.RowFilter = sExpression;
  		}
  		
  		//---------------------
  		// Column methods
  		//---------------------
  		public void SetColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			string sHeaderNonSortToolTip,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName,
  			string sCellContentFormat,
  			string sCellClickColumn,
  			string sCellOnClick,
  			string sDynamicCellContent,
  			string[] oIncludedColumns,
  			StringDictionary oReplacementValuesMap,
  			string sHeaderContentClassName,
  			string sFooterContentClassName,
  			string sDynamicFooterContent,
  			bool bSumColumn,
  			string sSumFormat,
  			bool bSortable
  		)
  		{
  			// Passes every setting unchanged to the base _SetColumn. Which existing column it
  			// targets is decided there.
  			_SetColumn
  			(
  				sSourceColumn,
  				sHeaderDescription,
  				sHeaderNonSortToolTip,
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
  				bSortable
  			);
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			string sHeaderNonSortToolTip,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName,
  			string sCellContentFormat,
  			string sCellClickColumn,
  			string sCellOnClick,
  			string sDynamicCellContent,
  			string[] oIncludedColumns,
  			StringDictionary oReplacementValuesMap,
  			string sHeaderContentClassName,
  			string sFooterContentClassName,
  			string sDynamicFooterContent,
  			bool bSumColumn,
  			string sSumFormat,
  			bool bSortable
  		)
  		{
  			_AddColumn
  			(
  				sSourceColumn,
  				sHeaderDescription,
  				sHeaderNonSortToolTip,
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
  				bSortable
  			);
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName,
  			string sCellContentFormat,
  			string sCellClickColumn,
  			string sCellOnClick,
  			string sDynamicCellContent,
  			string[] oIncludedColumns,
  			StringDictionary oReplacementValuesMap,
  			string sHeaderContentClassName,
  			string sFooterContentClassName,
  			string sDynamicFooterContent
  		)
  		{
  			// Fills in the parameters this overload omits: no non-sort tooltip, no summing, no sum
  			// format, and sortability taken from the grid's current Sortable.
  			AddColumn
  			(
  				sSourceColumn,
  				sHeaderDescription,
  				"",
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
  				"",
  				_Sortable
  			);
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName,
  			string sCellContentFormat,
  			string sCellClickColumn,
  			string sCellOnClick,
  			string sDynamicCellContent,
  			string[] oIncludedColumns,
  			StringDictionary oReplacementValuesMap
  		)
  		{
  			// Every shorter overload below drops trailing parameters and forwards down this chain,
  			// filling each one with empty strings or null until the full overload is reached.
  			AddColumn(sSourceColumn, sHeaderDescription, oHeaderAlign, sCellContentClassName, sCellContentFormat, sCellClickColumn, sCellOnClick, sDynamicCellContent, oIncludedColumns, oReplacementValuesMap, "", "", "");
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName,
  			string sCellContentFormat,
  			string sCellClickColumn,
  			string sCellOnClick,
  			string sDynamicCellContent,
  			params string[] oIncludedColumns
  		)
  		{
  			AddColumn(sSourceColumn, sHeaderDescription, oHeaderAlign, sCellContentClassName, sCellContentFormat, sCellClickColumn, sCellOnClick, sDynamicCellContent, oIncludedColumns, null);
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName,
  			string sCellContentFormat,
  			string sCellClickColumn,
  			string sCellOnClick,
  			string sDynamicCellContent
  		)
  		{
  			AddColumn(sSourceColumn, sHeaderDescription, oHeaderAlign, sCellContentClassName, sCellContentFormat, sCellClickColumn, sCellOnClick, sDynamicCellContent, null);
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName,
  			string sCellContentFormat,
  			string sCellClickColumn,
  			string sCellOnClick
  		)
  		{
  			AddColumn(sSourceColumn, sHeaderDescription, oHeaderAlign, sCellContentClassName, sCellContentFormat, sCellClickColumn, sCellOnClick, null);
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName,
  			string sCellContentFormat,
  			string sCellClickColumn
  		)
  		{
  			AddColumn(sSourceColumn, sHeaderDescription, oHeaderAlign, sCellContentClassName, sCellContentFormat, sCellClickColumn, null);
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName,
  			string sCellContentFormat
  		)
  		{
  			AddColumn(sSourceColumn, sHeaderDescription, oHeaderAlign, sCellContentClassName, sCellContentFormat, null);
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription,
  			HeaderAlignTypes oHeaderAlign,
  			string sCellContentClassName
  		)
  		{
  			AddColumn(sSourceColumn, sHeaderDescription, oHeaderAlign, sCellContentClassName, null);
  		}
  		
  		public void AddColumn
  		(
  			string sSourceColumn,
  			string sHeaderDescription
  		)
  		{
  			// Uses inherited header alignment and an empty content class, leaving the cell's look
  			// to the grid-level settings.
  			AddColumn(sSourceColumn, sHeaderDescription, HeaderAlignTypes.Inherit, "");
  		}
  		
  		
  		
  		
  		//--------------------------
  		// Public Row methods
  		//--------------------------
  		public string GetRow(int iRow)
  		{
  			// Public wrappers expose the protected overrides, letting callers render single rows
  			// outside the base rendering loop.
  			return _GetRow(iRow);
  		}
  		
  		public string GetExportRow(int iRow)
  		{
  			return _GetExportRow(iRow);
  		}
  		
  		
  		
  		
  		//--------------------------
  		// Protected Row methods
  		//--------------------------
  		protected override string _GetRow(int iRow)
  		{
  			// Interactive and export rows share one builder, which the flag switches between the
  			// two markup forms.
  			return GetRowHtml(iRow, false);
  		}
  		
  		protected override string _GetExportRow(int iRow)
  		{
  			return GetRowHtml(iRow, true);
  		}
  		
  		
  		
  		
  		//--------------------------
  		// Private methods
  		//--------------------------
  		private string GetRowHtml(int iRow, bool bExport)
  		{
  			StringBuilder sb = new StringBuilder();
  			
  			// iRow is a zero-based index into the sorted and filtered view, not into the
  			// underlying table.
  			DataRowView oDataRow = SourceView[iRow];
  			
  			// iRowNumber is 1-based, as shown to users and passed to handlers. Even row numbers
  			// (2, 4, ...) are the alternate stripe.
  			int iRowNumber				= iRow + 1;
  			bool isAlternate	= ((iRowNumber % 2)==0);
  			
  			string sAlternate	= ((AlternateRowClasses && isAlternate)? "true" : "false");
  			string sRowClass	= ((AlternateRowClasses && isAlternate)? RowAlternatingClass : RowPrimaryClass);
  			string CellClass	= CellContainerClass;
  			
  			string sClientContainerId	= Id.ToScript();
  			
  			string sToolTipText = GetColumnValue(oDataRow, RowToolTipColumn);
  			// The row-level click value comes from the column named by ClickColumnName. A column
  			// with its own ClickColumnName overrides it for that column's cells.
  			string sRowClickColumn = GetColumnValue(oDataRow, ClickColumnName);
  			string sClientClickColumn = sRowClickColumn.ToScript();
  			
  			List<object> oFormatValues;
  			Column oColumn;
  			string sSourceColumn, sCellValue, sColumnClickColumn, sClientColumnClickColumn, sServerColumnClickColumn, sServerSourceColumnValue, sServerFormatedColumnValue, sServerCellContent, sClientCellContent;
  			string sAssistColumnValue, sOnMouseDown, sOnMouseUp, sOnClick, sOnDoubleClick, sOnContextMenu, sClientValueReplacementToken, sColumnDataType;
  			double iColumnSumValue;
  			object oTableCellValue, oFormatValue;
  			bool isSortColumn, isClickReplaced, isAlwaysDynamicColumn;
  			
  			object[] oParams;
  			
  			int iColumn, iRelativeColumn;
  			
  			
  			if(bExport)
  			{
  				// Export rows carry no class, event handlers, tooltip or auto-number cell, only
  				// the data cells.
  				sb.AppendLine("\n<tr>");
  			}
  			else
  			{
  				oParams					= new object[]{ sClientContainerId, iRowNumber, sClientClickColumn };
  				// OnHover is formatted with container id, row number, alternate flag, SortIndex
  				// and a final flag. That flag is "true" for mouseover and "false" for mouseout, so
  				// one script handles both.
  				string sOnHoverNonSort	= string.Format(this.OnHover.Trim(), oParams[0], oParams[1], sAlternate, this.SortIndex, "true");
  				string sOnHoverSort		= string.Format(this.OnHover.Trim(), oParams[0], oParams[1], sAlternate, this.SortIndex, "false");
  				
  				// These handlers share placeholders: {0} container id, {1} one-based row number,
  				// {2} the row click value converted by ToScript.
  				sOnMouseDown			= string.Format(this.OnMouseDown.Trim(), oParams);
  				sOnMouseUp				= string.Format(this.OnMouseUp.Trim(), oParams);
  				sOnClick				= string.Format(this.OnClick.Trim(), oParams);
  				sOnDoubleClick			= string.Format(this.OnDoubleClick.Trim(), oParams);
  				sOnContextMenu			= string.Format(this.OnContextMenu.Trim(), oParams);
  				
  				sb.Append("\n<tr");
  				
  				sb.Append(( IsNull(sRowClass) ? "" : " class=\""+sRowClass+"\"" ));
  				sb.Append(( IsNull(OnHover) ? "" : " onmouseover=\""+sOnHoverNonSort+"\" onmouseout=\""+sOnHoverSort+"\"" ));
  				sb.Append(( IsNull(OnMouseDown) ? "" : " onmousedown=\""+sOnMouseDown+"\"" ));
  				sb.Append(( IsNull(OnMouseUp) ? "" : " onmouseup=\""+sOnMouseUp+"\"" ));
  				sb.Append(( IsNull(OnClick) ? "" : " onclick=\""+sOnClick+"\"" ));
  				sb.Append(( IsNull(OnDoubleClick) ? "" : " ondblclick=\""+sOnDoubleClick+"\"" ));
  				sb.Append(( IsNull(OnContextMenu) ? "" : " oncontextmenu=\""+sOnContextMenu+"\"" ));
  				
  				// RowToolTipText is a format string whose {0} receives the HTML-encoded tooltip
  				// column value.
  				if(ShowRowToolTips) { sb.Append(" title=\""+string.Format(RowToolTipText, HttpUtility.HtmlEncode(sToolTipText))+"\""); }
  				
  				sb.AppendLine(">");
  				
  				
  				
  				if(_AutoNumberRows)
  				{
  					// The auto-number cell uses the grid's container class and falls back to the
  					// grid's CellContentClass when no auto-number class is set.
  					string sAutoNumberCellContentClass = ( IsNull(_AutoNumberCellContentClass) ? CellContentClass : _AutoNumberCellContentClass );
  					
  					sb.Append("<td");
  					sb.Append(( IsNull(CellClass) ? "" : " class=\"" + CellClass.Trim() + "\"" ));
  					sb.Append("><div");
  					sb.Append(( IsNull(sAutoNumberCellContentClass) ? "" : " class=\"" + sAutoNumberCellContentClass.Trim() + "\"" ));
  					sb.AppendLine(">" + iRowNumber + "</div></td>");
  				}
  			}
  			
  			// Cells are emitted in ColumnList order, and iRelativeColumn, their one-based
  			// position, is what click handlers and format values receive.
  			for(iColumn=0; iColumn<ColumnList.Count; iColumn++)
  			{
  				iRelativeColumn				= iColumn + 1;
  				sSourceColumn				= ColumnList[iColumn];
  				oColumn						= ColumnMetaData[sSourceColumn];
  				oTableCellValue				= GetColumn(oDataRow, sSourceColumn);
  				
  				sCellValue					= GetColumnValue(oDataRow, sSourceColumn);
  				
  				sClientCellContent			= sCellValue;
  				
  				// A column-specific click column takes precedence over the row click column for
  				// this cell.
  				sColumnClickColumn			= ( IsNull(oColumn.ClickColumnName) ? sRowClickColumn : GetColumnValue(oDataRow, oColumn.ClickColumnName));
  				sClientColumnClickColumn	= sColumnClickColumn.ToScript();
  				sServerColumnClickColumn	= sColumnClickColumn;
  				
  				isClickReplaced				= false;
  				
  				// A replacement map entry keyed by NonMatchReplacement replaces the content of every
  				// cell in the column, whatever its value. It also replaces the server click value.
  				sClientValueReplacementToken	= ( oColumn.ReplacementValuesMap.ContainsKey(NonMatchReplacement) ? oColumn.ReplacementValuesMap[NonMatchReplacement].IfNull("") : "" );
  				
  				// Marks the content as replaced, which later forces template formatting and skips
  				// HTML encoding of the replacement text.
  				if(oColumn.ReplacementValuesMap.ContainsKey(NonMatchReplacement))
  				{
  					isClickReplaced = true;
  					sClientCellContent			= sClientValueReplacementToken;
  					sServerColumnClickColumn	= sClientValueReplacementToken;
  				}
  				
  				// An exact match on the cell's own value runs after the catch-all entry, so it
  				// wins over it for the displayed content.
  				if(oColumn.ReplacementValuesMap.ContainsKey(sCellValue))
  				{
  					isClickReplaced = true;
  					sClientCellContent = oColumn.ReplacementValuesMap[sCellValue].IfNull("");
  				}
  				
  				// A match on the click value changes only the value passed as the server click
  				// value, not the displayed content.
  				if(oColumn.ReplacementValuesMap.ContainsKey(sColumnClickColumn))
  				{
  					sServerColumnClickColumn = oColumn.ReplacementValuesMap[sColumnClickColumn].IfNull("");
  				}
  				
  				sServerCellContent			= sCellValue;
  				sServerSourceColumnValue	= sCellValue;
  				
  				//then apply format
  				if(IsNull(oColumn.ContentFormat)) { }
  				else
  				{
  					//formatting is defined
  					
  					try
  					{
  						//apply the value's own ToString(format)
  						Type oColumnType = oTableCellValue.GetType();
  						// Calls the value's own ToString(format) through reflection. A decimal
  						// 3.14159 with format "0.00" gives "3.14" under a dot-decimal culture. A
  						// null cell value or a type without that overload throws and keeps the raw
  						// text.
  						sServerCellContent = (string)oColumnType.InvokeMember("ToString", BindingFlags.InvokeMethod, null, oTableCellValue, new string[]{ oColumn.ContentFormat });
  					}
  					catch
  					{
  						//the value cannot be formatted so the unformatted value is kept
  					}
  				}
  				
  				
  				
  				
  				
  				// Replaced cells are treated as dynamic even when the column is not, so their
  				// replacement text is run through string.Format as a template.
  				isAlwaysDynamicColumn = (oColumn.IsDynamic ? true : isClickReplaced);
  				
  				// Replacement content and a changed server click value are passed unencoded, so
  				// replacement values may contain markup. Every other value is HTML-encoded before
  				// it can reach a template.
  				oFormatValues = GetFormatMap
  				(
  					iRowNumber,
  					iRelativeColumn,
  					HttpUtility.HtmlEncode(sServerSourceColumnValue),
  					(isClickReplaced ? sClientCellContent : HttpUtility.HtmlEncode(sClientCellContent)),
  					HttpUtility.HtmlEncode(sServerCellContent),
  					HttpUtility.HtmlEncode(sRowClickColumn),
  					HttpUtility.HtmlEncode(sColumnClickColumn),
  					(sServerColumnClickColumn == sColumnClickColumn ? HttpUtility.HtmlEncode(sServerColumnClickColumn) : sServerColumnClickColumn)
  				);
  				
  				// Included column values are appended after the list GetFormatMap returns, so
  				// their placeholders follow its values in IncludedColumns order.
  				foreach(string sIncludedColumn in oColumn.IncludedColumns)
  				{
  					oFormatValue = HttpUtility.HtmlEncode(GetColumnValue(SourceView[iRow], sIncludedColumn));
  					
  					oFormatValues.Add(oFormatValue);
  				}
  				
  				if(oColumn.SumColumn)
  				{
  					// Sums use the unformatted cell text. Text that does not parse as a double
  					// adds 0 instead of failing.
  					iColumnSumValue = (double.TryParse(sCellValue, out iColumnSumValue) ? iColumnSumValue : 0 );
  					
  					// PreRender sets the sums back to zero before the rows of a render or export.
  					ColumnSums[sSourceColumn]	= ( ColumnSums[sSourceColumn] + iColumnSumValue );
  				}
  				
  				
  				// Precedence for the cell text is the column's dynamic template, then replacement
  				// text, then the formatted value. Only the dynamic or replaced cases go through
  				// string.Format with the collected values.
  				sServerFormatedColumnValue	= (isClickReplaced ? sClientCellContent : sServerCellContent);
  				sServerFormatedColumnValue	= (oColumn.IsDynamic ? oColumn.DynamicContent.IfNull("") : sServerFormatedColumnValue);
  				sServerFormatedColumnValue	= (isAlwaysDynamicColumn ? string.Format(sServerFormatedColumnValue, oFormatValues.ToArray()) : sServerFormatedColumnValue);
  				
  				// Non-dynamic text goes through ToHtml. Dynamic output is used as produced, since
  				// its inputs were already encoded above.
  				sClientCellContent			= (isAlwaysDynamicColumn ? sServerFormatedColumnValue : sServerFormatedColumnValue.ToHtml());
  				
  				// An empty cell gets a non-breaking space in interactive rows. Export rows use the
  				// raw content and can stay empty.
  				sAssistColumnValue			= (IsNull(sClientCellContent) ? "&nbsp;" : sClientCellContent);
  				
  				isSortColumn = IsSortColumn(sSourceColumn);
  				CellClass = ((AlternateRowClasses && isAlternate)? _CellContainerAltSortClass : _CellContainerPriSortClass);
  				// The sort class is applied only when this is the sort column, both the grid and
  				// the column are sortable, and the chosen sort class is set. Otherwise the plain
  				// container class is used.
  				CellClass = ((isSortColumn && _Sortable && oColumn.Sortable && !IsNull(CellClass))? CellClass : CellContainerClass);
  				
  				string sCellContentClass = ( IsNull(oColumn.CellContentClass) ? CellContentClass : oColumn.CellContentClass );
  				
  				// Later checks override earlier ones, so date beats number and number beats
  				// decimal. A trailing "%" turns number into percent and decimal into percentage,
  				// as when "15%" comes from an integral value.
  				sColumnDataType = ( IsColumnDecimal(oTableCellValue) ? "decimal" : "text" );
  				sColumnDataType = ( IsColumnIntegral(oTableCellValue) ? "number" : sColumnDataType );
  				sColumnDataType = ( IsColumnDate(oTableCellValue) ? "date" : sColumnDataType );
  				sColumnDataType = ( ((sClientCellContent.EndsWith("%")) && (sColumnDataType.Equals("number"))) ? "percent" : sColumnDataType );
  				sColumnDataType = ( ((sClientCellContent.EndsWith("%")) && (sColumnDataType.Equals("decimal"))) ? "percentage" : sColumnDataType );
  				
  				// Data-type classes are emitted only when AutoFormatExport is on, and only export
  				// rows append them.
  				sColumnDataType = ( !AutoFormatExport ? "" : sColumnDataType );
  				
  				sColumnDataType = ( sColumnDataType.IsEmpty() ? "" : " class=\"" + sColumnDataType + "\"" );
  				
  				if(bExport)
  				{
  					sb.Append("<td");
  					sb.Append(sColumnDataType);
  					sb.Append(">");
  					sb.Append(sClientCellContent);
  					sb.AppendLine("</td>");
  				}
  				else
  				{
  					// Builds a direct call of the column's OnClick function. For example
  					// "openItem" on row 3, column 2 gives openItem( event, this, 3, 2, '<click
  					// value>' ).
  					string sCellCode = ((IsNull(oColumn.OnClick) ? "" : " onclick=\""+oColumn.OnClick.Trim()+"( event, this, "+iRowNumber+", "+iRelativeColumn+", '"+sClientColumnClickColumn+"' );\""));
  					
  					sb.Append("<td");
  					sb.Append(( IsNull(CellClass) ? "" : " class=\"" + CellClass.Trim() + "\"" ));
  					sb.Append("><div"+sCellCode);
  					sb.Append(( IsNull(sCellContentClass) ? "" : " class=\"" + sCellContentClass.Trim() + "\"" ));
  					sb.Append(">");
  					sb.Append( sAssistColumnValue );
  					sb.AppendLine("</div></td>");
  				}
  				
  			}
  			
  			// Both branches close the row here, so the auto-number cell and all data cells sit
  			// within one tr.
  			sb.AppendLine("</tr>");
  			
  			
  			
  			return sb.ToString();
  		}
  	}
  }
