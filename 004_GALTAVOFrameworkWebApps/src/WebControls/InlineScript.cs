using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using GALTAVO.Framework.Extensions;

#region GALTAVO.Framework.WebApps.WebControls Namespace

namespace GALTAVO.Framework.WebApps.WebControls
{

	/// <summary>
	/// Writes inline script code as is
	/// </summary>

		// API

	[ DefaultProperty( "Code" ) ]
	[ ToolboxData( "<{0}:InlineScript ID=\"\" runat=\"server\" />" ) ]
	public sealed class InlineScript : WebControlBase
	{
		
		// Constructors

		// Overrides

		protected override void Render( HtmlTextWriter oWriter )
		{
			oWriter.Write( Code );
		}

		// ViewState Properties

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string Code
		{ 
			get { return ObjectHelper.AsString( ViewState[ "Code" ], "" ); }
			// Null is stored as empty and trailing whitespace is dropped on set.
			set { ViewState[ "Code" ] = value.IfNull( "" ).TrimEnd(); }
		}

	} // END Class

} // END Namespace

#endregion
