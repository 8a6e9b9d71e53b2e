/*
 * Holds an ordered collection of ListItems and renders them either as an HTML select element or as
 * plain text of the selected items. Items can be loaded from a DataTable, a DbDataReader or an
 * enum type, or added, inserted, removed, selected and disabled by text, value or index. Lookups
 * that find nothing and indexes out of range are ignored, with no exception. MultiPage uses it for
 * its page dropdown.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using System.IO;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.WebControls;

#endregion

namespace GALTAVO.Framework.WebApps.Utilities
{
	public sealed class SelectList : WebControlBase
	{
		public int Count { get { return Items.Count; } }
		public ListItemCollection Items = new ListItemCollection();
		public bool NoDisplay = false;
		public bool TextOnly = false;
		public string TextOnlySeparator = "/";
		public string NullDisplayText = "";

		public SelectList() {}
		public SelectList(System.Data.Common.DbDataReader oDataReader) { AddListItems(oDataReader); }
		public SelectList(DataTable oDataTable) { AddListItems(oDataTable); }
		public SelectList(Type oEnumeration) { AddListItems(oEnumeration); }

		/// <summary>
		/// Null text becomes empty. The value goes through AsString with an empty fallback. The
		/// enabled flag is the inverse of bDisabled.
		/// </summary>
		ListItem _GetItem(string sText, object oValue, bool bSelected, bool bDisabled)
		{ var oItem = new ListItem(sText.IfNull(""), oValue.AsString(""), !bDisabled); oItem.Selected = bSelected; return oItem; }

		public void AddListItems(ListItem[] oItems) { Items.AddRange(oItems); }
		
		/// <summary>
		/// Columns are read by position: label, then optional value, selected and disabled. A
		/// missing flag column counts as "0", so the item is not selected and not disabled.
		/// </summary>
		public void AddListItems(DataTable oDataTable)
		{
			int iColumnCount = oDataTable.Columns.Count;
			if ( iColumnCount < 1 ) return; // required:    label
			bool bHasValue = iColumnCount > 1;   // optional:  value
			bool bHasSelected = iColumnCount > 2;   // optional:  selected
			bool bHasDisabled = iColumnCount > 3;   // optional:  disabled
			
			string sLabel, sValue, sSelected, sDisabled;
			bool bSelected, bDisabled;
			
			foreach ( DataRow oRow in oDataTable.Rows ) {
				try {
					
					sLabel = "" + oRow[0];
					sValue = ( bHasValue ) ? "" + oRow[1] : "";
					sSelected = bHasSelected ? "" + oRow[2] : "0";
					sDisabled = bHasDisabled ? "" + oRow[3] : "0";

					// Case-insensitive: only "1", "true" and "yes" count as set; anything else,
					// including "Y", is false.
					bSelected	= sSelected.ToLower().Equals("1") || sSelected.ToLower().Equals("true") || sSelected.ToLower().Equals("yes");
					bDisabled	= sDisabled.ToLower().Equals("1") || sDisabled.ToLower().Equals("true") || sDisabled.ToLower().Equals("yes");

					AddListItem(sLabel, sValue, bSelected, bDisabled);

				} catch { break; }
			}
		}
		
		/// <summary>
		/// Reads the entire reader into a DataTable first, so the column layout rules above apply.
		/// </summary>
		public void AddListItems(System.Data.Common.DbDataReader oDataReader)
		{
			var oDataTable = new DataTable(); oDataTable.Load(oDataReader);
			AddListItems(oDataTable);
		}

		/// <summary>
		/// Each value is added with its numeric value, and its name is passed through SeparateWords
		/// with "_ " replaced by "-" for the label.
		/// </summary>
		public void AddListItems(Type oEnumeration)
		{
			string sEnumeration;
			var oEnumerations = Enum.GetValues(oEnumeration);
			foreach ( int c in oEnumerations ) {
				sEnumeration = Enum.GetName(oEnumeration, c).SeparateWords().Replace("_ ", "-");
				AddListItem(sEnumeration, c, false, false);
			}
		}

		public void AddListItem(ListItem oItem) { Items.Add(oItem); }
		public void AddListItem(string sText, object oValue, bool bSelected = false, bool bDisabled = false)
		{ AddListItem(_GetItem(sText, oValue, bSelected, bDisabled)); }

		public void InsertListItem(int iItemIndex, string sText, object oValue, bool bSelected = false, bool bDisabled = false)
		{ if ( iItemIndex < 0 || iItemIndex > Count ) return; Items.Insert(iItemIndex, _GetItem(sText, oValue, bSelected, bDisabled)); }
		
		private void SetSelected(ListItem oItem, bool bSelect) { if ( oItem != null ) oItem.Selected = bSelect; }
		private void SetDisabled(ListItem oItem, bool bDisable) { if ( oItem != null ) oItem.Enabled = !bDisable; }
		private void Remove(ListItem oItem) { if ( oItem != null ) Items.Remove(oItem); }

		public void ClearListItems() { Items.Clear(); }
		public void RemoveListItemByText(object oItemText) { Remove(Items.FindByText(oItemText.AsString(""))); }
		public void RemoveListItemByValue(object oItemValue) { Remove(Items.FindByValue(oItemValue.AsString(""))); }
		public void RemoveListItemByIndex(int iItemIndex) { if ( iItemIndex < 0 || iItemIndex >= Count ) return; Items.RemoveAt(iItemIndex); }
		
		/// <summary>
		/// ListItemCollection.FindByText returns the first match, so with duplicate texts only the
		/// first item changes.
		/// </summary>
		public void SelectListItemByText(object oItemText, bool bSelect = true) { SetSelected(Items.FindByText(oItemText.AsString("")), bSelect); }
		public void SelectListItemByValue(object oItemValue, bool bSelect = true)
		{
			// Booleans match values stored as "1" or "0".
			string sItemValue = (oItemValue is bool) ? (((bool)oItemValue) ? "1" : "0") : oItemValue.AsString("");
			SetSelected(Items.FindByValue(sItemValue), bSelect);
		}

		public void SelectListItemByIndex(int iItemIndex, bool bSelect = true) { if ( iItemIndex < 0 || iItemIndex >= Count ) return; Items[iItemIndex].Selected = bSelect; }
		
		public void DisableListItemByText(object oItemText, bool bDisable = true) { SetDisabled(Items.FindByText(oItemText.AsString("")), bDisable); }
		public void DisableListItemByValue(object oItemValue, bool bDisable = true) { SetDisabled(Items.FindByValue(oItemValue.AsString("")), bDisable); }
		public void DisableListItemByIndex(int iItemIndex, bool bDisable = true) { if ( iItemIndex < 0 || iItemIndex >= Count ) return; Items[iItemIndex].Enabled = !bDisable; }

		/// <summary>
		/// NoDisplay writes nothing at all. TextOnly writes the selected texts joined by
		/// TextOnlySeparator, or NullDisplayText when none are selected.
		/// </summary>
		public void Render(TextWriter oWriter)
		{
			if ( NoDisplay ) return;
			
			if ( TextOnly ) {
				bool bWroteItem = false;
				foreach ( ListItem oItem in Items ) {
					if ( oItem.Selected ) {
						oWriter.Write((bWroteItem ? TextOnlySeparator : ""));
						oWriter.Write(oItem.Text.ToHtml());
						bWroteItem = true;
					}
				}
				if ( !bWroteItem ) oWriter.Write(NullDisplayText.ToHtml());
				return;
			}
			
			oWriter.Write("<select");
			AddAttribute(oWriter, "NullDisplayText", null);
			AddAttribute(oWriter, "DisplayID", null);
			AddAttribute(oWriter, "id", _DisplayID);

			// These three attributes are read from the Attributes collection as booleans, with
			// false when absent, before the remaining attributes are written.
			AddAttribute(oWriter, "disabled", Attributes["Disabled"].ToBoolean(false));
			AddAttribute(oWriter, "hidefocus", Attributes["HideFocus"].ToBoolean(false));
			AddAttribute(oWriter, "checked", Attributes["Checked"].ToBoolean(false));
			
			AddAttributes(oWriter);
			oWriter.WriteLine(">");

			foreach ( ListItem oItem in Items ) {
				oWriter.Write("<option");

				// When an item's value is null, the value attribute is omitted.
				if ( !oItem.Value.IsNull() ) oWriter.Write(" value=\"" + oItem.Value.ToHtml() + "\"");
				
				WriteAttributes(oWriter, oItem.Attributes);
				
				// Disabled takes precedence: an item that is both selected and disabled is written
				// only as disabled.
				if ( !oItem.Enabled ) oWriter.Write(" disabled");
				else if ( oItem.Selected ) oWriter.Write(" selected");
				
				oWriter.Write(">" + oItem.Text.ToHtml() + "</option>\n");
			}
			
			oWriter.Write("</select>");
		}

		/// <summary>
		/// Renders into a StringWriter and returns the text, so ToString yields the same markup as
		/// Render(TextWriter).
		/// </summary>
		public string Render()
		{
			var oWriter = new StringWriter();
			Render(oWriter);
			oWriter.Close();
			return oWriter.GetStringBuilder().ToString();
		}

		public override string ToString()
		{
			return Render();
		}
	}
}
