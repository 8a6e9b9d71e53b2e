/*
 * Writes a bare head element with no attributes and renders the child controls inside it. When
 * Title is non-empty, an HTML-encoded title element is written first, and any HtmlTitle child is
 * skipped so the page gets only one title. When Title is empty, the children render unchanged.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using GALTAVO.Framework.Extensions;

#region GALTAVO.Framework.WebApps.WebControls Namespace

namespace GALTAVO.Framework.WebApps.WebControls
{
	/// <summary>
	/// Renders an HTML HEAD tag
	/// </summary>

		// API

	[ ToolboxData( "<{0}:PageHead runat=\"server\"></{0}:PageHead>" ) ]
	[ ParseChildren( false ) ]
	public sealed class PageHead : WebControl
	{
		
		// Constructors

		// Overrides

		protected override void RenderChildren( HtmlTextWriter oWriter )
		{
			bool bTitle = !Title.IsEmpty();

			if ( bTitle )
			{
				// Title is written HTML encoded.
				oWriter.Write( "\n\n<title>" + System.Web.HttpUtility.HtmlEncode( Title ) + "</title>" );
			}

			foreach ( Control oControl in Controls )
			{
				// HtmlTitle children are dropped only when Title has taken their place.
				if ( bTitle && ( oControl is HtmlTitle ) )
				{
					continue;
				}

				oControl.RenderControl( oWriter );
			}
		}
 
		//-------------------------

		public override void RenderBeginTag( HtmlTextWriter oWriter )
		{
			// The begin and end tags are written by hand, so no WebControl attributes or styles
			// reach the head tag.
			oWriter.Write( "<head>" );
		}
		
		//-------------------------
		
		public override void RenderEndTag( HtmlTextWriter oWriter )
		{
			oWriter.Write( "</head>" );
		}

		// Properties

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string Title
		{ 
			get { return ObjectHelper.AsString( ViewState[ "Title" ], "" ); }
			set { ViewState[ "Title" ] = value; }
		}

	} // END Class

} // END Namespace

#endregion
