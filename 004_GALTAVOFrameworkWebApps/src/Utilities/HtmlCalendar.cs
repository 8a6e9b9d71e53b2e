/*
 * Renders one month as an HTML table of weeks with Sunday first, topped by navigation controls,
 * for page script to embed. A constructor records the application root and, optionally, the year
 * and month. Render then runs Calculate before the row writers emit the table in order. Calculate
 * replaces out-of-range values with today's year or month and works out where the grid starts, the
 * previous month and today's day. Navigation and day clicks call page script functions named by
 * NavigationFunction and ReturnFunction. DateColorCodes picks a color class for each day number.
 * Calculate runs on every Render, so the object can be rendered again after its public fields
 * change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.Extensions;

namespace GALTAVO.Framework.WebApps.Utilities
{
    public sealed class HtmlCalendar
	{
		#region Private Fields

		private int _CalendarYear;
		private int _CalendarMonth;
		private int _LastMonthYear;
		private int _LastMonthMonth;
		/// <summary>
		/// Keeps 31, and _LastMonthYear keeps 0, only for January of year 1, which has no earlier
		/// month.
		/// </summary>
		private int _LastMonthDays = 31;
		private string _AppRoot;
		private DateTime _ThisMonthDate;
		private int _ThisMonthDays;
		private int _ThisMonthDay;
		private int _DisplayDate;
		private bool _IsThisMonth;
        #endregion // Private Fields
        #region Public Fields

        /// <summary>
        /// Keyed by day number in the shown month. A listed day uses the lower-cased color name as
        /// its CSS class suffix instead of "today" or "enabled".
        /// </summary>
        public Dictionary<int , Colors> DateColorCodes;
		public enum Colors { Yellow, Orange, Red, Pink, Purple, Blue, Aqua, Green, Gray }
		public bool EnableWeekends = true;
		public string ReturnFunction = "";
		public string NavigationFunction = "";
		public string ImagePath = "";

		#endregion
		#region Main

		/// <summary>
		/// With only the request, year and month stay 0, and Calculate later turns them into the
		/// current year and month.
		/// </summary>
		public HtmlCalendar( HttpRequest Request )
		{
			_AppRoot = Request.GetAppFolderPath();
		}
		public HtmlCalendar( HttpRequest Request , int iCalendarYear , int iCalendarMonth ) : this( Request )
		{
			_CalendarYear = iCalendarYear;
			_CalendarMonth = iCalendarMonth;
		}
		public HtmlCalendar( HttpRequest Request , DateTime oStartDate ) : this( Request , oStartDate.Year , oStartDate.Month ) { }
		public void Render( TextWriter oWriter )
		{
			Calculate();
			GetTableOpen( oWriter );
			GetControlRow( oWriter );
			GetHeaderRow( oWriter );
			GetBody( oWriter );
			GetTableClose( oWriter );
		}
		public string Render()
		{
			StringWriter oWriter = new StringWriter();
			Render( oWriter );
			// The text is still read from the writer's StringBuilder after closing it.
			oWriter.Close();
			return oWriter.GetStringBuilder().ToString();
		}
		public override string ToString() { return Render(); }

		#endregion
		#region Private Methods

		private void Calculate()
		{
			DateTime Today = DateTime.Today;
			// A year below 1 or a month outside 1–12 falls back to today's year or month, each
			// checked on its own.
			_CalendarYear = ( _CalendarYear < 1 ) ? Today.Year : _CalendarYear;
			_CalendarMonth = ( _CalendarMonth < 1 || _CalendarMonth > 12 ) ? Today.Month : _CalendarMonth;
			_ThisMonthDate = new DateTime( _CalendarYear , _CalendarMonth , 1 );
			_ThisMonthDays = DateTime.DaysInMonth( _CalendarYear , _CalendarMonth );
			// The day number shown in the first Sunday cell; 1 or below means a day of the
			// previous month. For example, if the 1st is a Wednesday (DayOfWeek 3), the row starts
			// at -2, so the first three cells show the last three days of the previous month.
			_DisplayDate = ( 1 - ( int ) _ThisMonthDate.DayOfWeek );
			// Skips only January of year 1, where AddDays(-1) would fall before DateTime.MinValue.
			if ( _ThisMonthDate.Year > 1 || ( _ThisMonthDate.Year == 1 && _ThisMonthDate.Month > 1 ) )
			{
				DateTime PreviousDate = _ThisMonthDate.AddDays( -1 );
				_LastMonthYear = PreviousDate.Year;
				_LastMonthMonth = PreviousDate.Month;
				_LastMonthDays = PreviousDate.Day;
			}
			_IsThisMonth = ( _CalendarYear == Today.Year && _CalendarMonth == Today.Month );
			_ThisMonthDay = Today.Day;
			ReturnFunction = ReturnFunction.IfNull( "" );
			NavigationFunction = NavigationFunction.IfNull( "" );
			// Public fields may have been set to null, so they are normalised before the row
			// writers use them.
			DateColorCodes = ( Dictionary<int , Colors> ) ( DateColorCodes ).IfNull( new Dictionary<int , Colors>() );
		}
		private void GetTableOpen( TextWriter oWriter )
		{
			oWriter.WriteLine( "<table cellpadding=\"2\" cellspacing=\"1\" border=\"0\" class=\"calendar-border\">" );
		}
		private void GetControlRow( TextWriter oWriter )
		{
			int PreviousYear = _CalendarYear - 1;
			int NextYear = _CalendarYear + 1;
			DateTime NextMonth = _ThisMonthDate.AddMonths( 1 );
			// An empty ImagePath uses the built-in image folder, and a trailing slash is added
			// when missing.
			string cPath = ImagePath.IfEmpty( "Images/Framework/Calendar/" );
			cPath += ( cPath.EndsWith( "/" ) ) ? "" : "/";
			oWriter.WriteLine( "<tr class=\"calendar-controls\">" );
			oWriter.WriteLine( "<td colspan=\"7\">\n" );
			oWriter.WriteLine( "<table class=\"cell-space-2 full-width\">" );
			oWriter.WriteLine( "<tr>" );
			oWriter.Write( "<td>" );
            // The previous-year arrow is shown only when a year 0 or later would result and a
            // navigation function exists; otherwise a same-size spacer keeps the layout.
            if ( PreviousYear > 0 && !NavigationFunction.IsEmpty() )
				oWriter.Write( "<img src=\"" + _AppRoot + cPath + "last_year.gif\" width=\"12\" height=\"19\" border=\"0\" title=\"Go back one year\" onclick=\"" + HttpUtility.HtmlEncode( NavigationFunction ) + "( " + PreviousYear + ", " + _ThisMonthDate.Month + " );\" class=\"hand\" />" );
			else
				oWriter.Write( "<div style=\"width: 12px; height: 19px;\"></div>" );
			oWriter.WriteLine( "</td>" );
			oWriter.Write( "<td>" );
            // A _LastMonthYear of 0 means there is no previous month, so only a spacer is drawn.
            if ( _LastMonthYear > 0 && !NavigationFunction.IsEmpty() )
				oWriter.Write( "<img src=\"" + _AppRoot + cPath + "last_month.gif\" width=\"11\" height=\"19\" border=\"0\" title=\"Go back one month\" onclick=\"" + HttpUtility.HtmlEncode( NavigationFunction ) + "( " + _LastMonthYear + ", " + _LastMonthMonth + " );\" class=\"hand\" />" );
			else
				oWriter.Write( "<div style=\"width: 11px; height: 19px;\"></div>" );
			oWriter.WriteLine( "</td>" );
			oWriter.Write( "<td width=\"100%\"><div class=\"calendar-title right\">" );
			oWriter.Write( DateTimeFormatInfo.InvariantInfo.MonthNames[ ( _ThisMonthDate.Month - 1 ) ] );
			oWriter.WriteLine( "</div></td>" );
			// The input id ends in minutes, seconds and fractions of a second of the current time,
			// so calendars rendered at different moments get different ids.
			oWriter.WriteLine( "<td class=\"l5 r5\"><form onsubmit=\"return false;\"><input id=\"CalendarYearEntry_" + DateTime.Now.ToString( "mmssfffff" ) + "\" type=\"text\" value=\"" + _CalendarYear +  "\" class=\"calendar-title calendar-year\" onfocus=\"TextBoxSetLastValue( this );\" onchange=\"CalendarYearValidate( this, " + _CalendarMonth + ", false, '" + NavigationFunction + "' );\" onkeydown=\"CalendarYearKeyDown( event, " + _CalendarMonth + ", '" + NavigationFunction + "' );\" /></form></td>" );
			oWriter.Write( "<td>" );
            if ( !NavigationFunction.IsEmpty() )
				oWriter.Write( "<img src=\"" + _AppRoot + cPath + "next_month.gif\" width=\"11\" height=\"19\" border=\"0\" title=\"Go forward one month\" onclick=\"" + HttpUtility.HtmlEncode( NavigationFunction ) + "( " + NextMonth.Year + ", " + NextMonth.Month + " );\" class=\"hand\">" );
			else
				oWriter.Write( "<div style=\"width: 11px; height: 19px;\"></div>" );
			oWriter.WriteLine( "</td>" );
			oWriter.Write( "<td>" );
            if ( !NavigationFunction.IsEmpty() )
				oWriter.Write( "<img src=\"" + _AppRoot + cPath + "next_year.gif\" width=\"12\" height=\"19\" border=\"0\" title=\"Go forward one year\" onclick=\"" + HttpUtility.HtmlEncode( NavigationFunction ) + "( " + NextYear + ", " + _ThisMonthDate.Month + " );\" class=\"hand\">" );
			else
				oWriter.Write( "<div style=\"width: 11px; height: 19px;\"></div>" );
			oWriter.WriteLine( "</td>" );
			oWriter.WriteLine( "</tr>" );
			oWriter.WriteLine( "</table>\n" );
			oWriter.WriteLine( "</td>" );
			oWriter.WriteLine( "</tr>\n" );
		}
		private void GetHeaderRow( TextWriter oWriter )
		{
			oWriter.WriteLine( "<tr>" );
			oWriter.WriteLine( "<td class=\"calendar-day-header\"><div class=\"calendar-cell\">S</div></td>" );
			oWriter.WriteLine( "<td class=\"calendar-day-header\"><div class=\"calendar-cell\">M</div></td>" );
			oWriter.WriteLine( "<td class=\"calendar-day-header\"><div class=\"calendar-cell\">T</div></td>" );
			oWriter.WriteLine( "<td class=\"calendar-day-header\"><div class=\"calendar-cell\">W</div></td>" );
			oWriter.WriteLine( "<td class=\"calendar-day-header\"><div class=\"calendar-cell\">T</div></td>" );
			oWriter.WriteLine( "<td class=\"calendar-day-header\"><div class=\"calendar-cell\">F</div></td>" );
			oWriter.WriteLine( "<td class=\"calendar-day-header\"><div class=\"calendar-cell\">S</div></td>" );
			oWriter.WriteLine( "</tr>" );
		}
		private void GetBody( TextWriter oWriter )
		{
            // Index is the weekday column, 0 for Sunday to 6 for Saturday. The loop never ends
            // through its condition, only through the break once a week ends past the month's last
            // day.
            for ( int Index = 0 ; Index >= 0 ; )
			{
                if ( Index == 0 )
					oWriter.WriteLine( "\n<tr>" );
                string CellClass = "";
				string CellRowOver = "";
				string CellRowOut = "";
				string CellClick = "";
				string CellId = "";
                int Date;
				if ( _DisplayDate < 1 )
				{
					CellClass = "calendar-day-disabled";
                    // Days before the 1st are mapped onto the previous month. With a 30-day
                    // previous month, -2 gives 28, -1 gives 29 and 0 gives 30.
                    Date = _DisplayDate + _LastMonthDays;
				}
				else if ( _DisplayDate > _ThisMonthDays )
				{
					CellClass = "calendar-day-disabled";
                    // Days after the month's end restart at 1 for the next month.
                    Date = ( _DisplayDate - _ThisMonthDays );
				}
				else
				{
                    Date = _DisplayDate;
					// With EnableWeekends false, Sunday and Saturday cells get no click, hover or
					// id.
					if ( ( Index == 0 || Index == 6 ) && !EnableWeekends )
						CellClass = "calendar-day-disabled";
					else
					{
						bool IsToday = _IsThisMonth && _ThisMonthDay == Date;
						string CellColor = IsToday ? "today" : "enabled";
						// A color code overrides the "today" class as well as "enabled".
						CellColor = DateColorCodes.ContainsKey( Date ) ? DateColorCodes[ Date ].ToString().ToLower() : CellColor;
						CellClass = "calendar-day-" + CellColor;
						CellRowOver = " onmouseover=\"CalendarClass( this, 'highlighted' );\""; // calendar-day-highlighted
						CellRowOut = " onmouseout=\"CalendarClass( this, '" + CellColor + "' );\"";
						// Holds the closing quote of the class value followed by an id attribute,
						// so it is appended right after CellClass when the cell is written.
						CellId = "\" id=\"Day_" + Date;
						if ( !ReturnFunction.IsEmpty() )
							CellClick = " onclick=\"" + ReturnFunction + "( " + _CalendarYear + ", " + _CalendarMonth + ", " + Date + " );\"";
					}
				}
				oWriter.WriteLine( "<td class=\"" + CellClass + CellId + "\"" + CellRowOver + CellRowOut + CellClick + ">" + Date + "</td>" );
				_DisplayDate++;
				if ( ( ++Index ) > 6 )
				{
					oWriter.WriteLine( "</tr>" );
					Index = 0;
				}
				// Checked only at a row boundary, so the final week is always filled to seven
				// cells with next-month days.
				if ( _DisplayDate > _ThisMonthDays && Index == 0 )
					break;
			}
		}
		private void GetTableClose( TextWriter oWriter ) { oWriter.WriteLine( "</table>" ); }

		#endregion // Private Methods
    }
}
