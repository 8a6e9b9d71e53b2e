/*
 * A div element that passes bAddBreaks unchanged to ElementBase.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.Extensions;

namespace FennoTia.WebApps
{
	public class Div : ElementBase {
		public					Div( bool bAddBreaks = true ) : base( "div", bAddBreaks ) { }
	}
}
