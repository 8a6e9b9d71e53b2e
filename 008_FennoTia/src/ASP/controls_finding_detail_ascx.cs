/*
 * Builds the server-side control tree of a finding detail editor: an outer container with an
 * options bar, description and recommendation lists, a footer, a value row with A, B and C pills,
 * read-only and editable text panes in a form, an attachment header, the project line and Cancel
 * and Save buttons, then three popup menus. FrameworkInitialize runs __BuildControlTree, which
 * calls nested builders in markup order; each creates its control, stores the addressable ones in
 * inherited fields and appends literal HTML children. Each __BuildControl method also reports its
 * control to an optional tracing helper found by reflection, which does nothing when absent.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using GALTAVO.Framework.Extensions;
    using GALTAVO.Framework.Utilities;
    using GALTAVO.Framework.WebApps;
    using GALTAVO.Framework.WebApps.IO;
    using GALTAVO.Framework.WebApps.WebControls;
    using FennoTia.Common;

    
    /// <summary>
    /// The fields this class fills, such as DetailContainer and EditableFindingDescription, are not
    /// declared in it and come from Controls_Finding_Detail, so that base type can work with the
    /// built controls once FrameworkInitialize has run.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class controls_finding_detail_ascx : Controls_Finding_Detail {
        
        /// <summary>
        /// Static, so one value is shared by every instance in the application domain; the
        /// constructor sets it on the first construction and leaves it set afterwards.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Runs for each instance before FrameworkInitialize builds the children;
        /// DebuggerNonUserCode makes the debugger step over it, as it does for each builder below.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public controls_finding_detail_ascx() {
            // Ties this instance to the ~/Controls/Finding_Detail.ascx markup path; ASP.NET
            // derives the control's template source directory from this value and uses it as the
            // base when resolving relative URLs for the control.
            this.AppRelativeVirtualPath = "~/Controls/Finding_Detail.ascx";
            // Only the first construction changes the flag; the test keeps later constructions
            // from writing the static field again.
            if ((global::ASP.controls_finding_detail_ascx.__initialized == false)) {
                global::ASP.controls_finding_detail_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Whitespace-only literal of four CR LF pairs that becomes the first child of
        /// DetailContainer, keeping the rendered line breaks ahead of the options bar.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control2() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            // A fresh five-element array on every call: slot 0 holds the control, slot 1 is never
            // set and stays null, slots 2 and 3 are fixed integers passed through unchanged, and
            // slot 4 is true here as in each LiteralControl builder and false in each element
            // builder.
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 212;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Looks up a public static method on the PageInspector tracing helpers type by name.
        /// Type.GetType with throwOnError false returns null instead of throwing when that assembly
        /// cannot be loaded, and this method then returns null as well, so a missing helper
        /// switches tracing off rather than breaking construction of the control.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // The third argument false makes the name match case-sensitively; the full
            // assembly-qualified name has to match for the lookup to find anything.
            var helperType = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if (helperType != null) {
                // GetMethod returns null when no public method has this name, which SetTraceData
                // treats the same way as a missing type.
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Resolved once, when the class's static fields initialise, and shared by every instance;
        /// a null here disables all tracing calls for the life of the application domain.
        /// </summary>
        private static global::System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        /// <summary>
        /// Forwards a builder's parameter array to the tracing helper. The null guard turns each of
        /// the many calls in this class into a no-op when the helper was not found.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            if (__PageInspector_SetTraceDataMethod != null) {
                // Static invocation with a null target; MethodInfo.Invoke spreads the array over
                // the method's parameters, so the helper must take exactly five arguments or
                // Invoke throws TargetParameterCountException. An exception thrown by the helper
                // arrives wrapped in TargetInvocationException and would stop the control tree
                // from being built.
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Opens the options bar: a full-width table row whose first cell shows Quick Insert
        /// Options For followed by an empty span with id Detail:Options:Prefix, then opens the
        /// DetailOptionsSort cell. The td and tr stay open; __BuildControl__control5 and
        /// __BuildControl__control6 close them, so these three literals must be edited together to
        /// keep the HTML balanced.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control3() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"l10 r10 full-width c9cf nowrap f12" +
                    "\">Quick Insert Options For <span id=\"Detail:Options:Prefix\"></span></td>\r\n\r\n<" +
                    "td id=\"DetailOptionsSort\" class=\"l10 r10\">");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 307;
            __parameters[3] = 214;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Sort icon placed inside the still-open DetailOptionsSort cell; clicking it runs
        /// ListSortFindingOptions with the DOM event. It gets no ID and no field, so server code
        /// reaches it only through its parent's Controls collection.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control4() {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            // ApplyStyleSheetSkin runs before any attribute is set, so a skin from the page's
            // StyleSheetTheme supplies defaults and the explicit src, class, onclick and title
            // below take precedence over them.
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Sort.png");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"edit-icon");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", @"ListSortFindingOptions( event );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", @"Sort options");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 521;
            __parameters[3] = 153;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Closes the sort cell and opens the next cell of the options row, into which
        /// __BuildControlDetailOptionsIcon inserts the add icon.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control5() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"l10 r10\">");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 674;
            __parameters[3] = 29;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Add new option icon, whose onclick calls ListItemEdit with the prefix Detail,
        /// an empty string and null; Detail is the same prefix passed to the other client handlers
        /// in this control. Unlike the sort icon it gets an ID and is stored in DetailOptionsIcon.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControlDetailOptionsIcon() {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            // The field is assigned before the ID and attributes are set; since it refers to the
            // same object, code reading the field after this method returns sees the fully
            // configured control.
            this.DetailOptionsIcon = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "DetailOptionsIcon";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Add.png");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"edit-icon");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", @"ListItemEdit( 'Detail', '', null );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", @"Add new option");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 703;
            __parameters[3] = 180;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Closes the add-icon cell, the row and the options table that __BuildControl__control3
        /// opened.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control6() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n</tr>\r\n</table>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 883;
            __parameters[3] = 26;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Assembles the options bar div DetailOptionsControls from five children in fixed order:
        /// opening table literal, sort icon, cell separator, add icon, closing literal. Reordering
        /// these calls would produce mis-nested HTML, because each literal carries only half of its
        /// tag pairs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailOptionsControls() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailOptionsControls = @__ctrl;
            @__ctrl.ID = "DetailOptionsControls";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-options-controls");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control3();
            // AddParsedSubObject on an HtmlGenericControl appends the child to its Controls
            // collection, and children render in the order they were added.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl3;
            __ctrl3 = this.__BuildControl__control4();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control5();
            __parser.AddParsedSubObject(__ctrl4);
            global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl5;
            __ctrl5 = this.__BuildControlDetailOptionsIcon();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control6();
            __parser.AddParsedSubObject(__ctrl6);
            // Element builders report themselves after adding their children, so the trace helper
            // receives each child before its parent.
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 220;
            __parameters[3] = 695;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Line-break spacer rendered between the options bar and the description list container.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control7() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 915;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Three empty divs for the description list: DetailDescriptionBounds,
        /// DetailDescriptionList and DetailDescriptionIndicator, with classes list-bounds,
        /// list-container and list-indicator. Being plain HTML, their ids render verbatim and no
        /// server field refers to them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control8() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"DetailDescriptionBounds\" class=\"list-bounds\"></div>\r\n\r\n<div id=\"DetailD" +
                    "escriptionList\" class=\"list-container\"></div>\r\n\r\n<div id=\"DetailDescriptionIn" +
                    "dicator\" class=\"list-indicator\"></div>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1008;
            __parameters[3] = 203;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Wraps the description list literal in a server div with ID DetailDescriptionContainer
        /// and class container-detail-options, kept in the DetailDescriptionContainer field. The
        /// recommendation container uses the same class, so both share styling.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailDescriptionContainer() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailDescriptionContainer = @__ctrl;
            @__ctrl.ID = "DetailDescriptionContainer";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-detail-options");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control8();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 923;
            __parameters[3] = 294;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between the description and recommendation containers.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control9() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1217;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Recommendation counterpart of the description list markup, with the same bounds, list
        /// and indicator layout and Recommendation in place of Description in each id.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control10() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"DetailRecommendationBounds\" class=\"list-bounds\"></div>\r\n\r\n<div id=\"D" +
                    "etailRecommendationList\" class=\"list-container\"></div>\r\n\r\n<div id=\"DetailReco" +
                    "mmendationIndicator\" class=\"list-indicator\"></div>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1313;
            __parameters[3] = 212;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Built exactly like __BuildControlDetailDescriptionContainer; only the ID, the field it
        /// fills and the literal it wraps differ.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailRecommendationContainer() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailRecommendationContainer = @__ctrl;
            @__ctrl.ID = "DetailRecommendationContainer";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-detail-options");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control10();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1225;
            __parameters[3] = 306;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer before the footer.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control11() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1531;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server div DetailFooter with class container-footer, held in the DetailFooter field. It
        /// is given no children, so it renders empty unless content is added to it later.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailFooter() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailFooter = @__ctrl;
            @__ctrl.ID = "DetailFooter";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-footer");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1539;
            __parameters[3] = 69;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between the footer and the value controls row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control12() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1608;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Opens the value controls layout: an outer table cell, a div of class edit-half-width,
        /// then nested tables whose innermost first cell receives the Finding label. All of these
        /// stay open; __BuildControl__control21, __BuildControl__control23 and
        /// __BuildControl__control31 close them in stages.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control13() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"nowrap\">\r\n\r\n<div class" +
                    "=\"edit-half-width\">\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"" +
                    "full-width\">\r\n\r\n<table>\r\n<tr>\r\n<td>");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1699;
            __parameters[3] = 198;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Inner text of the Finding label pill, placed inside the DetailControlDescription div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control14() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("<div class=\"edit-pill-inner\">Finding</div>");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1947;
            __parameters[3] = 42;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server div DetailControlDescription holding the Finding label; no class attribute is set
        /// on it, unlike the A, B and C pills that follow.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailControlDescription() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailControlDescription = @__ctrl;
            @__ctrl.ID = "DetailControlDescription";
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control14();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1897;
            __parameters[3] = 98;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Ends the label cell and opens the cell for pill A with class l10; the B and C cells
        /// after it use l5 instead.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control15() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"l10\">");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1995;
            __parameters[3] = 25;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Inner text A for the first pill.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control16() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("<div class=\"edit-pill-inner\">A</div>");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2085;
            __parameters[3] = 36;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Pill A: server div DetailControl_A with class edit-pill-a-off, stored in the
        /// DetailControl_A field. The -off class is only the state it first renders in; nothing in
        /// this method changes it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailControl_A() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailControl_A = @__ctrl;
            @__ctrl.ID = "DetailControl_A";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-pill-a-off");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control16();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2020;
            __parameters[3] = 107;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes pill A's cell and opens pill B's cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control17() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"l5\">");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2127;
            __parameters[3] = 24;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Inner text B for the second pill.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control18() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("<div class=\"edit-pill-inner\">B</div>");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2216;
            __parameters[3] = 36;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Pill B, built like pill A but with ID DetailControl_B and starting class
        /// edit-pill-b-off.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailControl_B() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailControl_B = @__ctrl;
            @__ctrl.ID = "DetailControl_B";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-pill-b-off");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control18();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2151;
            __parameters[3] = 107;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Same separator text as __BuildControl__control17, here placed between pills B and C.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control19() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"l5\">");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2258;
            __parameters[3] = 24;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Inner text C for the third pill.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control20() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("<div class=\"edit-pill-inner\">C</div>");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2347;
            __parameters[3] = 36;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Pill C, third of the matching pill builders, with ID DetailControl_C and starting class
        /// edit-pill-c-off.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailControl_C() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailControl_C = @__ctrl;
            @__ctrl.ID = "DetailControl_C";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-pill-c-off");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control20();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2282;
            __parameters[3] = 107;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Closes pill C's cell, the pill row, the pill table and the full-width cell opened in
        /// __BuildControl__control13, leaving that table's row open for the clear cell that comes
        /// next.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control21() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n</tr>\r\n</table>\r\n\r\n</td>\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2389;
            __parameters[3] = 33;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Clear button for the description side, as plain HTML whose onclick calls EditClear with
        /// Detail and Description. It starts with class edit-pill-clear-on and has no id, so server
        /// code addresses it only through its parent cell DetailClearDescription.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control22() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n<div title=\"Clear finding description\" class=\"hand edit-pill-clear-on\" onclick=\"E" +
                    "ditClear( \'Detail\', \'Description\' );\">\r\n<div class=\"edit-pill-inner\">Clear</div>" +
                    "\r\n</div>\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2493;
            __parameters[3] = 173;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server table cell DetailClearDescription with classes align-right l20, wrapping the
        /// description clear button; the field gives server code a handle on the whole cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlDetailClearDescription() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            // The td tag makes this render as a table cell, so it has to land inside an open tr,
            // which the preceding literal leaves open.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            this.DetailClearDescription = @__ctrl;
            @__ctrl.ID = "DetailClearDescription";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "align-right l20");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control22();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2422;
            __parameters[3] = 249;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the description half (row, table and edit-half-width div), inserts the
        /// edit-control-divider, and opens the recommendation half with a new edit-half-width div,
        /// table, row and an r10 cell for the Recommendation label.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control23() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n</tr>\r\n</table>\r\n\r\n</div><div class=\"edit-control-divider\"></div><div class=\"ed" +
                    "it-half-width\">\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"r10\"" +
                    ">");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2671;
            __parameters[3] = 162;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Inner text of the Recommendation label pill.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control24() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("<div class=\"edit-pill-inner\">Recommendation</div>");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2886;
            __parameters[3] = 49;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server div DetailControlRecommendation holding the Recommendation label; like
        /// DetailControlDescription it has no class attribute.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailControlRecommendation() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailControlRecommendation = @__ctrl;
            @__ctrl.ID = "DetailControlRecommendation";
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control24();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2833;
            __parameters[3] = 108;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Only closes the label cell; the next sibling is itself a server td, DetailNumberControl,
        /// so no opening tag is needed here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control25() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2941;
            __parameters[3] = 7;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// First child of DetailNumberControl: a right-aligned table whose first cell holds the
        /// Clear finding recommendation button, calling EditClear with Detail and Recommendation,
        /// then an open l10 cell for the variable icon. __BuildControl__control30 closes this
        /// table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control26() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"align-right\">\r\n<tr>\r\n<td>\r\n<div title=\"Clear finding recommend" +
                    "ation\" class=\"hand edit-pill-clear-on\" onclick=\"EditClear( \'Detail\', \'Recommenda" +
                    "tion\' );\">\r\n<div class=\"edit-pill-inner\">Clear</div>\r\n</div>\r\n\r\n</td>\r\n\r\n<td c" +
                    "lass=\"l10\">");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3004;
            __parameters[3] = 249;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Variable insertion icon; onclick calls EditToolMenu with Detail and Code. Its DisplayID
        /// Detail:Icon:Code follows the same colon-separated naming as the literal ids in this
        /// control, and it is not stored in a field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control27() {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
            ((global::GALTAVO.Framework.WebApps.WebControls.WebControlBase)(@__ctrl)).DisplayID = "Detail:Icon:Code";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Variable.png");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"edit-icon");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", @"EditToolMenu( 'Detail', 'Code' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", @"Insert substitution variable at cursor");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3253;
            __parameters[3] = 213;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Separator between the variable and number icon cells, with the same text as
        /// __BuildControl__control15.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control28() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"l10\">");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3466;
            __parameters[3] = 25;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Number insertion icon, built like the variable icon but with DisplayID
        /// Detail:Icon:Number, image Edit_Number.png and Number as the second argument to
        /// EditToolMenu.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control29() {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
            ((global::GALTAVO.Framework.WebApps.WebControls.WebControlBase)(@__ctrl)).DisplayID = "Detail:Icon:Number";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Number.png");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"edit-icon");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", @"EditToolMenu( 'Detail', 'Number' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", @"Insert numeric text at cursor");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3491;
            __parameters[3] = 206;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the icon table opened in __BuildControl__control26.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control30() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n</tr>\r\n</table>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3697;
            __parameters[3] = 26;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server cell DetailNumberControl with class l10, holding the recommendation clear button
        /// and both insertion icons. Its children must stay in this order: open table, variable
        /// icon, separator, number icon, close table. On this side the clear button sits inside the
        /// icon cell, whereas the description side gives it a cell of its own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlDetailNumberControl() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            this.DetailNumberControl = @__ctrl;
            @__ctrl.ID = "DetailNumberControl";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l10");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control26();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl3;
            __ctrl3 = this.__BuildControl__control27();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control28();
            __parser.AddParsedSubObject(__ctrl4);
            global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl5;
            __ctrl5 = this.__BuildControl__control29();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control30();
            __parser.AddParsedSubObject(__ctrl6);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 2948;
            __parameters[3] = 780;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes everything still open from __BuildControl__control13 and
        /// __BuildControl__control23: the recommendation half's row, table and div, then the outer
        /// cell, row and table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control31() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n</tr>\r\n</table>\r\n\r\n</div>\r\n\r\n</td>\r\n</tr>\r\n</table>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3728;
            __parameters[3] = 57;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds DetailValueControls, the row of labels, A, B and C pills, clear buttons and
        /// insertion icons. Its children alternate literal HTML and server controls, and the
        /// literals split tags across calls, so the call sequence is part of the markup's
        /// structure; inserting, dropping or moving one call shifts where tags open and close.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailValueControls() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailValueControls = @__ctrl;
            @__ctrl.ID = "DetailValueControls";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-value-controls");
            // The opening literal comes first because the Finding label div must be placed inside
            // the innermost cell it opens.
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control13();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlDetailControlDescription();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control15();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl5;
            __ctrl5 = this.__BuildControlDetailControl_A();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control17();
            __parser.AddParsedSubObject(__ctrl6);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl7;
            __ctrl7 = this.__BuildControlDetailControl_B();
            __parser.AddParsedSubObject(__ctrl7);
            global::System.Web.UI.LiteralControl __ctrl8;
            __ctrl8 = this.__BuildControl__control19();
            __parser.AddParsedSubObject(__ctrl8);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl9;
            __ctrl9 = this.__BuildControlDetailControl_C();
            __parser.AddParsedSubObject(__ctrl9);
            global::System.Web.UI.LiteralControl __ctrl10;
            __ctrl10 = this.__BuildControl__control21();
            __parser.AddParsedSubObject(__ctrl10);
            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl11;
            __ctrl11 = this.__BuildControlDetailClearDescription();
            __parser.AddParsedSubObject(__ctrl11);
            global::System.Web.UI.LiteralControl __ctrl12;
            __ctrl12 = this.__BuildControl__control23();
            __parser.AddParsedSubObject(__ctrl12);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl13;
            __ctrl13 = this.__BuildControlDetailControlRecommendation();
            __parser.AddParsedSubObject(__ctrl13);
            global::System.Web.UI.LiteralControl __ctrl14;
            __ctrl14 = this.__BuildControl__control25();
            __parser.AddParsedSubObject(__ctrl14);
            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl15;
            __ctrl15 = this.__BuildControlDetailNumberControl();
            __parser.AddParsedSubObject(__ctrl15);
            global::System.Web.UI.LiteralControl __ctrl16;
            __ctrl16 = this.__BuildControl__control31();
            __parser.AddParsedSubObject(__ctrl16);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 1616;
            __parameters[3] = 2175;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between the value controls row and the DetailValue area.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control32() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3791;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Leading line breaks inside DetailValue, before the read-only pane group.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control33() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3865;
            __parameters[3] = 4;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Two read-only panes, Readonly:Finding:Description on the left and
        /// Readonly:Finding:Recommendation on the right, both with class select-element and a
        /// custom scrollable attribute of 1, the same attribute the editable text areas carry.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control34() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"Readonly:Finding:Description\" class=\"edit-read-left select-element\" sc" +
                    "rollable=\"1\"></div>\r\n<div id=\"Readonly:Finding:Recommendation\" class=\"edit-read-r" +
                    "ight select-element\" scrollable=\"1\"></div>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3909;
            __parameters[3] = 210;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server div DetailReadonly wrapping the two read-only panes, stored alongside
        /// DetailEditable so server code has a handle on each pane group.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailReadonly() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailReadonly = @__ctrl;
            @__ctrl.ID = "DetailReadonly";
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control34();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3869;
            __parameters[3] = 256;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between the read-only and editable groups.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control35() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 4125;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Leading line breaks inside DetailEditable, before the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control36() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 4173;
            __parameters[3] = 4;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Opens the left editing container Detail:Container:Description with a virtual text div
        /// carrying classes hide and no-events and a nested caret pair,
        /// Detail:Caret:Outer:Description and Detail:Caret:Inner:Description. The container stays
        /// open so the description text area lands inside it; __BuildControl__control39 closes it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control38() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"Detail:Container:Description\" class=\"container-edit-value-left\">\r\n<" +
                    "div id=\"Detail:Virtual:Description\" class=\"edit-text-finding no-events hide\"></div" +
                    ">\r\n<div id=\"Detail:Caret:Outer:Description\" class=\"edit-caret-right\"><div id=\"De" +
                    "tail:Caret:Inner:Description\" class=\"position-absolute\"></div></div>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 4231;
            __parameters[3] = 314;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Editable description text area, stored in EditableFindingDescription with DisplayID
        /// Editable:Finding:Description and spellcheck on. Focus, blur, scroll, paste and drop
        /// handlers all pass Detail and Description; EditTransferText gets false for paste and true
        /// for drop. onfocusout calls EditFocusOut with no arguments, and mouse-up passes only the
        /// event.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageTextArea __BuildControlEditableFindingDescription() {
            global::GALTAVO.Framework.WebApps.WebControls.PageTextArea @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageTextArea();
            // Assigned before configuration, like every stored control in this class, so code
            // reading the field after FrameworkInitialize sees the finished text area.
            this.EditableFindingDescription = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "EditableFindingDescription";
            ((global::GALTAVO.Framework.WebApps.WebControls.WebControlBase)(@__ctrl)).DisplayID = "Editable:Finding:Description";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-text-finding");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("spellcheck", "true");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onfocusout", "EditFocusOut();");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onfocus", "EditFocus( \'Detail\', \'Description\' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onblur", "EditBlur( \'Detail\', \'Description\' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onmouseup", "EditMouse( event );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onscroll", "EditScroll( \'Detail\', \'Description\' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onpaste", "EditTransferText( event, \'Detail\', \'Description\', false );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ondrop", "EditTransferText( event, \'Detail\', \'Description\', true );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("scrollable", "1");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 4545;
            __parameters[3] = 509;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the description container and opens the recommendation container with its own
        /// virtual text div and caret pair, left open for the recommendation text area.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control39() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n</div>\r\n\r\n<div id=\"Detail:Container:Recommendation\" class=\"container-edit-value" +
                    "-right\">\r\n<div id=\"Detail:Virtual:Recommendation\" class=\"edit-text-finding no-even" +
                    "ts hide\"></div>\r\n<div id=\"Detail:Caret:Outer:Recommendation\" class=\"edit-caret-righ" +
                    "t\"><div id=\"Detail:Caret:Inner:Recommendation\" class=\"position-absolute\"></div></div>\r" +
                    "\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 5054;
            __parameters[3] = 335;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Recommendation text area, matching the description one in every attribute and handler
        /// except that each prefixed handler passes Recommendation and its ID, field and DisplayID
        /// name Recommendation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageTextArea __BuildControlEditableFindingRecommendation() {
            global::GALTAVO.Framework.WebApps.WebControls.PageTextArea @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageTextArea();
            this.EditableFindingRecommendation = @__ctrl;
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
            ((global::System.Web.UI.Control)(@__ctrl)).ID = "EditableFindingRecommendation";
            ((global::GALTAVO.Framework.WebApps.WebControls.WebControlBase)(@__ctrl)).DisplayID = "Editable:Finding:Recommendation";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-text-finding");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("spellcheck", "true");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onfocusout", "EditFocusOut();");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onfocus", "EditFocus( \'Detail\', \'Recommendation\' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onblur", "EditBlur( \'Detail\', \'Recommendation\' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onmouseup", "EditMouse( event );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onscroll", "EditScroll( \'Detail\', \'Recommendation\' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onpaste", "EditTransferText( event, \'Detail\', \'Recommendation\', false );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ondrop", "EditTransferText( event, \'Detail\', \'Recommendation\', true );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("scrollable", "1");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 5389;
            __parameters[3] = 529;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the recommendation container and adds four hidden inputs,
        /// Hidden:Finding:ProjectId, TileId, FindingId and TypeCode, as plain HTML, so no server
        /// field refers to them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control40() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n</div>\r\n\r\n\r\n\r\n<input id=\"Hidden:Finding:ProjectId\"\ttype=\"hidden\" />\r\n<input id=\"H" +
                    "idden:Finding:TileId\"\ttype=\"hidden\" />\r\n<input id=\"Hidden:Finding:FindingId\"\tty" +
                    "pe=\"hidden\" />\r\n<input id=\"Hidden:Finding:TypeCode\"\ttype=\"hidden\" />\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 5918;
            __parameters[3] = 234;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Builds the form named Finding:Edit:Form holding both editing containers, the two text
        /// areas and the hidden inputs; the form itself is not stored in a field. It is numbered
        /// control37 yet called after control36 and wraps control38 to control40, so these builder
        /// numbers do not follow call order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageForm __BuildControl__control37() {
            global::GALTAVO.Framework.WebApps.WebControls.PageForm @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageForm();
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "Finding:Edit:Form");
            // Five children in fixed order: opening description container, description text area,
            // container switch, recommendation text area, closing literal with the hidden inputs.
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control38();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::GALTAVO.Framework.WebApps.WebControls.PageTextArea __ctrl3;
            __ctrl3 = this.__BuildControlEditableFindingDescription();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control39();
            __parser.AddParsedSubObject(__ctrl4);
            global::GALTAVO.Framework.WebApps.WebControls.PageTextArea __ctrl5;
            __ctrl5 = this.__BuildControlEditableFindingRecommendation();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control40();
            __parser.AddParsedSubObject(__ctrl6);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 4177;
            __parameters[3] = 1990;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Trailing line breaks inside DetailEditable after the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control41() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 6167;
            __parameters[3] = 4;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Server div DetailEditable wrapping the form, stored so server code can address the whole
        /// editing group as one element.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailEditable() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailEditable = @__ctrl;
            @__ctrl.ID = "DetailEditable";
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control36();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::GALTAVO.Framework.WebApps.WebControls.PageForm __ctrl3;
            __ctrl3 = this.__BuildControl__control37();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control41();
            __parser.AddParsedSubObject(__ctrl4);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 4133;
            __parameters[3] = 2044;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Plain divider div Detail:Divider with class edit-divider, the last child of DetailValue.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control42() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n<div id=\"Detail:Divider\" class=\"edit-divider\"></div>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 6177;
            __parameters[3] = 64;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Builds DetailValue with class container-edit-value, in order: spacer, DetailReadonly,
        /// spacer, DetailEditable, divider. The read-only group therefore precedes the editable
        /// group in the rendered HTML.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailValue() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailValue = @__ctrl;
            @__ctrl.ID = "DetailValue";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-value");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control33();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlDetailReadonly();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control35();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl5;
            __ctrl5 = this.__BuildControlDetailEditable();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control42();
            __parser.AddParsedSubObject(__ctrl6);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 3799;
            __parameters[3] = 2448;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between DetailValue and the header.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control43() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 6247;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Opens the header: a fixed-layout table whose first cell holds empty spans
        /// Display:Finding:Category, Display:Finding:Tile and Display:Finding:Status separated by a
        /// single and a double colon, then a w150 cell with a right-aligned toolbar. It stops
        /// inside the first cell of the Display:Finding:AttachmentCount table, where the
        /// attachments image is placed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control44() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height table-fixed\">\r\n<tr>\r\n<td class=\"full-widt" +
                    "h l10 nowrap overflow-hide ellipsis\">\r\n\r\n<span id=\"Display:Finding:Category\" cla" +
                    "ss=\"cff9 bold f14 select-element\"></span>\r\n<span class=\"c9cf f13\"> : </span>\r\n<spa" +
                    "n id=\"Display:Finding:Tile\" class=\"cfff bold f14 select-element\"></span>\r\n<span cla" +
                    "ss=\"c9cf f13\"> :: </span>\r\n<span id=\"Display:Finding:Status\" class=\"f14\"></span>\r\n" +
                    "\r\n</td>\r\n\r\n<td class=\"w150\">\r\n\r\n<table class=\"align-right\">\r\n<tr>\r\n<td class=\"" +
                    "r5\">\r\n\r\n<div class=\"edit-toolbar hand\">\r\n\r\n<table id=\"Display:Finding:Attachme" +
                    "ntCount\">\r\n<tr>\r\n<td>");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 6323;
            __parameters[3] = 586;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Attachments toolbar image with class edit-tool and no click handler of its own; it sits
        /// in the toolbar div whose classes include hand.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control45() {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Toolbar_Attachments.png");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"edit-tool");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 6909;
            __parameters[3] = 99;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the image cell and adds a count pill whose inner div Display:Finding:ItemCount:@
        /// starts with the text 0, then leaves the row open for DetailAttachCountAdd.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control46() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"r5\"><div class=\"edit-pill-all-on\"><div id=\"Display:Fin" +
                    "ding:ItemCount:@\" class=\"edit-pill-cutout\">0</div></div></td>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7008;
            __parameters[3] = 139;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Add attachment icon; onclick calls AttachmentImportOpen with the event and the Detail
        /// prefix.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control47() {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            ((global::System.Web.UI.Control)(@__ctrl)).ApplyStyleSheetSkin(this.Page);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Add.png");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"edit-icon");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", @"AttachmentImportOpen( event, 'Detail' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", @"Add new finding attachment");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7206;
            __parameters[3] = 174;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server cell DetailAttachCountAdd with classes l5 r5 wrapping the add attachment icon,
        /// giving server code a handle on the add control separate from the count.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlDetailAttachCountAdd() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            this.DetailAttachCountAdd = @__ctrl;
            @__ctrl.ID = "DetailAttachCountAdd";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l5 r5");
            global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl2;
            __ctrl2 = this.__BuildControl__control47();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7147;
            __parameters[3] = 238;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Closes the attachment count table, the toolbar div and its cell, the right-aligned
        /// table, the w150 cell and the header table opened in __BuildControl__control44.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control48() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n</tr>\r\n</table>\r\n\r\n</div>\r\n\r\n</td>\r\n</tr>\r\n</table>\r\n\r\n</td>\r\n</tr>\r\n" +
                    "</table>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7385;
            __parameters[3] = 83;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Builds DetailHeader with class container-edit-header from the opening literal,
        /// attachments image, count pill, add cell and closing literal. In the outer container it
        /// is added after DetailValue, so in the rendered HTML the header follows the text panes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailHeader() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailHeader = @__ctrl;
            @__ctrl.ID = "DetailHeader";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-header");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control44();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl3;
            __ctrl3 = this.__BuildControl__control45();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control46();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl5;
            __ctrl5 = this.__BuildControlDetailAttachCountAdd();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control48();
            __parser.AddParsedSubObject(__ctrl6);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 6255;
            __parameters[3] = 1219;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between the header and the project line.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control49() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7474;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Opens a fixed-layout table whose single centered cell, with ellipsis overflow, holds the
        /// project line; __BuildControl__control54 closes it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control50() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height table-fixed\">\r\n<tr>\r\n<td class=\"full-widt" +
                    "h center l30 r30 nowrap overflow-hide ellipsis\">\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7552;
            __parameters[3] = 134;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server span DetailProjectName with classes cfff bold f14 select-element, stored in a
        /// field; no text is set here, so it renders empty until something fills it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailProjectName() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
            this.DetailProjectName = @__ctrl;
            @__ctrl.ID = "DetailProjectName";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "cfff bold f14 select-element");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7686;
            __parameters[3] = 83;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Line breaks between the project name and the client container.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control51() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7769;
            __parameters[3] = 4;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Opening dimmed bracket before the client span.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control52() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<span class=\"dim\">[</span>\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7844;
            __parameters[3] = 32;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server span DetailProjectClient with classes c9cf hand and title Client information,
        /// empty here. A right-click runs CommonClientPopup with the event, the span itself and
        /// Detail; it has no click handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailProjectClient() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
            this.DetailProjectClient = @__ctrl;
            @__ctrl.ID = "DetailProjectClient";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "c9cf hand");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("oncontextmenu", "CommonClientPopup( event, this, 'Detail' );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Client information");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7876;
            __parameters[3] = 153;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closing dimmed bracket after the client span.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control53() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n<span class=\"dim\">]</span>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8029;
            __parameters[3] = 32;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Server span DetailProjectClientContainer wrapping both brackets and the client span, so
        /// one element covers the whole bracketed client part.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailProjectClientContainer() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
            this.DetailProjectClientContainer = @__ctrl;
            @__ctrl.ID = "DetailProjectClientContainer";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l10 f12");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control52();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlDetailProjectClient();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control53();
            __parser.AddParsedSubObject(__ctrl4);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7773;
            __parameters[3] = 295;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the project cell, row and table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control54() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n</td>\r\n</tr>\r\n</table>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8068;
            __parameters[3] = 30;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Builds DetailProject with class container-edit-project: opening literal, name span,
        /// spacer, client container, closing literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailProject() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailProject = @__ctrl;
            @__ctrl.ID = "DetailProject";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-project");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control50();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlDetailProjectName();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control51();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl5;
            __ctrl5 = this.__BuildControlDetailProjectClientContainer();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control54();
            __parser.AddParsedSubObject(__ctrl6);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 7482;
            __parameters[3] = 622;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer before the button bar.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control55() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8104;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Centered two-button bar, entirely plain HTML: Cancel runs EditClose with Detail and Save
        /// runs DetailSave. The Save cell has id Detail:Button:Save and Cancel's inner div has id
        /// Detail:Button:Cancel, so client script can look up each by id.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control56() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div>\r\n\r\n<table class=\"align-center\">\r\n<tr>\r\n<td class=\"l10 r10\"><div cl" +
                    "ass=\"filter filter-cancel\" onclick=\"EditClose( \'Detail\' );\"><div id=\"Detail:Butt" +
                    "on:Cancel\" class=\"filter-inner\">Cancel</div></div></td>\r\n\r\n<td id=\"Detail:Button:S" +
                    "ave\" class=\"l10 r10\"><div class=\"filter filter-completed\" onclick=\"DetailSave();\" t" +
                    "itle=\"Save finding\"><div class=\"filter-inner\">Save</div></div></td>\r\n</tr>\r\n</table>" +
                    "\r\n\r\n</div>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8182;
            __parameters[3] = 419;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server div DetailButtons with class container-edit-buttons wrapping the button bar
        /// literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailButtons() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailButtons = @__ctrl;
            @__ctrl.ID = "DetailButtons";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-buttons");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control56();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8112;
            __parameters[3] = 495;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Trailing spacer inside DetailContainer, after the buttons.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control57() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8607;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the outer DetailContainer div with class container-edit, a custom fixed attribute
        /// of 1 and CommonNoDrag on touchmove. Its nineteen children are whitespace literals
        /// alternating with nine sections: options bar, description list, recommendation list,
        /// footer, value controls, value panes, header, project line and buttons, rendered in
        /// exactly this call order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlDetailContainer() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DetailContainer = @__ctrl;
            @__ctrl.ID = "DetailContainer";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ontouchmove", "CommonNoDrag( event );");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("fixed", "1");
            // Each section builder is preceded by one spacer literal, and one more follows the
            // buttons, giving ten literals around the nine sections.
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control2();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlDetailOptionsControls();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control7();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl5;
            __ctrl5 = this.__BuildControlDetailDescriptionContainer();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control9();
            __parser.AddParsedSubObject(__ctrl6);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl7;
            __ctrl7 = this.__BuildControlDetailRecommendationContainer();
            __parser.AddParsedSubObject(__ctrl7);
            global::System.Web.UI.LiteralControl __ctrl8;
            __ctrl8 = this.__BuildControl__control11();
            __parser.AddParsedSubObject(__ctrl8);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl9;
            __ctrl9 = this.__BuildControlDetailFooter();
            __parser.AddParsedSubObject(__ctrl9);
            global::System.Web.UI.LiteralControl __ctrl10;
            __ctrl10 = this.__BuildControl__control12();
            __parser.AddParsedSubObject(__ctrl10);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl11;
            __ctrl11 = this.__BuildControlDetailValueControls();
            __parser.AddParsedSubObject(__ctrl11);
            global::System.Web.UI.LiteralControl __ctrl12;
            __ctrl12 = this.__BuildControl__control32();
            __parser.AddParsedSubObject(__ctrl12);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl13;
            __ctrl13 = this.__BuildControlDetailValue();
            __parser.AddParsedSubObject(__ctrl13);
            global::System.Web.UI.LiteralControl __ctrl14;
            __ctrl14 = this.__BuildControl__control43();
            __parser.AddParsedSubObject(__ctrl14);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl15;
            __ctrl15 = this.__BuildControlDetailHeader();
            __parser.AddParsedSubObject(__ctrl15);
            global::System.Web.UI.LiteralControl __ctrl16;
            __ctrl16 = this.__BuildControl__control49();
            __parser.AddParsedSubObject(__ctrl16);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl17;
            __ctrl17 = this.__BuildControlDetailProject();
            __parser.AddParsedSubObject(__ctrl17);
            global::System.Web.UI.LiteralControl __ctrl18;
            __ctrl18 = this.__BuildControl__control55();
            __parser.AddParsedSubObject(__ctrl18);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl19;
            __ctrl19 = this.__BuildControlDetailButtons();
            __parser.AddParsedSubObject(__ctrl19);
            global::System.Web.UI.LiteralControl __ctrl20;
            __ctrl20 = this.__BuildControl__control57();
            __parser.AddParsedSubObject(__ctrl20);
            // Reported last of all the container's subtree, after every nested section has
            // reported, matching the child-before-parent order of the other builders.
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 101;
            __parameters[3] = 8520;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Spacer after DetailContainer, before the first popup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control58() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8621;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Leading line breaks inside PopupEditItemContextMenu.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control59() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8749;
            __parameters[3] = 4;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server div EditItemContextMenu with no class or handlers and no children, stored in a
        /// field; apart from whitespace it is the only child of its popup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditItemContextMenu() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.EditItemContextMenu = @__ctrl;
            @__ctrl.ID = "EditItemContextMenu";
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8753;
            __parameters[3] = 47;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Trailing line breaks in the item popup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control60() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8800;
            __parameters[3] = 4;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Item popup PopupEditItemContextMenu with classes popup-container menu b15 and
        /// CommonNoDrag on touchmove. Unlike the code and number popups, its inner div has no
        /// scroll class or onscroll handler and no indicator div follows it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlPopupEditItemContextMenu() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.PopupEditItemContextMenu = @__ctrl;
            @__ctrl.ID = "PopupEditItemContextMenu";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "popup-container menu b15");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ontouchmove", "CommonNoDrag( event );");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control59();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlEditItemContextMenu();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control60();
            __parser.AddParsedSubObject(__ctrl4);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8629;
            __parameters[3] = 181;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between the item and code popups.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control61() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8810;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Leading line breaks inside the code popup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control62() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8934;
            __parameters[3] = 4;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Empty list div EditCodeContextMenu with class edit-scroll-list, whose onscroll calls
        /// CommonScrollPopup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditCodeContextMenu() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.EditCodeContextMenu = @__ctrl;
            @__ctrl.ID = "EditCodeContextMenu";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"edit-scroll-list");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onscroll", "CommonScrollPopup();");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8938;
            __parameters[3] = 104;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }

        /// <summary>
        /// Indicator div EditCodeContextMenuIndicator with class list-indicator, placed after the
        /// code list as the description and recommendation lists place theirs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control63() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"EditCodeContextMenuIndicator\" class=\"list-indicator\"></div>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 9042;
            __parameters[3] = 76;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Code popup PopupEditCodeContextMenu with classes popup-container menu, without the b15
        /// class of the item popup, wrapping the code list and its indicator; the number popup
        /// below is built the same way.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlPopupEditCodeContextMenu() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.PopupEditCodeContextMenu = @__ctrl;
            @__ctrl.ID = "PopupEditCodeContextMenu";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"popup-container menu");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ontouchmove", "CommonNoDrag( event );");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control62();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlEditCodeContextMenu();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control63();
            __parser.AddParsedSubObject(__ctrl4);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 8818;
            __parameters[3] = 306;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between the code and number popups.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control64() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 9124;
            __parameters[3] = 8;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Leading line breaks inside the number popup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control65() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 9250;
            __parameters[3] = 4;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Empty list div EditNumberContextMenu with the same class and onscroll handler as the
        /// code list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditNumberContextMenu() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.EditNumberContextMenu = @__ctrl;
            @__ctrl.ID = "EditNumberContextMenu";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"edit-scroll-list");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onscroll", "CommonScrollPopup();");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 9254;
            __parameters[3] = 106;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Indicator div EditNumberContextMenuIndicator following the number list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control66() {
            global::System.Web.UI.LiteralControl __ctrl;
            __ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"EditNumberContextMenuIndicator\" class=\"list-indicator\"></div>\r\n\r\n");
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 9360;
            __parameters[3] = 78;
            __parameters[4] = true;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Number popup, matching PopupEditCodeContextMenu in structure apart from its IDs and the
        /// list it wraps.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlPopupEditNumberContextMenu() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.PopupEditNumberContextMenu = @__ctrl;
            @__ctrl.ID = "PopupEditNumberContextMenu";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", @"popup-container menu");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ontouchmove", "CommonNoDrag( event );");
            global::System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control65();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlEditNumberContextMenu();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control66();
            __parser.AddParsedSubObject(__ctrl4);
            object[] __parameters = new object[5];
            __parameters[0] = @__ctrl;
            __parameters[2] = 9132;
            __parameters[3] = 312;
            __parameters[4] = false;
            __PageInspector_SetTraceData(__parameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the user control's direct children: DetailContainer, then the three popups with
        /// spacers between them. The popups sit beside the container rather than inside it, no
        /// literal follows the last popup, and this method does not report the user control itself
        /// to the trace helper.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.controls_finding_detail_ascx __ctrl) {
            // Turns view state off for this user control and, through inheritance, its children,
            // so server-side changes to these controls are not carried across postbacks and have
            // to be applied again on each request.
            __ctrl.EnableViewState = false;
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            // DetailContainer and its whole nested subtree are built before any popup, so every
            // field set inside it is assigned by the time the popup builders run.
            __ctrl2 = this.__BuildControlDetailContainer();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.LiteralControl __ctrl3;
            __ctrl3 = this.__BuildControl__control58();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl4;
            __ctrl4 = this.__BuildControlPopupEditItemContextMenu();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.LiteralControl __ctrl5;
            __ctrl5 = this.__BuildControl__control61();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl6;
            __ctrl6 = this.__BuildControlPopupEditCodeContextMenu();
            __parser.AddParsedSubObject(__ctrl6);
            global::System.Web.UI.LiteralControl __ctrl7;
            __ctrl7 = this.__BuildControl__control64();
            __parser.AddParsedSubObject(__ctrl7);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl8;
            __ctrl8 = this.__BuildControlPopupEditNumberContextMenu();
            __parser.AddParsedSubObject(__ctrl8);
        }
        
        /// <summary>
        /// ASP.NET calls this when it initialises the control, before the Init stage, so the fields
        /// filled by the builders are set before the base class's lifecycle handlers run.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base call runs first so the base type finishes its own initialisation before any
            // children are added.
            base.FrameworkInitialize();
            // Passes this instance as the parent, so the container and the three popups become
            // direct children of the user control.
            this.__BuildControlTree(this);
        }
    }
}
