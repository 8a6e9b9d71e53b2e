namespace GALTAVO.Framework.WebApps.WebControls
{
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	using GALTAVO.Framework.Extensions;
	using GALTAVO.Framework.WebApps.Utilities;

	/// <summary>
	/// This class represents a fake control that respresents a <see cref="MultiPage" /> instance.
	/// The purpose of this class is to facilitate the creation of a <see cref="MultiPage" />
	/// object in the markup of an ASPX page.
	/// </summary>
	[
	DefaultProperty("ID"),
	ToolboxData("<{0}:MultiPageController runat=\"server\" ID=\"\" />")
	]
	public sealed class MultiPageController : WebControl
	{
		/// <summary>
		/// Initializes the <see cref="MultiPageController" /> class.
		/// </summary>
		public MultiPageController()
		{

		}

		private MultiPage _Controller;

		/// <summary>
		/// Gets or sets the underlying <see cref="MultiPage" /> instance.
		/// </summary>
		/// 
		/// <value>
		///   A <see cref="MultiPage" /> object that represents the
		///   multi-page view generated with the help of the current instance.
		/// </value>
		[
		Bindable(true),
		DefaultValue(""),
		Localizable(true)
		]
		public MultiPage Controller
		{
			set
			{
				_Controller = value;
			}
		}

		/// <summary>
		/// Renders the content of the current instance into the specified markup writer.
		/// </summary>
		/// <param name="oWriter">
		/// A <see cref="HtmlTextWriter" /> representing the output stream
		/// to render HTML content to.
		/// </param>
		protected override void Render(HtmlTextWriter oWriter)
		{
			if (_Controller.IsNull()) return;
			_Controller.Id = this.ID;
			_Controller.Render(oWriter);
		}
	}
}
