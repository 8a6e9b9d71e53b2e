namespace GALTAVO.Framework.WebApps.WebControls
{
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Web.UI;

	using GALTAVO.Framework.Extensions;
	using GALTAVO.Framework.WebApps.Utilities;

	/// <summary>
	/// This class represents a single HTML select tag.
	/// </summary>
	[
	DefaultProperty("ID"),
	ToolboxData("<{0}:PageListBox runat=\"server\" ID=\"\" />")
	]
	public sealed class PageListBox : WebFormControlBase, IPostBackDataHandler
	{
		private string _PostedValue = "";
		private string[] _PostedValues = new string[0];
		private SelectList _List;

		/// <summary>
		/// Gets or sets the underlying <see cref="SelectList" /> instance.
		/// </summary>
		/// 
		/// <value>
		///   A <see cref="SelectList" /> object that represents the
		///   select list generated with the help of the current instance.
		/// </value>
		[
		Bindable(true),
		DefaultValue(""),
		Localizable(true)
		]
		public SelectList List
		{
			get
			{
				return _List;
			}
			set
			{
				_List = value;
			}
		}

		/// <summary>
		/// Gets value appearing in the post collection associated with the current instance.
		/// </summary>
		/// 
		/// <value>
		/// A <see cref="string" /> representing some data posted a result of the previous
		/// rendering of a instance with the same <see cref="Control.ID" />. This does not represent
		/// the server-supplied data, but a post-supplied value--one which may be a result of
		/// by a user interaction (selection of one or more options).
		/// </value>
		public string PostedValue
		{
			get
			{
				return _PostedValue;
			}
		}

		/// <summary>
		/// Gets values appearing in the post collection associated with the current instance.
		/// </summary>
		/// 
		/// <value>
		/// A <see cref="string" /> representing some data posted a result of the previous
		/// rendering of a instance with the same <see cref="Control.ID" />. This does not represent
		/// the server-supplied data, but a post-supplied value--one which may be a result of
		/// by a user interaction (selection of one or more options).
		/// </value>
		public string[] PostedValues
		{
			get
			{
				return _PostedValues;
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
			if (List.IsNull())
			{
				oWriter.Write("<select");
				AddAttribute(oWriter, "NullDisplayText", null);
				AddAttribute(oWriter, "DisplayID", null);
				AddAttribute(oWriter, "id", _DisplayID);
				AddAttribute(oWriter, "disabled", Attributes["Disabled"].ToBoolean(false));
				AddAttribute(oWriter, "hidefocus", Attributes["HideFocus"].ToBoolean(false));
				AddAttribute(oWriter, "checked", Attributes["Checked"].ToBoolean(false));
				AddAttributes(oWriter);
				oWriter.WriteLine("></select>");
				return;
			}
			foreach (string sKey in Attributes.Keys) List.Attributes[sKey] = Attributes[sKey];
			List.ID = this.ID;
			List.DisplayID = this.DisplayID;
			List.NullDisplayText = this.NullDisplayText;
			List.TextOnly = this.TextOnly;
			List.NoDisplay = !this.Visible;
			List.Render(oWriter);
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
			string sPostValue = oPostCollection[sPostDataKey].IfNull("");
			if (!Attributes["Multiple"].ToBoolean(false)) _PostedValue = sPostValue;
			_PostedValues = oPostCollection.GetValues(sPostDataKey) ?? new string[] { sPostValue };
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
