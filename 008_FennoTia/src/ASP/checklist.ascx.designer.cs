using System;
using System.Diagnostics;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.WebApps.WebControls;

namespace ASP
{
  [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
  public class controls_checklist_ascx : Controls_Checklist
  {
    
    private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
    public controls_checklist_ascx()
    {
        this.AppRelativeVirtualPath = "~/Controls/Checklist.ascx";
        if ((__initialized == false))
        {
            __initialized = true;
        }
    }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control2()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 202;
            pageInspectorParameters[3] = 8;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName)
        {
            Type helpers = global::System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((helpers != null))
            {
                return helpers.GetMethod(helperName);
            }
            return null;
        }
        private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        private void __PageInspector_SetTraceData(object[] parameters)
        {
            if ((__PageInspector_SetTraceDataMethod != null))
            {
                __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control3()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"l10 r10 full-width" +
                    "\">\r\n\r\n<table>\r\n<tr>\r\n<td class=\"r5 c9cf nowrap f12\">Project Checklist:</td>\r\n\r\n<td" +
                    " class=\"l5 r5\">\r\n\r\n<div id=\"Check:Control:All\" class=\"edit-pill-all-off\" onc" +
                    "lick=\"CheckFilter( \'All\' );\" title=\"Display all items\"><div class=\"edit-pill-le" +
                    "ft\">All</div><div id=\"Check:Count:All\" class=\"edit-pill-right\">0</div></div>\r\n\r\n" +
                    "</td>\r\n\r\n<td class=\"l5 r5\">\r\n\r\n<div id=\"Check:Control:Incomplete\" class=\"edi" +
                    "t-pill-incomplete-off\" onclick=\"CheckFilter( \'Incomplete\' );\" title=\"Display inco" +
                    "mplete items\"><div class=\"edit-pill-left\">Incomplete</div><div id=\"Check:Count:In" +
                    "complete\" class=\"edit-pill-right\">0</div></div>\r\n\r\n</td>\r\n\r\n<td class=\"l5 r5" +
                    "\">\r\n\r\n<div id=\"Check:Control:Completed\" class=\"edit-pill-completed-off\" onclic" +
                    "k=\"CheckFilter( \'Completed\' );\" title=\"Display completed items\"><div class=\"edit-" +
                    "pill-left\">Completed</div><div id=\"Check:Count:Completed\" class=\"edit-pill-right\">" +
                    "0</div></div>\r\n\r\n</td>\r\n</tr>\r\n</table>\r\n\r\n</td>\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 291;
            pageInspectorParameters[3] = 1003;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control4()
        {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            @__ctrl.ApplyStyleSheetSkin(this.Page);


#line 53 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Sort.png");

#line default
#line hidden



#line 54 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");

#line default
#line hidden



#line 55 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "ListSortCheckResults( event );");

#line default
#line hidden



#line 56 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Sort checklist items");

#line default
#line hidden

            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 1351;
            pageInspectorParameters[3] = 159;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlCheckResultsSort()
        {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

#line 43 "..\..\Controls\Checklist.ascx"
this.CheckResultsSort = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 44 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckResultsSort";

#line default
#line hidden



#line 46 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "l10 r10");

#line default
#line hidden


            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl2;
            @__ctrl2 = this.__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 1294;
            pageInspectorParameters[3] = 221;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control5()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 1515;
            pageInspectorParameters[3] = 4;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control6()
        {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            @__ctrl.ApplyStyleSheetSkin(this.Page);


#line 59 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Add.png");

#line default
#line hidden



#line 60 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");

#line default
#line hidden



#line 61 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "ListItemEdit( \'Check\', \'Results\', null );");

#line default
#line hidden



#line 62 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Add new checklist item");

#line default
#line hidden

            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 1576;
            pageInspectorParameters[3] = 171;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlCheckResultsIcon()
        {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

#line 43 "..\..\Controls\Checklist.ascx"
this.CheckResultsIcon = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 50 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckResultsIcon";

#line default
#line hidden



#line 51 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "l10 r10");

#line default
#line hidden


            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl2;
            @__ctrl2 = this.__BuildControl__control6();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 1519;
            pageInspectorParameters[3] = 233;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control7()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<td class=\"l10 r10\">");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 1752;
            pageInspectorParameters[3] = 24;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control8()
        {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            @__ctrl.ApplyStyleSheetSkin(this.Page);


#line 67 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Close.png");

#line default
#line hidden



#line 68 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");

#line default
#line hidden



#line 69 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "CheckClose();");

#line default
#line hidden



#line 70 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Close checklist window");

#line default
#line hidden

            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 1776;
            pageInspectorParameters[3] = 145;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control9()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n</tr>\r\n</table>\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 1921;
            pageInspectorParameters[3] = 26;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlCheckListControls()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

#line 43 "..\..\Controls\Checklist.ascx"
this.CheckListControls = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 11 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckListControls";

#line default
#line hidden



#line 12 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "container-check-list-controls");

#line default
#line hidden


            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl3;
            @__ctrl3 = this.__BuildControlCheckResultsSort();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = this.__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl6;
            @__ctrl6 = this.__BuildControlCheckResultsIcon();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = this.__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl10;
            @__ctrl10 = this.__BuildControl__control8();
            @__parser.AddParsedSubObject(@__ctrl10);
            global::System.Web.UI.LiteralControl @__ctrl11;
            @__ctrl11 = this.__BuildControl__control9();
            @__parser.AddParsedSubObject(@__ctrl11);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 210;
            pageInspectorParameters[3] = 1743;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control10()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 1953;
            pageInspectorParameters[3] = 8;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control11()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"CheckResultsBounds\" class=\"list-bounds\"></div>\r\n\r\n<div id=\"CheckR" +
                    "esultsList\" class=\"list-container\"></div>\r\n\r\n<div id=\"CheckResultsIndicator\" cla" +
                    "ss=\"list-indicator\"></div>\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 2037;
            pageInspectorParameters[3] = 188;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlCheckResultsContainer()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

#line 43 "..\..\Controls\Checklist.ascx"
this.CheckResultsContainer = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 178 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckResultsContainer";

#line default
#line hidden



#line 179 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "container-check-list");

#line default
#line hidden


            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.__BuildControl__control11();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 1961;
            pageInspectorParameters[3] = 270;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control12()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 2231;
            pageInspectorParameters[3] = 10;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control13()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"l10 r10 full-wid" +
                    "th c9cf nowrap f12\">Quick Insert Checklist Option Items</td>\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 2328;
            pageInspectorParameters[3] = 141;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control14()
        {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            @__ctrl.ApplyStyleSheetSkin(this.Page);


#line 256 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Sort.png");

#line default
#line hidden



#line 257 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");

#line default
#line hidden



#line 258 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "ListSortCheckOptions( event );");

#line default
#line hidden



#line 259 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Sort checklist options");

#line default
#line hidden

            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 2526;
            pageInspectorParameters[3] = 161;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlCheckOptionsSort()
        {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

#line 189 "..\..\Controls\Checklist.ascx"
this.CheckOptionsSort = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 190 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckOptionsSort";

#line default
#line hidden



#line 191 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "l10 r10");

#line default
#line hidden


            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl2;
            @__ctrl2 = this.__BuildControl__control14();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 2469;
            pageInspectorParameters[3] = 223;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control15()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 2692;
            pageInspectorParameters[3] = 4;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control16()
        {
            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
            @__ctrl.ApplyStyleSheetSkin(this.Page);


#line 262 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Add.png");

#line default
#line hidden



#line 263 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");

#line default
#line hidden



#line 264 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "ListItemEdit( \'Check\', \'Options\', null );");

#line default
#line hidden



#line 265 "..\..\Controls\Checklist.ascx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Add new quick insert checklist option");

#line default
#line hidden

            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 2753;
            pageInspectorParameters[3] = 186;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlCheckOptionsIcon()
        {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

#line 189 "..\..\Controls\Checklist.ascx"
this.CheckOptionsIcon = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 196 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckOptionsIcon";

#line default
#line hidden



#line 197 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "l10 r10");

#line default
#line hidden


            global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl2;
            @__ctrl2 = this.__BuildControl__control16();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 2696;
            pageInspectorParameters[3] = 248;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control17()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n</tr>\r\n</table>\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 2944;
            pageInspectorParameters[3] = 21;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlCheckOptionsControls()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

#line 189 "..\..\Controls\Checklist.ascx"
this.CheckOptionsControls = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 217 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckOptionsControls";

#line default
#line hidden



#line 218 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "container-check-options-controls");

#line default
#line hidden


            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.__BuildControl__control13();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl3;
            @__ctrl3 = this.__BuildControlCheckOptionsSort();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = this.__BuildControl__control15();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl6;
            @__ctrl6 = this.__BuildControlCheckOptionsIcon();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = this.__BuildControl__control17();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 2241;
            pageInspectorParameters[3] = 730;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control18()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 2971;
            pageInspectorParameters[3] = 8;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control19()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"CheckOptionsBounds\" class=\"list-bounds\"></div>\r\n\r\n<div id=\"Check" +
                    "OptionsList\" class=\"list-container\"></div>\r\n\r\n<div id=\"CheckOptionsIndicator\" " +
                    "class=\"list-indicator\"></div>\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 3058;
            pageInspectorParameters[3] = 188;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlCheckOptionsContainer()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

#line 189 "..\..\Controls\Checklist.ascx"
this.CheckOptionsContainer = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 284 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckOptionsContainer";

#line default
#line hidden



#line 285 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "container-check-options");

#line default
#line hidden


            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.__BuildControl__control19();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 2979;
            pageInspectorParameters[3] = 273;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control20()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 3252;
            pageInspectorParameters[3] = 8;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlCheckFooter()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

#line 43 "..\..\Controls\Checklist.ascx"
this.CheckFooter = @__ctrl1;
#line default
#line hidden


#line 31 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckFooter";

#line default
#line hidden



#line 32 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "container-footer");

#line default
#line hidden

            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 3260;
            pageInspectorParameters[3] = 68;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control21()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 3328;
            pageInspectorParameters[3] = 8;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlCheckContainer()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

#line 43 "..\..\Controls\Checklist.ascx"
this.CheckContainer = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 10 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckContainer";

#line default
#line hidden



#line 72 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "container-check");

#line default
#line hidden



#line 73 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("ontouchmove", "CommonNoDrag( event );");

#line default
#line hidden



#line 72 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("fixed", "1");

#line default
#line hidden


            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3;
            @__ctrl3 = this.__BuildControlCheckListControls();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = this.__BuildControl__control10();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl6;
            @__ctrl6 = this.__BuildControlCheckResultsContainer();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = this.__BuildControl__control12();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl10;
            @__ctrl10 = this.__BuildControlCheckOptionsControls();
            @__parser.AddParsedSubObject(@__ctrl10);
            global::System.Web.UI.LiteralControl @__ctrl11;
            @__ctrl11 = this.__BuildControl__control18();
            @__parser.AddParsedSubObject(@__ctrl11);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl14;
            @__ctrl14 = this.__BuildControlCheckOptionsContainer();
            @__parser.AddParsedSubObject(@__ctrl14);
            global::System.Web.UI.LiteralControl @__ctrl15;
            @__ctrl15 = this.__BuildControl__control20();
            @__parser.AddParsedSubObject(@__ctrl15);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl18;
            @__ctrl18 = this.__BuildControlCheckFooter();
            @__parser.AddParsedSubObject(@__ctrl18);
            global::System.Web.UI.LiteralControl @__ctrl19;
            @__ctrl19 = this.__BuildControl__control21();
            @__parser.AddParsedSubObject(@__ctrl19);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 91;
            pageInspectorParameters[3] = 3251;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control22()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 3342;
            pageInspectorParameters[3] = 8;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control23()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 3467;
            pageInspectorParameters[3] = 4;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlCheckContextMenu()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

#line 43 "..\..\Controls\Checklist.ascx"
this.CheckContextMenu = @__ctrl1;
#line default
#line hidden


#line 112 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "CheckContextMenu";

#line default
#line hidden

            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 3471;
            pageInspectorParameters[3] = 44;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control24()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 3515;
            pageInspectorParameters[3] = 4;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlPopupCheckContextMenu()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

#line 43 "..\..\Controls\Checklist.ascx"
this.PopupCheckContextMenu = @__ctrl1;
#line default
#line hidden

            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl1));


#line 101 "..\..\Controls\Checklist.ascx"
@__ctrl1.ID = "PopupCheckContextMenu";

#line default
#line hidden



#line 103 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("class", "popup-container menu b15");

#line default
#line hidden



#line 104 "..\..\Controls\Checklist.ascx"
@__ctrl1.Attributes.Add("ontouchmove", "CommonNoDrag( event );");

#line default
#line hidden


            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.__BuildControl__control23();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl5;
            @__ctrl5 = this.__BuildControlCheckContextMenu();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.LiteralControl @__ctrl6;
            @__ctrl6 = this.__BuildControl__control24();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl1;
            pageInspectorParameters[2] = 3350;
            pageInspectorParameters[3] = 175;
            pageInspectorParameters[4] = false;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl1;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.LiteralControl __BuildControl__control25()
        {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n");
            global::System.Object[] pageInspectorParameters = new global::System.Object[5];
            pageInspectorParameters[0] = @__ctrl;
            pageInspectorParameters[2] = 3525;
            pageInspectorParameters[3] = 2;
            pageInspectorParameters[4] = true;
            __PageInspector_SetTraceData(pageInspectorParameters);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.controls_checklist_ascx @__ctrl)
        {
            
            #line 239 "..\..\Controls\Checklist.ascx"
                @__ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
            @__ctrl2 = this.__BuildControlCheckContainer();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = this.__BuildControl__control22();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl4;
            @__ctrl4 = this.__BuildControlPopupCheckContextMenu();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = this.__BuildControl__control25();
            @__parser.AddParsedSubObject(@__ctrl5);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
