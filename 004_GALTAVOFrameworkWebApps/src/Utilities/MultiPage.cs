/*
 * Builds the HTML pager for a paged record list: "< Previous | Page [n] of N | Next >" on one side
 * and "Records a - b of total" on the other. Callers set the paging numbers, CSS class names and
 * script handler format strings through properties, then call Render. Render derives the page
 * total and record range, builds a SelectList of jump-to pages through _BuildPageList and _Append,
 * and writes nested tables to the TextWriter. Each class and handler value passes through
 * _AddAttribute, so empty settings produce no attribute at all.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;

using GALTAVO.Framework.Extensions;

#endregion

namespace GALTAVO.Framework.WebApps.Utilities
{
	/// <summary>
	/// Holds no state beyond its property fields, and Render recomputes everything from them on
	/// each call, so properties may be changed between renders.
	/// </summary>
	public sealed class MultiPage
	{
		public string Id
		{
			get { return _Id; }
			// Null becomes empty before trimming, and IfEmpty is given "Default" as its fallback,
			// so the id that DisplayID builds on keeps a value.
			set { _Id = (value ?? "").Trim().IfEmpty("Default"); }
		}
		private string _Id = "Default";

		/// <summary>
		/// Used as the outer div id, as the {0} argument of every handler format (through
		/// ToScript), and as the prefix of the page list id.
		/// </summary>
		public string DisplayID
		{
			get { return "MultiPage:" + _Id; }
		}

		public bool Display
		{
			get { return _Display; }
			set { _Display = value; }
		}
		private bool _Display = true;
        
		/// <summary>
		/// One-based; zero or a negative value makes Render write nothing.
		/// </summary>
		public int PageNumber
		{
			get { return _PageNumber; }
			set { _PageNumber = value; }
		}
		private int _PageNumber = 0;
		
		public int RecordsPerPage
		{
			get { return _RecordsPerPage; }
			set { _RecordsPerPage = value; }
		}
		private int _RecordsPerPage = 0;
		
		public long RecordTotal
		{
			get { return _RecordTotal; }
			set { _RecordTotal = value; }
		}
		private long _RecordTotal = 0;
		
		/// <summary>
		/// Sets how many steps _Append takes at each spacing before it widens the spacing.
		/// </summary>
		public int PagesPerGroup
		{
			get { return _PagesPerGroup; }
			set { _PagesPerGroup = value; }
		}
		private int _PagesPerGroup = 5;

		/// <summary>
		/// Factor by which _Append widens its step, and the boundary its walk aligns to at each
		/// level.
		/// </summary>
		public int GroupMultiplier
		{
			get { return _GroupMultiplier; }
			set { _GroupMultiplier = value; }
		}
		private int _GroupMultiplier = 10;
		
		public string ControlClass
		{
			get { return _ControlClass; }
			set { _ControlClass = (value ?? "").Trim(); }
		}
		private string _ControlClass = "";
		
		public string ContainerClass
		{
			get { return _ContainerClass; }
			set { _ContainerClass = (value ?? "").Trim(); }
		}
		private string _ContainerClass = "";
		
		public string BaseClass
		{
			get { return _BaseClass; }
			set { _BaseClass = (value ?? "").Trim(); }
		}
		private string _BaseClass = "";

		public string CountClass
		{
			get { return _CountClass; }
			set { _CountClass = (value ?? "").Trim(); }
		}
		private string _CountClass = "";
		
		public string StatsBaseClass
		{
			get { return _StatsBaseClass; }
			set { _StatsBaseClass = (value ?? "").Trim(); }
		}
		private string _StatsBaseClass = "";
		
		public string StatsCountClass
		{
			get { return _StatsCountClass; }
			set { _StatsCountClass = (value ?? "").Trim(); }
		}
		private string _StatsCountClass = "";
		
		public string EnabledClass
		{
			get { return _EnabledClass; }
			set { _EnabledClass = (value ?? "").Trim(); }
		}
		private string _EnabledClass = "";
		
		public string DisabledClass
		{
			get { return _DisabledClass; }
			set { _DisabledClass = (value ?? "").Trim(); }
		}
		private string _DisabledClass = "";
		
		public string PageListClass
		{
			get { return _PageListClass; }
			set { _PageListClass = (value ?? "").Trim(); }
		}
		private string _PageListClass = "";
		
		public string SeparatorClass
		{
			get { return _SeparatorClass; }
			set { _SeparatorClass = (value ?? "").Trim(); }
		}
		private string _SeparatorClass = "";
		
		public string Separator
		{
			get { return _Separator; }
			// Unlike the class names, not trimmed, so any spacing in the separator text is kept.
			set { _Separator = (value ?? ""); }
		}
		private string _Separator = "|";

		/// <summary>
		/// A format string: {0} gets the script form of DisplayID and {1} the target page. If it is
		/// empty, Previous and Next are never enabled.
		/// </summary>
		public string ClickHandler
		{
			get { return _ClickHandler; }
			set { _ClickHandler = (value ?? "").Trim(); }
		}
		private string _ClickHandler = "";

		/// <summary>
		/// Falls back to ClickHandler. Here {1} is the current page, not a target.
		/// </summary>
		public string SelectHandler
		{
			get { return _SelectHandler; }
			set { _SelectHandler = (value ?? "").Trim(); }
		}
		private string _SelectHandler = "";

		public string KeyDownHandler
		{
			get { return _KeyDownHandler; }
			set { _KeyDownHandler = (value ?? "").Trim(); }
		}
		private string _KeyDownHandler = "";

		private string _PageListId
		{
			get { return DisplayID + ":PageList"; }
		}

		public MultiPage()
		{
		}
		
		/// <summary>
		/// Writes nothing unless there are records, a page size and a page number and Display is
		/// on.
		/// </summary>
		public void Render(TextWriter oWriter)
		{
			var bRender = _RecordTotal > 0 && _RecordsPerPage > 0 && _PageNumber > 0 && _Display;
			
			if ( !bRender ) return;

			// For example, 95 records at 10 per page gives ceil(9.5) = 10 pages; on page 10 the
			// range is 91 to 100, which is clamped to 95 on the next line.
			var iPageTotal = (int) Math.Ceiling(_RecordTotal / (double) _RecordsPerPage);
			var iRecordStart = ( _PageNumber - 1 ) * _RecordsPerPage + 1;
			long iRecordFinish = iRecordStart + _RecordsPerPage - 1; iRecordFinish = ( iRecordFinish > _RecordTotal ) ? _RecordTotal : iRecordFinish;
			var sDisplayId = DisplayID.ToScript();
			var sSelectHandler = _SelectHandler.IfEmpty(_ClickHandler);
			
			var bSelectHandler = !sSelectHandler.IsEmpty();
			var bKeyDownHandler = !_KeyDownHandler.IsEmpty();
			var bClickHandler = !_ClickHandler.IsEmpty();
			var bPageListClass = !_PageListClass.IsEmpty();
			
			// A single record on the page, for example 91 of 91, prints "Record 91" with no range
			// and no plural.
			var bPluralRecord = iRecordStart != iRecordFinish;
			// Needs both a neighbouring page and a click handler; the class below follows the same
			// test.
			var bEnableGoToPrevious = ( _PageNumber <= 1 ) ? false : bClickHandler;
			var bEnableGoToNext = ( _PageNumber >= iPageTotal ) ? false : bClickHandler;
			var sEnablePreviousClass = bEnableGoToPrevious ? _EnabledClass : _DisabledClass;
			var sEnableNextClass = bEnableGoToNext ? _EnabledClass : _DisabledClass;
			
			var oSelect = new SelectList();
			oSelect.DisplayID = _PageListId;
			
			var oPageList = _BuildPageList(iPageTotal);
			// The item text uses the "n0" format, so 1000 shows as "1,000" in a culture with group
			// separators. Selection on the next line formats _PageNumber the same way so that the
			// texts match.
			foreach ( var iPageNumber in oPageList ) oSelect.AddListItem(iPageNumber.ToString("n0"), null, false, false);
			oSelect.SelectListItemByText(_PageNumber.ToString("n0"), true);
			
			if ( bPageListClass )
				oSelect.Attributes["class"] = _PageListClass;
			if ( bSelectHandler )
				oSelect.Attributes["onchange"] = string.Format(sSelectHandler, sDisplayId, _PageNumber);
			if ( bKeyDownHandler )
				oSelect.Attributes["onkeydown"] = string.Format(_KeyDownHandler, sDisplayId, _PageNumber);
				
			oWriter.Write("<div");
			_AddAttribute(oWriter, "id", DisplayID);
			_AddAttribute(oWriter, "class", _ControlClass);
			oWriter.WriteLine(">\n");
			
			oWriter.WriteLine("<table class=\"full-width\">");
			oWriter.WriteLine("<tr>");
			
			oWriter.Write("<td");
			_AddAttribute(oWriter, "class", _ContainerClass);
			oWriter.WriteLine(">\n");

			oWriter.WriteLine("<table>");
			oWriter.WriteLine("<tr>");

			oWriter.Write("<td");
			_AddAttribute(oWriter, "class", _BaseClass + " nowrap");
			oWriter.Write("><span");
			_AddAttribute(oWriter, "class", sEnablePreviousClass);
			if ( bEnableGoToPrevious ) {
				if ( bClickHandler ) {
					_AddAttribute(oWriter, "onclick", string.Format(_ClickHandler, sDisplayId, _PageNumber - 1));
					_AddAttribute(oWriter, "title", "Go To Previous Page ( " + ( _PageNumber - 1 ) + " of " + iPageTotal + " )");
				}
			}
			oWriter.Write(">&lt; Previous</span><span");
			_AddAttribute(oWriter, "class", _SeparatorClass);
			oWriter.Write(">"); oWriter.Write(_Separator.ToHtml()); oWriter.WriteLine("</span>Page &nbsp;</td>");
			
			oWriter.Write("<td");
			_AddAttribute(oWriter, "class", _BaseClass + " nowrap");
			oWriter.Write(">");
			// With a single page there is nothing to choose, so a plain count span replaces the
			// dropdown.
			if ( iPageTotal > 1 ) oSelect.Render(oWriter);
			else { oWriter.Write("<span"); _AddAttribute(oWriter, "class", _CountClass); oWriter.Write(">"); oWriter.Write(iPageTotal.ToString("n0")); oWriter.Write("</span>"); }
			oWriter.WriteLine("</td>");
			oWriter.Write("<td");
			_AddAttribute(oWriter, "class", _BaseClass + " nowrap");
			oWriter.Write(">&nbsp; of &nbsp;<span");
			_AddAttribute(oWriter, "class", _CountClass);
			oWriter.Write(">"); oWriter.Write(iPageTotal.ToString("n0")); oWriter.Write("</span><span");
			_AddAttribute(oWriter, "class", _SeparatorClass);
			oWriter.Write(">"); oWriter.Write(_Separator.ToHtml()); oWriter.Write("</span><span");
			_AddAttribute(oWriter, "class", sEnableNextClass);
			if ( bEnableGoToNext ) {
				if ( bClickHandler ) {
					_AddAttribute(oWriter, "onclick", string.Format(_ClickHandler, sDisplayId, _PageNumber + 1));
					_AddAttribute(oWriter, "title", "Go To Next Page ( " + ( _PageNumber + 1 ) + " of " + iPageTotal + " )");
				}
			}
			oWriter.WriteLine(">Next &gt;</span></td>");
			
			oWriter.WriteLine("</tr>");
			oWriter.WriteLine("</table>\n");
			
			oWriter.WriteLine("</td>");

			oWriter.WriteLine("<td style=\"padding-left: 50px;\">\n");
			
			oWriter.WriteLine("<table class=\"align-right\">");
			oWriter.WriteLine("<tr>");

			oWriter.Write("<td");
			_AddAttribute(oWriter, "class", _StatsBaseClass + " nowrap");
			oWriter.Write(">Record"); oWriter.Write(bPluralRecord ? "s" : ""); oWriter.Write("&nbsp; <span");
			_AddAttribute(oWriter, "class", _StatsCountClass);
			oWriter.Write(">"); oWriter.Write(iRecordStart.ToString("n0")); oWriter.Write("</span>");
			if ( bPluralRecord ) { oWriter.Write(" - <span"); _AddAttribute(oWriter, "class", _StatsCountClass); oWriter.Write(">"); oWriter.Write(iRecordFinish.ToString("n0")); oWriter.Write("</span>"); }
			oWriter.Write("&nbsp; of &nbsp;<span");
			_AddAttribute(oWriter, "class", _StatsCountClass);
			oWriter.Write(">"); oWriter.Write(_RecordTotal.ToString("n0")); oWriter.WriteLine("</span></td>");
			
			oWriter.WriteLine("</tr>");
			oWriter.WriteLine("</table>\n");
			
			oWriter.WriteLine("</td>");
			
			oWriter.WriteLine("</tr>");
			oWriter.WriteLine("</table>\n");
			
			oWriter.WriteLine("</div>");
		}
		
		public string Render()
		{
			var oWriter = new StringWriter();
			Render(oWriter);
			oWriter.Close();
			return oWriter.GetStringBuilder().ToString();
		}

		public override string ToString()
		{
			return Render();
		}

		/// <summary>
		/// Trims the value and skips the attribute when it is empty. The value goes through ToHtml
		/// before it is quoted. Class values built as _BaseClass + " nowrap" are never empty.
		/// </summary>
		private void _AddAttribute(TextWriter oWriter, string sName, string sValue)
		{
			sValue = ( sValue ?? "" ).Trim();
			
			if ( sValue.IsEmpty() ) return;
			
			oWriter.Write(" " + sName + "=\"" + sValue.ToHtml() + "\"");
		}
		
		/// <summary>
		/// Under 50 pages every page is listed. Otherwise the list holds only pages near the
		/// current one plus widening jumps toward both ends.
		/// </summary>
		private List<int> _BuildPageList(int iPageTotal)
		{
			var oPageList = new List<int>();
			
			if ( iPageTotal < 50 ) {
				for ( var i = 1; i <= iPageTotal; i++ ) oPageList.Add(i);
				return oPageList;
			}
			
			// Walks forward first, then backward. Because the two walks start on opposite sides of
			// the current page they add disjoint pages, and Sort restores ascending order.
			_Append(oPageList, iPageTotal, false);
			_Append(oPageList, iPageTotal, true);
			// A walk from the first or last page clamps back onto that page and adds it, so the
			// current page is added only when it is missing.
			if ( !oPageList.Contains(_PageNumber) ) oPageList.Add(_PageNumber);
			oPageList.Sort();
			
			return oPageList;
		}
		
		/// <summary>
		/// Steps away from the current page in strides of 1, then PagesPerGroup*... widening by
		/// GroupMultiplier, adding each page reached. It returns once it reaches page 1 or the last
		/// page. Example: page 37 of 200 with defaults 5 and 10 walks forward 38–50, 60–100, 200
		/// and backward 36–30, 20, 10, 1.
		/// </summary>
		private void _Append(List<int> oPageList, int iPageTotal, bool bPrevious)
		{
			var iPageIndex = _PageNumber;
			var iPagesPerGroup = 1;
			
			while ( true ) {
				
				int iPagesPerMajorGroup = iPagesPerGroup * _GroupMultiplier;
				
				int i = 1;
				// Takes at least PagesPerGroup steps, then keeps going until the index sits on a
				// multiple of the next, wider stride. That is why 37 runs on to 50 before jumping
				// by tens.
				while ( i++ <= _PagesPerGroup || iPageIndex % iPagesPerMajorGroup != 0 ) {

					iPageIndex += bPrevious ? -iPagesPerGroup : iPagesPerGroup;
					// Clamping means an overshoot lands exactly on an end page, which triggers the
					// return below.
					iPageIndex = ( iPageIndex < 1 ) ? 1 : iPageIndex;
					iPageIndex = ( iPageIndex > iPageTotal ) ? iPageTotal : iPageIndex;
					
					oPageList.Add(iPageIndex);
					
					if ( iPageIndex == 1 || iPageIndex == iPageTotal ) return;
					
				}
				
				iPagesPerGroup = iPagesPerMajorGroup;
				
			}
		}
	}
}
