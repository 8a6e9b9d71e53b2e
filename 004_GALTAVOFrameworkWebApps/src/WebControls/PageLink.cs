/*
 * Writes a self-closing link tag whose href is resolved through AppendToRootPath, ending with a
 * line break.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.Extensions;

#region GALTAVO.Framework.WebApps.WebControls Namespace

namespace GALTAVO.Framework.WebApps.WebControls
{
	/// <summary>
	/// Renders an HTML LINK tag
	/// </summary>

		// API

	[ DefaultProperty( "href" ) ]
	[ ToolboxData( "<{0}:PageLink runat=\"server\" href=\"\" />" ) ]
	public sealed class PageLink : WebControlBase
	{
		
		// Constructors
		
		// Overrides

		protected override void Render( HtmlTextWriter oWriter )
		{
			oWriter.Write( "<link" );
			AddAttribute( oWriter, "DisplayID", null ); 
			AddAttribute( oWriter, "id", _DisplayID );
			// The raw href attribute value is resolved against the application root. The remaining
			// attributes follow via AddAttributes.
			AddAttribute( oWriter, "href", Context.Request.AppendToRootPath( Attributes[ "href" ], true ) );

			AddAttributes( oWriter );

			// WriteLine puts each link on its own line in the page source.
			oWriter.WriteLine( " />" );
		}

	} // END Class

} // END Namespace

#endregion
