/*
 * Base for form controls that adds a Value and a NullDisplayText, both kept in ViewState, and a
 * text-only mode. In that mode _IsTextOnly writes the encoded text in place of the control's
 * normal markup.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GALTAVO.Framework.Extensions;

namespace GALTAVO.Framework.WebApps.WebControls {
    public abstract class WebFormControlBase : WebControlBase {
        /// <summary>
        /// Unlike Value, this flag is a plain field, not ViewState, so it survives a postback only
        /// if it is set again, for example from markup.
        /// </summary>
        protected bool _TextOnly = false;
        public bool TextOnly { get { return _TextOnly; } set { _TextOnly = value; } }

        [DefaultValue("")]
        [Bindable(true)]
        [Localizable(true)]
        public string Value { get { return ViewState["Value"].AsString(""); } set { ViewState["Value"] = value; } }

        [Localizable(true)]
        [DefaultValue("")]
        [Bindable(true)]
        public string NullDisplayText { get { return ViewState["NullDisplayText"].AsString(""); } set { ViewState["NullDisplayText"] = value; } }
        
        /// <summary>
        /// In text-only mode this writes Value, or NullDisplayText when Value is empty (empty Value
        /// with "n/a" writes "n/a"), and returns true so the caller can stop rendering. Otherwise
        /// it writes nothing and returns false.
        /// </summary>
        protected bool _IsTextOnly(HtmlTextWriter oWriter) { if(TextOnly) oWriter.Write(Value.IfEmpty(NullDisplayText).ToHtml()); return TextOnly; }
    }
}
