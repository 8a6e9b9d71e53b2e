namespace GALTAVO.Framework.WebApps.WebControls
{
	using System.Web;
	using System.Web.UI;

	using GALTAVO.Framework.Extensions;
	using GALTAVO.Framework.WebApps.Extensions;

	/// <summary>
	/// This class represents a script block.
	/// </summary>
	[
	ParseChildren(false),
	ToolboxData("<{0}:ScriptBlock ID=\"\" runat=\"server\"></{0}:ScriptBlock>")
	]
	public sealed class ScriptBlock : WebControlBase
	{
		/// <summary>
		/// Renders the opening HTML tag of the specified control into the specified writer.
		/// </summary>
		/// <param name="oWriter">
		/// A <see cref="HtmlTextWriter" /> representing the output stream to write to.
		/// </param>
		public override void RenderBeginTag(HtmlTextWriter oWriter)
		{
			string sType = Attributes["type"].IfNullOrEmpty("text/javascript");
			string sSource = Attributes["src"].IfNull("");
			sSource = (sSource.IsEmpty() ? "" : Context.Request.AppendToRootPath(sSource, true));
			oWriter.Write("<script");
			AddAttribute(oWriter, "type", sType);
			AddAttribute(oWriter, "src", sSource);
			AddAttributes(oWriter);
			oWriter.Write(">");
		}

		/// <summary>
		/// Renders the closing HTML tag of the specified control into the specified writer.
		/// </summary>
		/// <param name="oWriter">
		/// A <see cref="HtmlTextWriter" /> representing the output stream to write to.
		/// </param>
		public override void RenderEndTag(HtmlTextWriter oWriter)
		{
			oWriter.WriteLine("</script>");
		}
	}
}
