namespace GALTAVO.Framework.WebApps.WebControls
{
	using System;
	using System.ComponentModel;
	using System.Web.UI;

	using GALTAVO.Framework.Extensions;
	using GALTAVO.Framework.WebApps.Extensions;

	/// <summary>
	/// This class represents an HTML form.
	/// </summary>
	[
	DefaultProperty("Name"),
	ParseChildren(false),
	ToolboxData("<{0}:PageForm ID=\"Page_Form\" runat=\"server\"></{0}:PageForm>")
	]
	public sealed class PageForm : WebControlBase
	{
		/// <summary>
		/// Initializes the <see cref="PageForm" /> class.
		/// </summary>
		public PageForm()
		{

		}

		private bool _IncludeEventTarget;

		/// <summary>
		/// Gets and sets the include event field option.
		/// </summary>
		/// 
		/// <value>
		///   A <see cref="bool" /> specifying that the event target hidden field
		///   should be included in the rendering.
		/// </value>
		public bool IncludeEventTarget
		{
			get { return _IncludeEventTarget; }
			set { _IncludeEventTarget = value; }
		}

		/// <summary>
		/// Gets and sets the action event field.
		/// </summary>
		/// 
		/// <value>
		///   A <see cref="string" /> value specifying that action event hidden field should be included in the rendering.
		/// </value>
		[
		Bindable(true),
		DefaultValue(""),
		Localizable(true)
		]
		public string RenderEventField
		{
			get
			{
				return ViewState["RenderEventField"].AsString("").Trim();
			}
			set
			{
				ViewState["RenderEventField"] = value;
			}
		}

		/// <summary>
		/// Renders the opening HTML tag of the current control into the specified writer.
		/// </summary>
		/// <param name="oWriter">
		/// A <see cref="HtmlTextWriter" /> representing the output stream to write to.
		/// </param>
		public override void RenderBeginTag(HtmlTextWriter oWriter)
		{
			_IncludeEventTarget = (RenderEventField.IsNullOrEmpty() ? 
				_IncludeEventTarget : RenderEventField.AsString("") .ToBoolean(false));
			string sName =(Attributes["name"].IsNullOrEmpty() && _DisplayID.IsNullOrEmpty() ? "PageForm" : Attributes["name"]);
			oWriter.Write("<form");
			AddAttribute(oWriter, "DisplayID", null);
			AddAttribute(oWriter, "id", _DisplayID);
			AddAttribute(oWriter, "name", sName);
			AddAttribute(oWriter, "method", Attributes["method"].IfNull("post"));
			AddAttribute(oWriter, "action", Attributes["action"].IfNull(Page.Request.GetRootFileUrl(true)));
			AddAttribute(oWriter, "onsubmit", Attributes["onsubmit"].IfNull("return false;"));
			AddAttributes(oWriter);
			oWriter.Write(">");
		}

		/// <summary>
		/// Renders the closing HTML tag of the current control into the specified writer.
		/// </summary>
		/// <param name="oWriter">
		/// A <see cref="HtmlTextWriter" /> representing the output stream to write to.
		/// </param>
		public override void RenderEndTag(HtmlTextWriter oWriter)
		{
			oWriter.Write("</form>");
		}

		/// <summary>
		/// Renders the content of the specified instance into the specified markup writer.
		/// </summary>
		/// <param name="oWriter">
		/// A <see cref="HtmlTextWriter" /> representing the output stream
		/// to render HTML content to.
		/// </param>
		protected override void RenderContents(HtmlTextWriter oWriter)
		{
			base.RenderContents(oWriter);
			if(IncludeEventTarget) oWriter.WriteLine("\n<input type=\"hidden\" name=\"__EVENTTARGET\">");
		}
	}
}
