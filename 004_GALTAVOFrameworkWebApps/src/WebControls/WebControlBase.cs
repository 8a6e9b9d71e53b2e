/*
 * Base classes for controls that write HTML themselves. WebControlBase provides attribute writers
 * in two forms: Write methods output whatever they are given, while Add methods check
 * _AttributeKeys so that a name is written at most once per rendering. That check lets a control
 * add its own attributes before the general Attributes collection without producing duplicates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GALTAVO.Framework.Extensions;

namespace GALTAVO.Framework.WebApps.WebControls {
    /// <summary>
    /// Base for controls that write their own HTML attributes. _AttributeKeys records names already
    /// written so that the Add methods emit each attribute only once per rendering.
    /// </summary>
    public abstract class WebControlBase : WebControl {
        protected List<string> _AttributeKeys = new List<string>();

        /// <summary>
        /// Each rendering writes its attributes anew.
        /// </summary>
        public override void RenderControl(HtmlTextWriter oWriter) { _AttributeKeys.Clear(); base.RenderControl(oWriter); }

        /// <summary>
        /// Kept in ViewState, so it survives postbacks; it is trimmed when read.
        /// </summary>
        [DefaultValue("")]
        [Localizable(true)]
        [Bindable(true)]
        public string DisplayID { get { return ViewState["DisplayID"].AsString("").Trim(); } set { ViewState["DisplayID"] = value; } }
        /// <summary>
        /// Falls back to the control's ID when DisplayID is empty, and to "" when ID is null.
        /// </summary>
        protected string _DisplayID { get { return DisplayID.IfEmpty(ID.IfNull("")); } }

        /// <summary>
        /// Names are trimmed and lowercased and values are trimmed. If either ends up empty,
        /// nothing is written. For (" Title ", " Hi ") the output is ` title="Hi"`, with the value
        /// passed through ToHtml.
        /// </summary>
        public static void WriteAttribute(TextWriter oWriter, string sName, string sValue) { sName = sName.IfNull("").Trim().ToLower(); sValue = sValue.IfNull("").Trim(); if(sName.IsEmpty() || sValue.IsEmpty()) return; oWriter.Write(" "+sName+"=\""+sValue.ToHtml()+"\""); }
        /// <summary>
        /// The name is recorded before the value is checked, so an Add with an empty value writes
        /// nothing but still blocks any later Add of that name.
        /// </summary>
        protected virtual void AddAttribute(TextWriter oWriter, string sName, string sValue) { sName = sName.IfNull("").Trim().ToLower(); if(sName.IsEmpty() || _AttributeKeys.Contains(sName)) return; _AttributeKeys.Add(sName); WriteAttribute(oWriter, sName, sValue); }
        /// <summary>
        /// Writes a bare boolean attribute such as " disabled", and only when bAdd is true.
        /// </summary>
        protected virtual void WriteAttribute(TextWriter oWriter, string sName, bool bAdd) { sName = sName.IfNull("").Trim().ToLower(); if(sName.IsEmpty() || !bAdd) return; oWriter.Write(" "+sName); }
        protected virtual void AddAttribute(TextWriter oWriter, string sName, bool bAdd) { sName = sName.IfNull("").Trim().ToLower(); if(sName.IsEmpty() || _AttributeKeys.Contains(sName)) return; _AttributeKeys.Add(sName); WriteAttribute(oWriter, sName, bAdd); }
        /// <summary>
        /// Does not consult _AttributeKeys, so it can repeat attributes already written through
        /// Add.
        /// </summary>
        protected virtual void WriteAttributes(TextWriter oWriter) { foreach(string k in Attributes.Keys) WriteAttribute(oWriter, k, Attributes[k]); }
        /// <summary>
        /// Entries whose names were already added earlier in this rendering are skipped, so
        /// attributes a control adds first take precedence over the collection.
        /// </summary>
        protected virtual void AddAttributes(TextWriter oWriter) { foreach(string k in Attributes.Keys) AddAttribute(oWriter, k, Attributes[k]); }
        public static void WriteAttributes(TextWriter oWriter, System.Web.UI.AttributeCollection oAttributes) { foreach(string k in oAttributes.Keys) WriteAttribute(oWriter, k, oAttributes[k]); }
    }
}
