/*
 * Renders a popup as nested divs: an outer themed div with optional movable and fixed flags, a bar
 * with optional reset and close buttons, and a content container. RenderBeginTag opens the outer
 * and container divs. RenderEndTag writes an inset div and closes both. In dialog mode, the begin
 * tag also writes empty header, content and button-row placeholders whose ids are built from the
 * display id, and child controls and contents are not rendered. Otherwise the children render
 * inside the container. The handler scripts, tooltips, theme and id fall back to defaults when
 * their properties are empty.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.Extensions;

#region GALTAVO.Framework.WebApps.WebControls Namespace

namespace GALTAVO.Framework.WebApps.WebControls
{
	/// <summary>
	/// Provides a dialog with a put-in-place button and a dump-out-of-place button  
	/// </summary>

		// API

	[ ToolboxData( @"<{0}:PagePopup runat=""server"" ID=""""></{0}:PagePopup>" ) ]
	[ ParseChildren( false ) ]
	public sealed class PagePopup : WebControlBase
	{   
		
		// Constructors

		// Overrides

		protected override void RenderChildren( HtmlTextWriter oWriter )
		{
			// In dialog mode the inner markup is only the placeholders from RenderBeginTag, so
			// declared children are not rendered.
			if ( IsDialog )
			{
				return;
			}

			base.RenderChildren( oWriter );
		}

		//-------------------------

		protected override void RenderContents( HtmlTextWriter oWriter )
		{
			// Contents are blocked as well as children, so neither render path puts markup inside
			// a dialog.
			if ( IsDialog )
			{
				return;
			}

			base.RenderContents( oWriter );
		}

		//-------------------------

		public override void RenderBeginTag( HtmlTextWriter oWriter )
		{
			oWriter.Write( "<div" );
			WriteAttribute( oWriter, "id", _DisplayId );
			WriteAttribute( oWriter, "class", "popup-" + _Theme );

			// IsDraggable defaults to true, so "movable" is written unless it is turned off;
			// "fixed" is written only when IsFixed is set.
			if ( IsDraggable )
			{
				WriteAttribute( oWriter, "movable", "1" );
			}

			if ( IsFixed )
			{
				WriteAttribute( oWriter, "fixed", "1" );
			}

			oWriter.WriteLine( ">\n" );

			// Bar

			oWriter.Write( "<div" );
			// Each inner element's id is the display id plus a suffix, for example
			// "Popup:Default:Bar" when no id is set.
			WriteAttribute( oWriter, "id", _DisplayId + ":Bar" );
			WriteAttribute( oWriter, "class", "popup-bar-" + _Theme );


			// The title attribute is left out when DragToolTip is empty.
			if ( !DragToolTip.IsEmpty() )
			{
				oWriter.Write( " title=\"" );
				oWriter.Write( DragToolTip.ToHtml() );
				oWriter.Write( "\"" );
			}


			oWriter.Write( ">" );
			
  			if ( ShowResetButton )
			{
				oWriter.Write( "<div" );
				WriteAttribute( oWriter, "class", "popup-control-reset" );
				WriteAttribute( oWriter, "onclick", _ResetHandler );
				WriteAttribute( oWriter, "title", _ResetToolTip );
				WriteAttribute( oWriter, "onmousedown", "_$EventCancel( event );" );
				WriteAttribute( oWriter, "ontouchstart", "_$EventCancel( event );" );
				oWriter.Write( "></div>" );
			}

  			if ( ShowCloseButton )
  			{
				oWriter.Write( "<div" );
				WriteAttribute( oWriter, "class", "popup-control-close" );
				WriteAttribute( oWriter, "onclick", _CloseHandler );
				WriteAttribute( oWriter, "title", _CloseToolTip );
				WriteAttribute( oWriter, "onmousedown", "_$EventCancel( event );" );
				WriteAttribute( oWriter, "ontouchstart", "_$EventCancel( event );" );
				oWriter.Write( "></div>" );
			}

			oWriter.WriteLine( "</div>\n" );


			// Container

			oWriter.Write( "<div" );
			WriteAttribute( oWriter, "id", _DisplayId + ":ContentContainer" );
			WriteAttribute( oWriter, "class", _ContentClass );
			WriteAttribute( oWriter, "style", _ContentStyle );
			// The container div is left open here; RenderEndTag closes it after any children.
			oWriter.Write( ">" );


			// Dialog
			
			if ( ! IsDialog ) {	return; }


			oWriter.Write( "\n\n<div" );
			WriteAttribute( oWriter, "id", _DisplayId + ":Header" );
			oWriter.WriteLine( "></div>\n" );
           	
			
			oWriter.Write( "<div" );
			WriteAttribute( oWriter, "id", _DisplayId + ":Content" );
			oWriter.WriteLine( "></div>\n" );


			oWriter.Write( "<div" );
			WriteAttribute( oWriter, "id", _DisplayId + ":ButtonContainer" );
			oWriter.WriteLine( ">\n" );
			oWriter.Write( "<table" );
			WriteAttribute( oWriter, "class", "align-center" );
			oWriter.WriteLine( ">" );
			oWriter.Write( "<tr" );
			WriteAttribute( oWriter, "id", _DisplayId + ":ButtonRow" );
			oWriter.WriteLine( "></tr>" );
			oWriter.WriteLine( "</table>\n" );
			oWriter.WriteLine( "</div>\n" );
		}

		//-------------------------

		public override void RenderEndTag( HtmlTextWriter oWriter )
		{
			// The inset div is written in both modes, followed by the closing tags for the
			// container and outer divs opened in RenderBeginTag.
			oWriter.Write( "<div" );
			WriteAttribute( oWriter, "class", "popup-content-inset" );

			oWriter.WriteLine( "></div>\n" );
            oWriter.WriteLine( "</div>\n" );
            oWriter.Write( "</div>" );
		}

		// ViewStates

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public bool ShowResetButton
		{ 
			// Both button flags default to true when unset, so the reset and close buttons appear
			// unless they are turned off.
			get { return StringHelper.ToBoolean( ObjectHelper.AsString( ViewState[ "ShowResetButton" ], "true" ) ); }
			set { ViewState[ "ShowResetButton" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string ResetHandler
		{ 
			get { return ObjectHelper.AsString( ViewState[ "ResetHandler" ], "" ).Trim(); }
			set { ViewState[ "ResetHandler" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string ResetToolTip 
		{ 
			get { return ObjectHelper.AsString( ViewState[ "ResetToolTip" ], "" ); }
			set { ViewState[ "ResetToolTip" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public bool ShowCloseButton
		{ 
			get { return StringHelper.ToBoolean( ObjectHelper.AsString( ViewState[ "ShowCloseButton" ], "true" ) ); }
			set { ViewState[ "ShowCloseButton" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string CloseHandler
		{ 
			get { return ObjectHelper.AsString( ViewState[ "CloseHandler" ], "" ).Trim(); }
			set { ViewState[ "CloseHandler" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string CloseToolTip 
		{ 
			get { return ObjectHelper.AsString( ViewState[ "CloseToolTip" ], "" ); }
			set { ViewState[ "CloseToolTip" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string DragToolTip
		{ 
			get { return ObjectHelper.AsString( ViewState[ "DragToolTip" ], "" ); }
			set { ViewState[ "DragToolTip" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public bool IsDialog
		{ 
			// Defaults to false, so a popup renders its children unless it is marked as a dialog.
			get { return StringHelper.ToBoolean( ObjectHelper.AsString( ViewState[ "IsDialog" ], "false" ) ); }
			set { ViewState[ "IsDialog" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public bool IsDraggable
		{ 
			get { return StringHelper.ToBoolean( ObjectHelper.AsString( ViewState[ "IsDraggable" ], "true" ) ); }
			set { ViewState[ "IsDraggable" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public bool IsFixed
		{ 
			get { return StringHelper.ToBoolean( ObjectHelper.AsString( ViewState[ "IsFixed" ], "false" ) ); }
			set { ViewState[ "IsFixed" ] = value; }
		}

		//-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string Theme
		{ 
			get { return ObjectHelper.AsString( ViewState[ "Theme" ], "" ).Trim(); }
			set { ViewState[ "Theme" ] = value; }
		}


		
		// Members

		private string _ResetHandler
		{
			get
			{
				// Each "{0}" in the script is replaced with the display id after ToScript. This
				// applies to a custom ResetHandler too: "myReset('{0}')" gets the id inserted, and
				// the default calls _$PopupReset.
				return ResetHandler.IfEmpty( @"_$PopupReset( '{0}' );" ).Replace( "{0}", _DisplayId.ToScript() );
			}
		}

		//-------------------------

		private string _ResetToolTip
		{
			get
			{
				if ( ! ResetToolTip.IsEmpty() ) { return ResetToolTip; }

				// Fallback tooltip used when ResetToolTip is empty.
				return "Reset to original position";
			}
		}

		//-------------------------

		private string _CloseHandler
		{
			get
			{
				// Works like _ResetHandler, with _$PopupClose as the default script.
				return CloseHandler.IfEmpty( @"_$PopupClose( '{0}' );" ).Replace( "{0}", _DisplayId.ToScript() );
			}
		}

		//-------------------------

		private string _CloseToolTip
		{
			get
			{
				if ( ! CloseToolTip.IsEmpty() ) { return CloseToolTip; }

				return "Close popup window";
			}
		}

		//-------------------------

		private string _Theme
		{
			get
			{
				if ( ! Theme.IsEmpty() ) { return Theme; }

				// The theme name is the suffix of every popup class, so an empty Theme gives
				// classes such as "popup-default".
				return "default";
			}
		}

		//-------------------------

		private string _DisplayId
		{
			get
			{
				// A blank or whitespace id falls back to "Popup:Default", and every element id and
				// default handler uses this value.
				return _DisplayID.Trim().IfEmpty( "Popup:Default" );
			}
		}

		//-------------------------

		private string _ContentStyle
		{
			// The control's own style and class attributes go to the content container, not to the
			// outer div.
			get { return Attributes[ "style" ].IfNull( "" ).Trim(); }
		}
		
		//-------------------------

		private string _ContentClass
		{
			get 
			{
				// For example, Theme "dark" with class "wide" gives "popup-content-dark wide", and
				// with no class it gives just "popup-content-dark".
				var sStyle = "popup-content-" + _Theme;

				var sClass = Attributes[ "class" ].IfNull( "" ).Trim();
				var sSpace = ( sClass.IsEmpty() ) ? "" : " ";


				return sStyle + sSpace + sClass;
			}
		}

	} // END Class

} // END Namespace

#endregion
