/*
 * Builds the fixed tree of child controls for the user control at ~/Controls/Publish.ascx: a
 * styled container div, three hidden PageInput fields, a popup div holding an inner menu div, and
 * a PageForm, with literal line breaks between them. FrameworkInitialize runs the base setup and
 * then __BuildControlTree, which calls one builder per top-level child and appends each result
 * through IParserAccessor, so the order of those calls is the render order. Builders for controls
 * with an ID also store the control in a field inherited from Controls_Publish, which is how that
 * class reaches them. Every builder passes its control to __PageInspector_SetTraceData, which does
 * nothing unless a tracing helper type is found at run time.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Security;
    using System.Security.Permissions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using FennoTia.WebApps;
    using GALTAVO.Framework.WebApps;
    using GALTAVO.Framework.WebApps.WebControls;
    using GALTAVO.Framework.Extensions;
    
    
    /// <summary>
    /// Holds no per-instance state of its own; every named control lives in a field inherited from
    /// Controls_Publish, and the only statics are the flag and the cached tracing method.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class controls_publish_ascx : global::Controls_Publish {
        
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public controls_publish_ascx() {
            // Set in the constructor, so the markup path is in place before the framework calls
            // FrameworkInitialize on the new instance.
            this.AppRelativeVirtualPath = "~/Controls/Publish.ascx";
            if ((global::ASP.controls_publish_ascx.@__initialized == false)) {
                global::ASP.controls_publish_ascx.@__initialized = true;
            }
        }
        
        #region コントロール
        
        /// <summary>
        /// Creates the outer div with ID PublishContainer and CSS class publish-container. It is
        /// assigned to the inherited field before it is returned, so the field and the tree hold
        /// the same instance. It gets no children here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlPublishContainer() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.PublishContainer = @__ctrl;
            @__ctrl.ID = "PublishContainer";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "publish-container");
            // The argument array has a fixed shape: the new control, a null, two numbers and a
            // flag. Every literal-text builder in this class passes true as the flag, and every
            // element builder passes false.
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 87, 74, false};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Looks up the helper type by its full assembly-qualified name with throwOnError false, so
        /// a missing assembly yields null instead of an exception. Returns the named public method,
        /// or null when either the type or the method is absent.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_LoadHelper(string helperName)
        {
            Type helperType = Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", throwOnError: false, ignoreCase: false);
            if (helperType != null)
            {
                return helperType.GetMethod(helperName);
            }
            return null;
        }
        
        /// <summary>
        /// Invokes the cached method as a static call, with null as the target. When the lookup
        /// failed, the field is null and the call is skipped, so building the tree works with or
        /// without the helper.
        /// </summary>
        private void @__PageInspector_SetTraceData(object[] parameters) {
            if (@__PageInspector_SetTraceDataMethod != null)
            {
                @__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Each literal builder returns a plain text node holding only the line breaks found
        /// between tags, so the rendered HTML keeps the markup's spacing. Such nodes get no ID and
        /// no field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control2() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 161, 4, true};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the hidden input with ID PublishFocusNode. ApplyStyleSheetSkin(Page) runs before
        /// the ID and the type attribute are set, so the theme skin is applied first and these
        /// explicit values are written after it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageInput @__BuildControlPublishFocusNode() {
            global::GALTAVO.Framework.WebApps.WebControls.PageInput @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageInput();
            this.PublishFocusNode = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(Page);
            @__ctrl.ID = "PublishFocusNode";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 165, 68, false};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control3() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 233, 2, true};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Same pattern as PublishFocusNode: skin first, then the ID PublishUseAppendix and a
        /// hidden type attribute, stored in the inherited field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageInput @__BuildControlPublishUseAppendix() {
            global::GALTAVO.Framework.WebApps.WebControls.PageInput @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageInput();
            this.PublishUseAppendix = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(Page);
            @__ctrl.ID = "PublishUseAppendix";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 235, 70, false};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control4() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 305, 2, true};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Same pattern again for the PublishIncludeText hidden input.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageInput @__BuildControlPublishIncludeText() {
            global::GALTAVO.Framework.WebApps.WebControls.PageInput @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageInput();
            this.PublishIncludeText = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(Page);
            @__ctrl.ID = "PublishIncludeText";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 307, 70, false};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control5() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 377, 8, true};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control6() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 467, 4, true};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the empty div PublishContextMenu. It is built only as a child of
        /// PopupPublishContextMenu, never at top level, so it sits inside that wrapper in the
        /// output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlPublishContextMenu() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.PublishContextMenu = @__ctrl;
            @__ctrl.ID = "PublishContextMenu";
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 471, 46, false};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control7() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 517, 4, true};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the popup wrapper with CSS classes popup-container, menu and b15. It fills the
        /// wrapper in order with line breaks, the inner PublishContextMenu div, and line breaks
        /// again.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlPopupPublishContextMenu() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.PopupPublishContextMenu = @__ctrl;
            @__ctrl.ID = "PopupPublishContextMenu";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "popup-container menu b15");
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control6();
            // Children go in through the wrapper's own IParserAccessor, so they nest inside the
            // wrapper rather than being added to the user control.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
            @__ctrl2 = this.@__BuildControlPublishContextMenu();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control7();
            @__parser.AddParsedSubObject(@__ctrl3);
            // The wrapper's trace call comes after its children are built, so the child builders
            // report first.
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 385, 142, false};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control8() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 527, 8, true};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Unlike the other literals, this one holds raw HTML: a plain hidden input named
        /// Publish:Export:IsAppendixOnly. Because it is literal text, it has no server control or
        /// field, and its value is reachable only through the posted form data.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl @__BuildControl__control9() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<input name=\"Publish:Export:IsAppendixOnly\" type=\"hidden\" />\r\n\r\n");
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 609, 68, true};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the PageForm PublishExportForm and sets its HTML target attribute to
        /// Global:Frame. Its only child is the literal from __BuildControl__control9, which places
        /// the IsAppendixOnly input inside this form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::GALTAVO.Framework.WebApps.WebControls.PageForm @__BuildControlPublishExportForm() {
            global::GALTAVO.Framework.WebApps.WebControls.PageForm @__ctrl;
            @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageForm();
            this.PublishExportForm = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(Page);
            @__ctrl.ID = "PublishExportForm";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("target", "Global:Frame");
            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control9();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            object[] __pageInspectorParameters = new object[] { @__ctrl, null, 535, 157, false};
            this.@__PageInspector_SetTraceData(__pageInspectorParameters);
            return @__ctrl;
        }
        
        /// <summary>
        /// EnableViewState is turned off on the user control before any child is added, so the
        /// children built below do not save view state. The appends that follow run in this order:
        /// container, breaks, the three hidden inputs with breaks between them, breaks, the popup
        /// menu, breaks, the export form. Moving a call moves that element in the HTML.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.controls_publish_ascx @__ctrl) {
            @__ctrl.EnableViewState = false;
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlPublishContainer();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.LiteralControl @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::GALTAVO.Framework.WebApps.WebControls.PageInput @__ctrl3;
            @__ctrl3 = this.@__BuildControlPublishFocusNode();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.LiteralControl @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::GALTAVO.Framework.WebApps.WebControls.PageInput @__ctrl5;
            @__ctrl5 = this.@__BuildControlPublishUseAppendix();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.LiteralControl @__ctrl6;
            @__ctrl6 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::GALTAVO.Framework.WebApps.WebControls.PageInput @__ctrl7;
            @__ctrl7 = this.@__BuildControlPublishIncludeText();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.LiteralControl @__ctrl8;
            @__ctrl8 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl9;
            @__ctrl9 = this.@__BuildControlPopupPublishContextMenu();
            @__parser.AddParsedSubObject(@__ctrl9);
            global::System.Web.UI.LiteralControl @__ctrl10;
            @__ctrl10 = this.@__BuildControl__control8();
            @__parser.AddParsedSubObject(@__ctrl10);
            global::GALTAVO.Framework.WebApps.WebControls.PageForm @__ctrl11;
            @__ctrl11 = this.@__BuildControlPublishExportForm();
            @__parser.AddParsedSubObject(@__ctrl11);
        }
        #endregion
        
        /// <summary>
        /// The base setup must run before the tree is built. Building here, at framework
        /// initialization, means the inherited control fields are set before later life-cycle
        /// stages such as Load.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
        /// <summary>
        /// Resolved once, when the class is first used, and shared by all instances. A null value
        /// makes every trace call a no-op.
        /// </summary>
        private static global::System.Reflection.MethodInfo @__PageInspector_SetTraceDataMethod = @__PageInspector_LoadHelper("SetTraceData");
    }
}
