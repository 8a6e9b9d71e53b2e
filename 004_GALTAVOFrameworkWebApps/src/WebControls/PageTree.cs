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
	/// Renders a tree
	/// </summary>

		// API

	[ DefaultProperty( "Tree" ) ]
	[ ToolboxData( "<{0}:PageTree ID=\"\" runat=\"server\" />" ) ]
	public sealed class PageTree : WebControl
	{
		
		// Constructors

		// Overrides
 
		protected override void Render( HtmlTextWriter oWriter )
		{
			// With no tree assigned, nothing is written.
			if ( _Tree.IsNull() )
			{
				return;
			}

			_Tree.Render( oWriter );  
		}
 
		// Properties

		private Tree _Tree = null;

		/// <summary>
		/// Gets or sets the Tree to render.
		/// </summary>

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public Tree Tree
		{ 
			set { _Tree = value; }
		}

	} // END Class

} // END Namespace

#endregion
