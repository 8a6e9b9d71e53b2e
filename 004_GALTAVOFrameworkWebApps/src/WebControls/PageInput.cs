namespace GALTAVO.Framework.WebApps.WebControls
{
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Web.UI;

	using GALTAVO.Framework.Extensions;

	/// <summary>
	/// This class represents a single HTML input tag.
	/// </summary>
	[
	DefaultProperty("ID"),
	ToolboxData("<{0}:PageInput runat=\"server\" ID=\"\" />")
	]
	public sealed class PageInput : WebFormControlBase, IPostBackDataHandler
	{
		/// <summary>
		/// Renders the content of the specified instance into the specified markup writer.
		/// </summary>
		/// <param name="oWriter">
		/// A <see cref="HtmlTextWriter" /> representing the output stream
		/// to render HTML content to.
		/// </param>
		protected override void Render(HtmlTextWriter oWriter)
		{
			if (_IsTextOnly(oWriter)) return;
			oWriter.Write("<input");
			AddAttribute(oWriter, "NullDisplayText", null);
			AddAttribute(oWriter, "DisplayID", null);
			AddAttribute(oWriter, "id", _DisplayID);
			AddAttribute(oWriter, "value", Value);
			AddAttribute(oWriter, "disabled", Attributes["Disabled"].ToBoolean(false));
			AddAttribute(oWriter, "hidefocus", Attributes["HideFocus"].ToBoolean(false));
			AddAttribute(oWriter, "readonly", Attributes["ReadOnly"].ToBoolean(false));
			AddAttribute(oWriter, "checked", Attributes["Checked"].ToBoolean(false));
			AddAttributes(oWriter);
			oWriter.WriteLine(" />");
		}

		/// <summary>
		/// Processes the specified post collection and loads the resulted
		/// data into the instance.
		/// </summary>
		/// <param name="sPostDataKey">
		/// A <see cref="string" /> representing the key of the post collection item
		/// associated with the current instance.
		/// </param>
		/// <param name="oPostCollection">
		/// A <see cref="NameValueCollection" /> representing the HTTP post collection
		/// being processed.
		/// </param>
		/// 
		/// <returns>
		/// A <see cref="bool" /> indicating whether a positing back event should be
		/// raised for the current indstance.
		/// </returns>
		public bool LoadPostData(string sPostDataKey, NameValueCollection oPostCollection)
		{
			Value = oPostCollection[sPostDataKey].IfNull("");
			return false;
		}

		/// <summary>
		/// Raises a posting back event for the current instance.
		/// </summary>
		public void RaisePostDataChangedEvent()
		{

		}
	}
}
