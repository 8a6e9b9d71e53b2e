using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.Utilities;
using GALTAVO.Framework.Extensions;

#region GALTAVO.Framework.WebApps.WebControls Namespace

namespace GALTAVO.Framework.WebApps.WebControls
{
	/// <summary>
	/// Renders a calendar
	/// </summary>

		// API

	[ DefaultProperty( "ID" ) ]
	[ ToolboxData( "<{0}:PageCalendar ID=\"\" runat=\"server\" />" ) ]
	public sealed class PageCalendar : WebControl
	{
		
		// Constructors

		// Overrides 

		protected override void Render( HtmlTextWriter oWriter )
		{
			if ( _Calendar.IsNull() )
			{
				return;
			}


			// Non-empty properties, and EnableWeekends once set, overwrite the assigned calendar's
			// settings; they are written into that object and stay set after rendering.
			_Calendar.NavigationFunction	= NavigationFunction.IsEmpty() ? _Calendar.NavigationFunction : NavigationFunction;
			_Calendar.ReturnFunction		= ReturnFunction.IsEmpty() ? _Calendar.ReturnFunction : ReturnFunction;
			_Calendar.EnableWeekends		= ViewState[ "EnableWeekends" ].IsNull() ? _Calendar.EnableWeekends : EnableWeekends;


			_Calendar.Render( oWriter );  
		}

		// Properties

		private HtmlCalendar _Calendar = null;

		/// <summary>
		/// Gets or sets the calendar to render.
		/// </summary>

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public HtmlCalendar Calendar
		{
			get { return _Calendar; }
			set { _Calendar = value; }
		}


		/// <summary>
		/// Gets or sets function to load when clicking a date.
		/// </summary>

		[ Bindable( true )]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string ReturnFunction
		{
			get { return ObjectHelper.AsString( ViewState[ "ReturnFunction" ], "" ); }
			set { ViewState[ "ReturnFunction" ] = value; }
		}

		//-------------------------

		/// <summary>
		/// Gets or set function to load when clicking  left/right arrows.
		/// </summary>

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string NavigationFunction
		{
			get { return ObjectHelper.AsString( ViewState[ "NavigationFunction" ], "" ); }
			set { ViewState[ "NavigationFunction" ] = value; }
		}

		//-------------------------

		/// <summary>
		/// Gets or sets whether to include Sat/Sun.
		/// </summary>

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public bool EnableWeekends
		{
			// A non-null stored value must be a bool or the cast throws.
			get { return ( bool ) ObjectHelper.IfNull( ViewState[ "EnableWeekends" ], false ); }
			set { ViewState[ "EnableWeekends" ] = value; }
		}

	} // END Class

} // END Namespace

#endregion
