/*
 * Writes one self-closing img tag. Width and height come from the Width and Height values when
 * they are non-zero, and otherwise from the raw "width" and "height" attributes. The "Src"
 * attribute is resolved through AppendToRootPath, and a TabIndex of 0 becomes an empty value.
 */
using System.ComponentModel;
using System.Web.UI;

using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.Extensions;

#region GALTAVO.Framework.WebApps.WebControls Namespace

namespace GALTAVO.Framework.WebApps.WebControls
{
	/// <summary>
	/// Renders an HTML IMG tag
	/// </summary>

		// API

	[ DefaultProperty("ID") ]
	[ ToolboxData("<{0}:PageImage runat=\"server\" ID=\"\" />") ]
	public sealed class PageImage : WebControlBase
	{
		
		// Constructors

		// Overrides

		protected override void Render( HtmlTextWriter oWriter )
		{
			string sTabIndex	= ( TabIndex == 0 ) ? "" : TabIndex.ToString();
			string sImageWidth;
			string sImageHeight;


			// Only Height.Value is used, so the unit is dropped: a height of 50% is written as 50.
			// The same applies to width below.
			sImageHeight =	( Height.Value == 0 ) ?
							Attributes[ "height" ].IfNull( "" )
						:
							Height.Value.ToString();

			sImageWidth =	( Width.Value == 0 ) ?
						Attributes[ "width" ].IfNull( "" ) 
					:
						Width.Value.ToString();


			// Print
			
			oWriter.Write( "<img" );
			AddAttribute( oWriter, "DisplayID", null ); 
			AddAttribute( oWriter, "id", _DisplayID );
			AddAttribute( oWriter, "src", Context.Request.AppendToRootPath( Attributes[ "Src" ], true ) );
			AddAttribute( oWriter, "width", sImageWidth );
			AddAttribute( oWriter, "height", sImageHeight );
			AddAttribute( oWriter, "style", Style.Value );
			AddAttribute( oWriter, "tabindex", sTabIndex ); 

			// Remaining control attributes are added after the explicit ones.
			AddAttributes( oWriter );

			oWriter.Write( " />" );
		}

	} // END Class

} // END Namespace

#endregion
