namespace GALTAVO.Framework.WebApps.WebControls
{
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	using GALTAVO.Framework.Extensions;
	using GALTAVO.Framework.WebApps.Utilities;

	/// <summary>
	/// This class represents a single HTML table tag.
	/// </summary>
	[
	DefaultProperty("Table"),
	ToolboxData("<{0}:PageTable ID=\"\" runat=\"server\" />")
	]
	public sealed class PageTable : WebControl
	{
		private TableBase _Table;

		/// <summary>
		/// Gets or sets the underlying <see cref="TableBase" /> instance.
		/// </summary>
		/// 
		/// <value>
		///   A <see cref="TableBase" /> object that represents the
		///   table generated with the help of the current instance.
		/// </value>
		[
		Bindable(true),
		DefaultValue(""),
		Localizable(true)
		]
		public TableBase Table
		{
			set
			{
				_Table = value;
			}
		}

		/// <summary>
		/// Renders the content of the specified instance into the specified markup writer.
		/// </summary>
		/// <param name="oWriter">
		/// A <see cref="HtmlTextWriter" /> representing the output stream
		/// to render HTML content to.
		/// </param>
		protected override void Render(HtmlTextWriter oWriter)
		{
			if (_Table.IsNull()) return;
			_Table.Id = this.ID;
			_Table.Render(oWriter);
		}
	}
}
