/*
 * Base for HTML elements that can write a newline before the opening tag and after the closing
 * tag, so each element sits on its own lines in the generated markup.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace FennoTia.WebApps
{
	public abstract class ElementBase : HtmlGenericControl
	{
		private bool _AddBreaks;

		protected ElementBase(string sType, bool bAddBreaks = true)
			: base(sType)
		{
			_AddBreaks = bAddBreaks;
		}

		protected override void RenderBeginTag(HtmlTextWriter oWriter)
		{
			if (_AddBreaks) oWriter.Write("\n");

			base.RenderBeginTag(oWriter);
		}
		protected override void RenderEndTag(HtmlTextWriter oWriter)
		{
			base.RenderEndTag(oWriter);

			if (_AddBreaks) oWriter.Write("\n");
		}
	}
}
