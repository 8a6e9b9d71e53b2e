/*
 * Wraps a control's child content in a 3×3 HTML table. The eight outer cells carry "shadow-…" CSS
 * classes that draw the shadow, and the centre cell holds the content. RenderBeginTag writes
 * everything up to the open centre cell and RenderEndTag closes it and writes the rest, so the two
 * must always be used as a pair around the child content. ParseChildren(false) makes the inner
 * markup render as child controls between the two.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using GALTAVO.Framework.Extensions;

namespace GALTAVO.Framework.WebApps.WebControls {
    [ParseChildren(false)]
    [ToolboxData("<{0}:AlphaShadow ID=\"\" runat=\"server\"></{0}:AlphaShadow>")]
    public sealed class AlphaShadow : WebControlBase {
        /// <summary>
        /// The values cover the eight border cells. There is no centre position because the centre
        /// cell holds the content.
        /// </summary>
        public enum Position { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleRight, BottomLeft, BottomCenter, BottomRight };

        /// <summary>
        /// "Center" and "Middle" are removed before the name is split into words and lowercased, so
        /// TopCenter gives class "shadow-top" and MiddleLeft gives "shadow-left". Spaces between
        /// words become dashes. Non-empty extra attributes are prefixed with a space.
        /// </summary>
        public static string GetRenderedCell(Position oPosition, string sAttributes) { var pos = oPosition.ToString().Replace("Center", "").Replace("Middle", "").SeparateWords(false).ToLower(); var dash = pos.Replace(" ", "-"); var attributes = sAttributes.IfNull(""); attributes = attributes.IsEmpty() ? "" : " "+attributes; return "<td"+attributes+" class=\"shadow-"+dash+"\"><div class=\"shadow-spacer\"></div></td>"; }
        public static string GetRenderedCell(Position oPosition) { return GetRenderedCell(oPosition, null); }

        /// <summary>
        /// Only class, style and align go onto the table; other entries in Attributes are not
        /// written. Empty values are skipped by WriteAttribute.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter oWriter) {
            oWriter.Write("<table");
            WriteAttribute(oWriter, "class", Attributes["class"]);
            WriteAttribute(oWriter, "style", Style.Value);
            WriteAttribute(oWriter, "align", Attributes["align"]);
            oWriter.WriteLine(">");

            oWriter.WriteLine("<tr>");
            oWriter.WriteLine(GetRenderedCell(Position.TopLeft));
            oWriter.WriteLine(GetRenderedCell(Position.TopCenter));
            oWriter.WriteLine(GetRenderedCell(Position.TopRight));
            oWriter.WriteLine("</tr>\n");

            oWriter.WriteLine("<tr>");
            oWriter.WriteLine(GetRenderedCell(Position.MiddleLeft));
            // The centre cell is left open here and closed at the start of RenderEndTag.
            oWriter.Write("<td>");
            }

        public override void RenderEndTag(HtmlTextWriter oWriter) {
            oWriter.WriteLine("</td>");
            oWriter.WriteLine(GetRenderedCell(Position.MiddleRight));
            oWriter.WriteLine("</tr>\n");

            oWriter.WriteLine("<tr>");
            oWriter.WriteLine(GetRenderedCell(Position.BottomLeft));
            oWriter.WriteLine(GetRenderedCell(Position.BottomCenter));
            oWriter.WriteLine(GetRenderedCell(Position.BottomRight));
            oWriter.WriteLine("</tr>");

            oWriter.Write("</table>");
            } // Function RenderEndTag
        }
}
