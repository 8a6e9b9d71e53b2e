   /*
    * Builds the server-side control tree of an entry-editing panel: one outer div holding option
    * and reminder lists, a footer, a value editor with single-line and multi-line text areas, a
    * header with counts, a project line and save buttons. FrameworkInitialize calls
    * __BuildControlTree, which calls __BuildControlEditContainer. Each container builder calls the
    * builders of its children and appends the results in render order through IParserAccessor.
    * Builders for named elements also store the new control in a member of the base type so other
    * code can reach it. Every builder passes its control to __PageInspector_SetTraceData, which
    * forwards it to a static tracing method found by reflection and does nothing when that method
    * cannot be loaded.
    */
   using System;
   using System.Web;
   using System.Web.UI;
   using System.Web.UI.WebControls;
   using System.Drawing;
   using GALTAVO.Framework.WebApps;
   using GALTAVO.Framework.WebApps.WebControls;
   using GALTAVO.Framework.Extensions;

   namespace ASP
   {
      /// <summary>
      /// Derives from Controls_Edit and supplies its markup as code. The members assigned below,
      /// such as EditContainer, EditValue and EditableTileSingle, are not declared in this class,
      /// so they belong to the base type. They hold null until FrameworkInitialize has built the
      /// tree, so any code that reads them earlier in the control's life gets null.
      /// </summary>
      [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
      public class controls_edit_ascx : Controls_Edit
      {
         
         /// <summary>
         /// Static, so one value is shared by every instance in the application domain. The first
         /// constructor call finds it false and sets it to true, and later constructions see true
         /// and skip the assignment. No other member of this class reads it, and nothing in this
         /// class resets it.
         /// </summary>
         private static bool __initialized;
         
         /// <summary>
         /// Records ~/Controls/Edit.ascx as this control's app-relative virtual path on the
         /// TemplateControl base. It is set in the constructor, so the path is already in place
         /// before FrameworkInitialize builds any child. The guarded block after it touches only
         /// the shared static flag.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         public controls_edit_ascx()
         {
               this.AppRelativeVirtualPath = "~/Controls/Edit.ascx";
               // A plain read-then-write on a static bool with no lock. After the first instance,
               // every later constructor reads true and leaves the flag unchanged.
               if ((ASP.controls_edit_ascx.__initialized == false))
               {
                  ASP.controls_edit_ascx.__initialized = true;
               }
         }
#pragma warning disable 1591

         /// <summary>
         /// Creates the whitespace-only literal that becomes the first child of EditContainer. It
         /// renders four CR LF pairs and contains no tags, so it adds no element to the page.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control2()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                // Packs the new control, a null and three more values into the argument array for
                // the tracing method; this array is passed unchanged. In this class the last slot
                // is true for every builder that returns a LiteralControl and false for every
                // builder that returns an element or image control.
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        190,
                        8,
                        true};
                // Reports the control to the tracer before returning it. When no tracing method
                // was found, this call does nothing, and the returned control is the same either
                // way.
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }

         /// <summary>
         /// Looks up a named public method on a tracing helper type by assembly-qualified name. It
         /// is called once, from the static initializer of __PageInspector_SetTraceDataMethod, with
         /// the name SetTraceData.
         /// </summary>
         private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName)
         {
               // The two false arguments to Type.GetType make a missing assembly or type return
               // null rather than throw, and keep the name match case-sensitive. An absent tracing
               // assembly therefore never stops this control from loading.
               System.Type helperType = System.Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
               // Only a type that was actually found is searched. Type.GetMethod(string) considers
               // public methods only and returns null when there is no match, so a found type
               // without the method also leaves the result null.
               if ((helperType != null))
               {
                  return helperType.GetMethod(helperName);
               }
               // Null is the expected result when the helper type cannot be loaded.
               // __PageInspector_SetTraceData treats a null MethodInfo as tracing turned off.
               return null;
         }

         /// <summary>
         /// Lets every builder call the tracer without checking for it. The whole effect depends on
         /// the static MethodInfo, which is fixed once per application domain.
         /// </summary>
         private void __PageInspector_SetTraceData(object[] parameters)
         {
               // If the lookup returned null, the call is skipped. Building the tree then runs the
               // same way, apart from the tracing side effect.
               if ((ASP.controls_edit_ascx.__PageInspector_SetTraceDataMethod != null))
               {
                  // Invokes with a null target, which reflection accepts only for a static method.
                  // The five-element array becomes the argument list, so its length and slot types
                  // must fit that method's parameters, or MethodInfo.Invoke throws at run time
                  // inside the builder.
                  ASP.controls_edit_ascx.__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
               }
         }
         
         /// <summary>
         /// Opens the options toolbar with a full-size table, a label cell reading Quick Insert
         /// Options, and the opening tag of the EditOptionsSort cell. That cell is left open so the
         /// sort image built next lands inside it. The matching &lt;/td&gt; comes from
         /// __BuildControl__control5, so these literals only produce balanced markup when appended
         /// in their current order.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control3()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"l10 r10 full" +
                        "-width c9cf nowrap f12\">Quick Insert Options</td>\r\n\r\n<td id=\"EditOptionsSort\"" +
                        " class=\"l10 r10\">");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        283,
                        167,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the sort icon for the options list, with ListSortTileOptions( event ) as its
         /// click handler and an Edit_Sort image. It gets no ID and is not stored in a member, so
         /// server code can reach it only through the Controls collection of EditOptionsControls.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control4()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                // Applies the page's style sheet skin before the explicit attributes are written.
                // The src, class, onclick and title values are therefore set after the skin step.
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Sort.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "ListSortTileOptions( event );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Sort options");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        450,
                        150,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the sort cell and opens the next padded cell in the same row. EditOptionsIcon is
         /// appended right after this literal, so it renders inside that cell.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control5()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"l10 r10\">");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        600,
                        29,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the add-option icon. Unlike the sort icon, it is stored in EditOptionsIcon and
         /// given an ID, so other code can reach it by reference. Its click calls ListItemEdit with
         /// 'Edit', 'Options' and null.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControlEditOptionsIcon()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                // The base member points to the control as soon as it exists. Every later line in
                // this builder configures that same object.
                this.EditOptionsIcon = @__ctrl;
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                // The ID is set after the skin is applied. Because this user control sets the ID,
                // the control is registered within this control's naming scope.
                @__ctrl.ID = "EditOptionsIcon";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Add.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "ListItemEdit( \'Edit\', \'Options\', null );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Add new option");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        629,
                        183,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the cell, row and table opened by __BuildControl__control3. The open and close
         /// tags are split across three literals with two images between them, so removing or
         /// reordering one literal without its partner leaves the table unbalanced in the output.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control6()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n</tr>\r\n</table>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        812,
                        26,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Assembles the options toolbar div from five children in a fixed order: opening markup,
         /// sort icon, cell break, add icon and closing markup. The div is stored in
         /// EditOptionsControls and carries the container-edit-options-controls class.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditOptionsControls()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditOptionsControls = @__ctrl;
                @__ctrl.ID = "EditOptionsControls";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-options-controls");
                // The literal from __BuildControl__control3 goes in first. Position comes from the
                // order of the AddParsedSubObject calls, not from the number in a builder's name.
                global::System.Web.UI.LiteralControl __ctrl2;
                __ctrl2 = this.__BuildControl__control3();
                // The parser interface is obtained once and reused for all five children. Each
                // AddParsedSubObject call adds its child after the ones already added, so the call
                // order sets the render order.
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl2);
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl3;
                __ctrl3 = this.__BuildControl__control4();
                __parser.AddParsedSubObject(__ctrl3);
                global::System.Web.UI.LiteralControl __ctrl4;
                __ctrl4 = this.__BuildControl__control5();
                __parser.AddParsedSubObject(__ctrl4);
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl5;
                __ctrl5 = this.__BuildControlEditOptionsIcon();
                __parser.AddParsedSubObject(__ctrl5);
                global::System.Web.UI.LiteralControl __ctrl6;
                __ctrl6 = this.__BuildControl__control6();
                __parser.AddParsedSubObject(__ctrl6);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        198,
                        646,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal placed between the options toolbar and the options list container
         /// inside EditContainer. It renders line breaks only.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control7()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        844,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Emits three empty divs with the fixed ids EditOptionsBounds, EditOptionsList and
         /// EditOptionsIndicator. Because they are literal text and not server controls, they are
         /// rendered exactly as written, and no server member refers to them.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control8()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"EditOptionsBounds\" class=\"list-bounds\"></div>\r\n\r\n<div id=\"EditOpt" +
                        "ionsList\" class=\"list-container\"></div>\r\n\r\n<div id=\"EditOptionsIndicator\" " +
                        "class=\"list-indicator\"></div>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        929,
                        185,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Wraps the three empty options divs in the container-edit-options div, stored in
         /// EditOptionsContainer. Its only child is that literal, so no list entries are created
         /// here; the list divs render empty.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditOptionsContainer()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditOptionsContainer = @__ctrl;
                @__ctrl.ID = "EditOptionsContainer";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-options");
                global::System.Web.UI.LiteralControl __ctrl8;
                __ctrl8 = this.__BuildControl__control8();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl8);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        852,
                        268,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal between the options list container and the reminders toolbar.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control9()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1120,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Opens the reminders toolbar with the same layout as the options one: a Reminders label
         /// cell, then an EditRemindersSort cell left open for the sort image.
         /// __BuildControl__control12 closes that cell, and __BuildControl__control13 closes the
         /// table.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control10()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"l10 r10 full" +
                        "-width c9cf nowrap f12\">Reminders</td>\r\n\r\n<td id=\"EditRemindersSort\" class" +
                        "=\"l10 r10\">");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1217,
                        158,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Reminders sort icon. Its click calls ListSortTileReminders( event ), and it gets no ID
         /// and no member, matching the options sort icon.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control11()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Sort.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "ListSortTileReminders( event );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Sort reminders");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1375,
                        154,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the reminders sort cell and opens the cell that will hold EditRemindersIcon.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control12()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"l10 r10\">");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1529,
                        29,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the add-reminder icon, stored in EditRemindersIcon with an ID. Its click calls
         /// ListItemEdit with 'Edit', 'Reminders' and null, which differs from the options icon
         /// only in the second argument.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControlEditRemindersIcon()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                // Stored in the base member before any configuration, so that member and the
                // configured control are the same object.
                this.EditRemindersIcon = @__ctrl;
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                @__ctrl.ID = "EditRemindersIcon";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Add.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "ListItemEdit( \'Edit\', \'Reminders\', null );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Add new reminder");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1558,
                        189,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the cell, row and table opened by __BuildControl__control10 for the reminders
         /// toolbar.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control13()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n</tr>\r\n</table>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1747,
                        26,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Assembles the reminders toolbar div, stored in EditRemindersControls, from the same
         /// five-part sequence as EditOptionsControls: opening markup, sort icon, cell break, add
         /// icon and closing markup.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditRemindersControls()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditRemindersControls = @__ctrl;
                @__ctrl.ID = "EditRemindersControls";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-reminders-controls");
                global::System.Web.UI.LiteralControl __ctrl10;
                // The local names (__ctrl10 through __ctrl14) do not line up with the builder
                // numbers. Only the call order below sets where each child renders.
                __ctrl10 = this.__BuildControl__control10();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl10);
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl11;
                __ctrl11 = this.__BuildControl__control11();
                __parser.AddParsedSubObject(__ctrl11);
                global::System.Web.UI.LiteralControl __ctrl12;
                __ctrl12 = this.__BuildControl__control12();
                __parser.AddParsedSubObject(__ctrl12);
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl13;
                __ctrl13 = this.__BuildControlEditRemindersIcon();
                __parser.AddParsedSubObject(__ctrl13);
                global::System.Web.UI.LiteralControl __ctrl14;
                __ctrl14 = this.__BuildControl__control13();
                __parser.AddParsedSubObject(__ctrl14);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1128,
                        651,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal between the reminders toolbar and the reminders list container.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control14()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1779,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Emits the reminders list divs EditRemindersBounds, EditRemindersList and
         /// EditRemindersIndicator. They use the same list-bounds, list-container and
         /// list-indicator classes as the options divs, and are rendered verbatim.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control15()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"EditRemindersBounds\" class=\"list-bounds\"></div>\r\n\r\n<div id=\"Edi" +
                        "tRemindersList\" class=\"list-container\"></div>\r\n\r\n<div id=\"EditRemindersIndica" +
                        "tor\" class=\"list-indicator\"></div>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1868,
                        191,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Wraps the three reminders divs in container-edit-reminders, stored in
         /// EditRemindersContainer. Its single literal child means the list renders empty from the
         /// server side.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditRemindersContainer()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditRemindersContainer = @__ctrl;
                @__ctrl.ID = "EditRemindersContainer";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-reminders");
                global::System.Web.UI.LiteralControl __ctrl16;
                __ctrl16 = this.__BuildControl__control15();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl16);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        1787,
                        278,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal before the footer div.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control16()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2065,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Creates the footer div with an ID and the container-footer class but no children. It
         /// renders as an empty element unless other code adds to EditFooter.Controls.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditFooter()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditFooter = @__ctrl;
                @__ctrl.ID = "EditFooter";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-footer");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2073,
                        67,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal between the footer and the value toolbar.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control17()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2140,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Opens a table and row with the Entry Value label cell, and leaves the row open. The
         /// next sibling, EditNumberControl, supplies the second cell, and
         /// __BuildControl__control24 closes the row and table.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control18()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td class=\"l10 r10 full" +
                        "-width c9cf nowrap f12\">Entry Value</td>\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2229,
                        115,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Starts the content of EditNumberControl with a nested table. Its first cell holds a
         /// Clear pill whose click calls EditClear( 'Edit' ), and it then opens a cell for the
         /// first tool icon.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control19()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td>\r\n<div titl" +
                        "e=\"Clear entry value\" class=\"hand edit-pill-clear-on\" onclick=\"EditClear( \'Edi" +
                        "t\' );\">\r\n<div class=\"edit-pill-inner\">Clear</div>\r\n</div>\r\n</td>\r\n\r\n<td class" +
                        "=\"l10\">");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2398,
                        227,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Tool icon whose click calls EditToolMenu with 'Edit' and 'Code'. Its DisplayID,
         /// Edit:Icon:Code, is set through the WebControlBase cast and follows the colon-separated
         /// style of the ids in the literal markup.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control20()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                ((global::GALTAVO.Framework.WebApps.WebControls.WebControlBase)(@__ctrl)).DisplayID = "Edit:Icon:Code";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Variable.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "EditToolMenu( \'Edit\', \'Code\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Insert substitution variable at cursor");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2625,
                        209,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the code-icon cell and opens the cell for the number icon.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control21()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"l10 r10\">");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2834,
                        29,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Second tool icon, calling EditToolMenu with 'Edit' and 'Number', with DisplayID
         /// Edit:Icon:Number. Neither tool icon is stored in a member.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control22()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                ((global::GALTAVO.Framework.WebApps.WebControls.WebControlBase)(@__ctrl)).DisplayID = "Edit:Icon:Number";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Number.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "EditToolMenu( \'Edit\', \'Number\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Insert numeric text at cursor");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2863,
                        202,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the nested table inside EditNumberControl. The outer row is still open, and
         /// __BuildControl__control24 closes it after this cell.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control23()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n</tr>\r\n</table>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3065,
                        26,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds an HtmlTableCell, so it renders as a td and needs the row opened by
         /// __BuildControl__control18 around it for valid markup. It holds the Clear pill and both
         /// tool icons, and is stored in EditNumberControl with the l10 class.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlEditNumberControl()
         {
                global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
                this.EditNumberControl = @__ctrl;
                @__ctrl.ID = "EditNumberControl";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l10");
                // Five children in order: nested-table opening with Clear pill, code icon, cell
                // break, number icon and nested-table close.
                global::System.Web.UI.LiteralControl __ctrl19;
                __ctrl19 = this.__BuildControl__control19();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl19);
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl20;
                __ctrl20 = this.__BuildControl__control20();
                __parser.AddParsedSubObject(__ctrl20);
                global::System.Web.UI.LiteralControl __ctrl21;
                __ctrl21 = this.__BuildControl__control21();
                __parser.AddParsedSubObject(__ctrl21);
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl22;
                __ctrl22 = this.__BuildControl__control22();
                __parser.AddParsedSubObject(__ctrl22);
                global::System.Web.UI.LiteralControl __ctrl23;
                __ctrl23 = this.__BuildControl__control23();
                __parser.AddParsedSubObject(__ctrl23);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2344,
                        752,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the row and table opened by __BuildControl__control18, after EditNumberControl
         /// has supplied the second cell.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control24()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n</tr>\r\n</table>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3096,
                        21,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the value toolbar div from three children: label markup, the tool cell and
         /// closing markup. It is stored in EditValueControls with the
         /// container-edit-value-controls class.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditValueControls()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditValueControls = @__ctrl;
                @__ctrl.ID = "EditValueControls";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-value-controls");
                // The local is named __ctrl24 but holds the output of __BuildControl__control18.
                // Local names here are only labels and do not reflect positions.
                global::System.Web.UI.LiteralControl __ctrl24;
                __ctrl24 = this.__BuildControl__control18();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl24);
                global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl25;
                __ctrl25 = this.__BuildControlEditNumberControl();
                __parser.AddParsedSubObject(__ctrl25);
                global::System.Web.UI.LiteralControl __ctrl26;
                __ctrl26 = this.__BuildControl__control24();
                __parser.AddParsedSubObject(__ctrl26);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        2148,
                        975,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal between the value toolbar and the value area.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control25()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3123,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Short whitespace literal that opens EditValue, before the read-only branch.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control26()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3195,
                        4,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Emits two empty read-only divs with the ids Readonly:Tile:Single and
         /// Readonly:Tile:Multi. Each has the edit-read-only and select-element classes and a
         /// scrollable attribute of 1, matching the Single and Multi naming of the editable areas
         /// further down.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control27()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"Readonly:Tile:Single\" class=\"edit-read-only select-element" +
                        "\" scrollable=\"1\"></div>\r\n<div id=\"Readonly:Tile:Multi\" class=\"edit-read-only s" +
                        "elect-element\" scrollable=\"1\"></div>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3237,
                        189,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the read-only branch div, stored in EditReadonly. Unlike the neighbouring
         /// containers, it sets no class attribute; its one child is the literal holding both
         /// read-only divs.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditReadonly()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditReadonly = @__ctrl;
                @__ctrl.ID = "EditReadonly";
                global::System.Web.UI.LiteralControl __ctrl27;
                __ctrl27 = this.__BuildControl__control27();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl27);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3199,
                        233,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal between the read-only branch and the editable branch inside
         /// EditValue.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control28()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3432,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Short whitespace literal that opens EditEditable, before the form.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control29()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3478,
                        4,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Opens Edit:Container:Single and fills it with a div carrying the edit-text-single,
         /// no-events and hide classes, and a caret built from an outer and an inner div. The
         /// container is left open, so EditableTileSingle becomes its last child;
         /// __BuildControl__control32 closes it.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control31()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div id=\"Edit:Container:Single\" class=\"container-edit-value-single\">" +
                        "\r\n<div id=\"Edit:Virtual:Single\" class=\"edit-text-single no-events hide\"></div>" +
                        "\r\n<div id=\"Edit:Caret:Outer:Single\" class=\"edit-caret-single\"><div id=\"Edit:Car" +
                        "et:Inner:Single\" class=\"position-absolute\"></div></div>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3533,
                        288,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Text area for the Single variant, stored in EditableTileSingle with spellcheck on and
         /// scrollable set to 1. Focus, blur, focusout, mouseup, scroll, paste and drop call script
         /// functions with 'Edit' and 'Single'. Paste passes false and drop passes true to
         /// EditTransferText. Keydown goes to _$EventBlockEnter, a handler the Multi text area does
         /// not have.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageTextArea __BuildControlEditableTileSingle()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageTextArea @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageTextArea();
                this.EditableTileSingle = @__ctrl;
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                // The server ID is EditableTileSingle, while the DisplayID set just below is
                // Editable:Tile:Single. The two names are separate values, and changing one does
                // not change the other.
                @__ctrl.ID = "EditableTileSingle";
                ((global::GALTAVO.Framework.WebApps.WebControls.WebControlBase)(@__ctrl)).DisplayID = "Editable:Tile:Single";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-text-single");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("spellcheck", "true");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onfocusout", "EditFocusOut();");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onfocus", "EditFocus( \'Edit\', \'Single\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onblur", "EditBlur( \'Edit\', \'Single\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onmouseup", "EditMouse( event );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onscroll", "EditScroll( \'Edit\', \'Single\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onpaste", "EditTransferText( event, \'Edit\', \'Single\', false );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ondrop", "EditTransferText( event, \'Edit\', \'Single\', true );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onkeydown", "_$EventBlockEnter( event );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("scrollable", "1");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3821,
                        496,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the Single container and opens Edit:Container:Multi with the same hidden-text
         /// and caret structure, using Multi in each id and edit-text-multi and edit-caret-multi as
         /// classes. The container is left open for EditableTileMulti.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control32()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n</div>\r\n\r\n\r\n\r\n<div id=\"Edit:Container:Multi\" class=\"container-edit-valu" +
                        "e-multi\">\r\n<div id=\"Edit:Virtual:Multi\" class=\"edit-text-multi no-events hide\"></" +
                        "div>\r\n<div id=\"Edit:Caret:Outer:Multi\" class=\"edit-caret-multi\"><div id=\"Edit:Car" +
                        "et:Inner:Multi\" class=\"position-absolute\"></div></div>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        4317,
                        293,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Text area for the Multi variant, stored in EditableTileMulti. It has the same handlers
         /// as the Single one with 'Multi' in place of 'Single', except that no keydown handler is
         /// set.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageTextArea __BuildControlEditableTileMulti()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageTextArea @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageTextArea();
                this.EditableTileMulti = @__ctrl;
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                @__ctrl.ID = "EditableTileMulti";
                ((global::GALTAVO.Framework.WebApps.WebControls.WebControlBase)(@__ctrl)).DisplayID = "Editable:Tile:Multi";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-text-multi");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("spellcheck", "true");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onfocusout", "EditFocusOut();");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onfocus", "EditFocus( \'Edit\', \'Multi\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onblur", "EditBlur( \'Edit\', \'Multi\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onmouseup", "EditMouse( event );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onscroll", "EditScroll( \'Edit\', \'Multi\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onpaste", "EditTransferText( event, \'Edit\', \'Multi\', false );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ondrop", "EditTransferText( event, \'Edit\', \'Multi\', true );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("scrollable", "1");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        4610,
                        448,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the Multi container and emits four hidden inputs with the ids
         /// Hidden:Tile:ProjectId, TileId, StatusId and IsSingleLine. They have no value attribute
         /// and are literal text, so no member of this class refers to them.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control33()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n</div>\r\n\r\n\r\n\r\n<input id=\"Hidden:Tile:ProjectId\" type=\"hidden\" />\r\n<input " +
                        "id=\"Hidden:Tile:TileId\" type=\"hidden\" />\r\n<input id=\"Hidden:Tile:StatusId\" typ" +
                        "e=\"hidden\" />\r\n<input id=\"Hidden:Tile:IsSingleLine\" type=\"hidden\" />\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        5058,
                        225,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the form named Tile:Edit:Form that holds both editor containers, both text areas
         /// and the hidden inputs. It gets no ID and is not stored in a member, so it is reachable
         /// only through the Controls collection of EditEditable.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageForm __BuildControl__control30()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageForm @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageForm();
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "Tile:Edit:Form");
                // Five children in order: Single container opening, Single text area, Single close
                // with Multi opening, Multi text area, and Multi close with the hidden inputs.
                // Moving a text area breaks its nesting inside its container div.
                global::System.Web.UI.LiteralControl __ctrl31;
                __ctrl31 = this.__BuildControl__control31();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl31);
                global::GALTAVO.Framework.WebApps.WebControls.PageTextArea __ctrl32;
                __ctrl32 = this.__BuildControlEditableTileSingle();
                __parser.AddParsedSubObject(__ctrl32);
                global::System.Web.UI.LiteralControl __ctrl33;
                __ctrl33 = this.__BuildControl__control32();
                __parser.AddParsedSubObject(__ctrl33);
                global::GALTAVO.Framework.WebApps.WebControls.PageTextArea __ctrl34;
                __ctrl34 = this.__BuildControlEditableTileMulti();
                __parser.AddParsedSubObject(__ctrl34);
                global::System.Web.UI.LiteralControl __ctrl35;
                __ctrl35 = this.__BuildControl__control33();
                __parser.AddParsedSubObject(__ctrl35);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3482,
                        1816,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Short whitespace literal after the form, closing out EditEditable's children.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control34()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        5298,
                        4,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the editable branch div, stored in EditEditable without a class. Its children
         /// are a whitespace literal, the form and another whitespace literal.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditEditable()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditEditable = @__ctrl;
                @__ctrl.ID = "EditEditable";
                global::System.Web.UI.LiteralControl __ctrl29;
                __ctrl29 = this.__BuildControl__control29();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl29);
                global::GALTAVO.Framework.WebApps.WebControls.PageForm __ctrl30;
                __ctrl30 = this.__BuildControl__control30();
                __parser.AddParsedSubObject(__ctrl30);
                global::System.Web.UI.LiteralControl __ctrl36;
                __ctrl36 = this.__BuildControl__control34();
                __parser.AddParsedSubObject(__ctrl36);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3440,
                        1868,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Short whitespace literal placed after EditEditable as the last child of EditValue.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control35()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        5308,
                        4,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the value area div, stored in EditValue with the container-edit-value class. It
         /// holds the read-only branch and then the editable branch, each followed by whitespace.
         /// Both branches are always added to the tree, whatever their later visibility.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditValue()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditValue = @__ctrl;
                @__ctrl.ID = "EditValue";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-value");
                // Five children: leading whitespace, EditReadonly, whitespace, EditEditable and
                // trailing whitespace, added in that order.
                global::System.Web.UI.LiteralControl __ctrl25;
                __ctrl25 = this.__BuildControl__control26();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl25);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl26;
                __ctrl26 = this.__BuildControlEditReadonly();
                __parser.AddParsedSubObject(__ctrl26);
                global::System.Web.UI.LiteralControl __ctrl28;
                __ctrl28 = this.__BuildControl__control28();
                __parser.AddParsedSubObject(__ctrl28);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl35;
                __ctrl35 = this.__BuildControlEditEditable();
                __parser.AddParsedSubObject(__ctrl35);
                global::System.Web.UI.LiteralControl __ctrl37;
                __ctrl37 = this.__BuildControl__control35();
                __parser.AddParsedSubObject(__ctrl37);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        3131,
                        2187,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal between the value area and the header inside EditContainer.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control36()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        5318,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Opens the header table. Its first cell shows spans with the ids Display:Tile:Category,
         /// Display:Tile:Description and Display:Tile:Status, separated by ' : ' and ' :: '. It
         /// then opens the Edit:Header:Counts cell with nested tables down to the first cell of the
         /// Display:Tile:AttachmentCount table, which is left open for the attachments image.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control37()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height table-fixed\">\r\n<tr>\r\n<td class=\"" +
                        "full-width l10 nowrap overflow-hide ellipsis\">\r\n\r\n<span id=\"Display:Tile:Category" +
                        "\" class=\"cff9 bold f14 select-element\"></span>\r\n<span class=\"c9cf f13\"> : </sp" +
                        "an>\r\n<span id=\"Display:Tile:Description\" class=\"cfff bold f14 select-element\">" +
                        "</span>\r\n<span class=\"c9cf f13\"> :: </span>\r\n<span id=\"Display:Tile:Status\" cla" +
                        "ss=\"f14\"></span>\r\n\r\n</td>\r\n\r\n<td id=\"Edit:Header:Counts\" class=\"w400\">\r\n\r\n<" +
                        "table class=\"align-right\">\r\n<tr>\r\n<td class=\"r10\">\r\n\r\n<div class=\"edit-toolbar" +
                        " hand\">\r\n\r\n<table id=\"Display:Tile:AttachmentCount\">\r\n<tr>\r\n<td>");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        5392,
                        606,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Attachments toolbar image with the edit-tool class. It has no click handler, no title
         /// and no ID, and it sits in the cell left open by __BuildControl__control37.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control38()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Toolbar_Attachments.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-tool");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        5998,
                        99,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the image cell and adds a pill whose inner div, with the id
         /// Display:Tile:ItemCount:@, starts with the text 0. The row stays open so
         /// EditAttachCountAdd becomes its next cell.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control39()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"r5\"><div class=\"edit-pill-all-on\"><div id=\"Display:Tile:" +
                        "ItemCount:@\" class=\"edit-pill-cutout\">0</div></div></td>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        6097,
                        136,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Add-attachment icon. Its click calls AttachmentImportOpen( event, 'Edit' ). It has no
         /// ID of its own and is reached through its parent cell.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control40()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Add.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "AttachmentImportOpen( event, \'Edit\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Add new entry attachment");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        6290,
                        170,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds a td cell, stored in EditAttachCountAdd with the l5 r5 classes, whose only child
         /// is the add-attachment icon. Keeping the cell as a member gives other code one handle
         /// for the cell and the icon inside it.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlEditAttachCountAdd()
         {
                global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
                this.EditAttachCountAdd = @__ctrl;
                @__ctrl.ID = "EditAttachCountAdd";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l5 r5");
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl38;
                __ctrl38 = this.__BuildControl__control40();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl38);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        6233,
                        232,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the attachments row, table, toolbar div and counts cell. It then opens the
         /// Edit:Header:Findings cell with a toolbar div and the Display:Tile:FindingCount table,
         /// leaving its first cell open for DisplayTileFindingIcon.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control41()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n</tr>\r\n</table>\r\n\r\n</div>\r\n\r\n</td>\r\n<td id=\"Edit:Header:Findings\" class=\"r5" +
                        "\">\r\n\r\n<div class=\"edit-toolbar\">\r\n\r\n<table id=\"Display:Tile:FindingCount\">\r\n" +
                        "<tr>\r\n<td class=\"r5\">");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        6465,
                        174,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Findings toolbar image with the edit-tool class. It is stored in DisplayTileFindingIcon
         /// and given an ID, unlike the attachments toolbar image, which has neither.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControlDisplayTileFindingIcon()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                this.DisplayTileFindingIcon = @__ctrl;
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                @__ctrl.ID = "DisplayTileFindingIcon";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Toolbar_Findings.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-tool");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        6639,
                        124,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the findings icon cell and adds three pills labelled A, B and C. Each has a
         /// Display:Tile:Pill id and a Display:Tile:ItemCount count div starting at 0. The row
         /// stays open for EditFindingCountAdd.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control42()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("</td>\r\n\r\n<td class=\"r5\"><div id=\"Display:Tile:Pill:A\" class=\"edit-pill-a-o" +
                        "n\"><div class=\"edit-pill-left\">A</div><div id=\"Display:Tile:ItemCount:A\" class=" +
                        "\"edit-pill-right\">0</div></div></td>\r\n\r\n<td class=\"r5\"><div id=\"Display:Tile:P" +
                        "ill:B\" class=\"edit-pill-b-on\"><div class=\"edit-pill-left\">B</div><div id=\"Displa" +
                        "y:Tile:ItemCount:B\" class=\"edit-pill-right\">0</div></div></td>\r\n\r\n<td class=\"r5\"" +
                        "><div id=\"Display:Tile:Pill:C\" class=\"edit-pill-c-on\"><div class=\"edit-pill-left" +
                        "\">C</div><div id=\"Display:Tile:ItemCount:C\" class=\"edit-pill-right\">0</div></div" +
                        "></td>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        6763,
                        561,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Add-finding icon whose click calls EditNewFinding( event ). Unlike the attachment icon,
         /// it passes no 'Edit' argument.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::GALTAVO.Framework.WebApps.WebControls.PageImage __BuildControl__control43()
         {
                global::GALTAVO.Framework.WebApps.WebControls.PageImage @__ctrl;
                @__ctrl = new global::GALTAVO.Framework.WebApps.WebControls.PageImage();
                @__ctrl.ApplyStyleSheetSkin(this.Page);
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("src", "Images/Application/Edit_Add.png");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "edit-icon");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "EditNewFinding( event );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Add new entry finding");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7382,
                        153,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds a td cell, stored in EditFindingCountAdd with the l5 r5 classes, holding only
         /// the add-finding icon. It sits after the three pills in the findings row.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlTableCell __BuildControlEditFindingCountAdd()
         {
                global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
                this.EditFindingCountAdd = @__ctrl;
                @__ctrl.ID = "EditFindingCountAdd";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l5 r5");
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl43;
                __ctrl43 = this.__BuildControl__control43();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl43);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7324,
                        216,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the findings row, table, toolbar div and cell, then the counts table, the
         /// Edit:Header:Counts cell and the outer header table. All tags opened in
         /// __BuildControl__control37 and __BuildControl__control41 end here.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control44()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n</tr>\r\n</table>\r\n\r\n</div>\r\n\r\n</td>\r\n\r\n</tr>\r\n</table>\r\n\r\n</td>\r\n</tr>\r\n" +
                        "</table>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7540,
                        85,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the header div, stored in EditHeader with the container-edit-header class, from
         /// nine children. Literals alternate with the attachments image, the attachment add cell,
         /// the findings icon and the finding add cell, so each literal's open tags are closed by a
         /// later literal.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditHeader()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditHeader = @__ctrl;
                @__ctrl.ID = "EditHeader";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-header");
                // The order is fixed: header opening, attachments image, attachment pill,
                // attachment add cell, findings opening, findings icon, A/B/C pills, finding add
                // cell and header close. Skipping any one leaves an unclosed tag.
                global::System.Web.UI.LiteralControl __ctrl37;
                __ctrl37 = this.__BuildControl__control37();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl37);
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl38;
                __ctrl38 = this.__BuildControl__control38();
                __parser.AddParsedSubObject(__ctrl38);
                global::System.Web.UI.LiteralControl __ctrl39;
                __ctrl39 = this.__BuildControl__control39();
                __parser.AddParsedSubObject(__ctrl39);
                global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl40;
                __ctrl40 = this.__BuildControlEditAttachCountAdd();
                __parser.AddParsedSubObject(__ctrl40);
                global::System.Web.UI.LiteralControl __ctrl41;
                __ctrl41 = this.__BuildControl__control41();
                __parser.AddParsedSubObject(__ctrl41);
                global::GALTAVO.Framework.WebApps.WebControls.PageImage __ctrl42;
                __ctrl42 = this.__BuildControlDisplayTileFindingIcon();
                __parser.AddParsedSubObject(__ctrl42);
                global::System.Web.UI.LiteralControl __ctrl43;
                __ctrl43 = this.__BuildControl__control42();
                __parser.AddParsedSubObject(__ctrl43);
                global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl44;
                __ctrl44 = this.__BuildControlEditFindingCountAdd();
                __parser.AddParsedSubObject(__ctrl44);
                global::System.Web.UI.LiteralControl __ctrl45;
                __ctrl45 = this.__BuildControl__control44();
                __parser.AddParsedSubObject(__ctrl45);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        5326,
                        2305,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal between the header and the project line.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control45()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7631,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Opens a fixed-layout table with one centred cell that has l30, r30, nowrap and ellipsis
         /// classes. The cell is left open for the project name span and the client container, and
         /// __BuildControl__control50 closes it.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control46()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<table class=\"full-width full-height table-fixed\">\r\n<tr>\r\n<td class=\"" +
                        "full-width center l30 r30 nowrap overflow-hide ellipsis\">\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7707,
                        134,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds an empty span for the project name, stored in EditProjectName with bold and
         /// select-element classes. It has no children, so it renders empty unless other code adds
         /// text.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditProjectName()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
                this.EditProjectName = @__ctrl;
                @__ctrl.ID = "EditProjectName";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "cfff bold f14 select-element");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7841,
                        81,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal between the project name span and the client container.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control47()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7922,
                        4,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Emits an opening square bracket in a span with the dim class, placed before the client
         /// span.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control48()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<span class=\"dim\">[</span>\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7995,
                        32,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the client span, stored in EditProjectClient, titled Client information. Its
         /// handler is on the contextmenu event rather than click and calls CommonClientPopup(
         /// event, this, 'Edit' ). The span has no children, so its text must come from elsewhere.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditProjectClient()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
                this.EditProjectClient = @__ctrl;
                @__ctrl.ID = "EditProjectClient";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "c9cf hand");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("oncontextmenu", "CommonClientPopup( event, this, \'Edit\' );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("title", "Client information");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        8027,
                        149,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Emits the closing square bracket in a span with the dim class, after the client span.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control49()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n<span class=\"dim\">]</span>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        8176,
                        32,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Wraps the bracketed client span in another span, stored in EditProjectClientContainer
         /// with the l10 f12 classes. Holding the wrapper lets the brackets and client text be
         /// handled as one unit.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditProjectClientContainer()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
                this.EditProjectClientContainer = @__ctrl;
                @__ctrl.ID = "EditProjectClientContainer";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "l10 f12");
                // Three children: opening bracket, client span and closing bracket, in that order.
                global::System.Web.UI.LiteralControl __ctrl46;
                __ctrl46 = this.__BuildControl__control48();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl46);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl47;
                __ctrl47 = this.__BuildControlEditProjectClient();
                __parser.AddParsedSubObject(__ctrl47);
                global::System.Web.UI.LiteralControl __ctrl48;
                __ctrl48 = this.__BuildControl__control49();
                __parser.AddParsedSubObject(__ctrl48);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7926,
                        289,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Closes the centred cell, row and table opened by __BuildControl__control46.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control50()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n</td>\r\n</tr>\r\n</table>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        8215,
                        30,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the project line div, stored in EditProject with the container-edit-project
         /// class. Its children are the table opening, name span, whitespace, bracketed client
         /// container and table close.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditProject()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditProject = @__ctrl;
                @__ctrl.ID = "EditProject";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-project");
                global::System.Web.UI.LiteralControl __ctrl50;
                __ctrl50 = this.__BuildControl__control46();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl50);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl51;
                __ctrl51 = this.__BuildControlEditProjectName();
                __parser.AddParsedSubObject(__ctrl51);
                global::System.Web.UI.LiteralControl __ctrl52;
                __ctrl52 = this.__BuildControl__control47();
                __parser.AddParsedSubObject(__ctrl52);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl53;
                __ctrl53 = this.__BuildControlEditProjectClientContainer();
                __parser.AddParsedSubObject(__ctrl53);
                global::System.Web.UI.LiteralControl __ctrl54;
                __ctrl54 = this.__BuildControl__control50();
                __parser.AddParsedSubObject(__ctrl54);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        7639,
                        612,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal between the project line and the button bar.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control51()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        8251,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Emits a centred row of four buttons. Cancel calls EditClose( 'Edit' ). Buttons titled
         /// as saving the entry as not applicable, incomplete and completed call EditSave with 10,
         /// 30 and 40. Their cells carry the ids Edit:Button:NotApplicable, Edit:Button:Incomplete
         /// and Edit:Button:Completed, and the Cancel label's inner div carries Edit:Button:Cancel.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control52()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n<div>\r\n\r\n<table class=\"align-center\">\r\n<tr>\r\n<td class=\"l10 r10\"><di" +
                        "v class=\"filter filter-cancel\" onclick=\"EditClose( \'Edit\' );\"><div id=\"Edit:Bu" +
                        "tton:Cancel\" class=\"filter-inner\">Cancel</div></div></td>\r\n\r\n<td id=\"Edit:Button" +
                        ":NotApplicable\" class=\"l10 r10\"><div class=\"filter filter-not-applicable\" onclic" +
                        "k=\"EditSave( 10 );\" title=\"Save entry as not applicable\"><div class=\"filter-inner" +
                        "\">Not Applicable</div></div></td>\r\n\r\n<td id=\"Edit:Button:Incomplete\" class=\"l10" +
                        " r10\"><div class=\"filter filter-incomplete\" onclick=\"EditSave( 30 );\" title=\"Save" +
                        " entry as incomplete\"><div class=\"filter-inner\">Incomplete</div></div></td>\r\n\r\n<" +
                        "td id=\"Edit:Button:Completed\" class=\"l10 r10\"><div class=\"filter filter-complet" +
                        "ed\" onclick=\"EditSave( 40 );\" title=\"Save entry as completed\"><div class=\"filter" +
                        "-inner\">Completed</div></div></td>\r\n</tr>\r\n</table>\r\n\r\n</div>\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        8327,
                        855,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the button bar div, stored in EditButtons with the container-edit-buttons class.
         /// Its only child is the literal holding all four buttons, so none of the buttons is a
         /// server control.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditButtons()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditButtons = @__ctrl;
                @__ctrl.ID = "EditButtons";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit-buttons");
                global::System.Web.UI.LiteralControl __ctrl49;
                __ctrl49 = this.__BuildControl__control52();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl49);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        8259,
                        929,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Whitespace literal that ends EditContainer's children.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.LiteralControl __BuildControl__control53()
         {
                global::System.Web.UI.LiteralControl @__ctrl;
                @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n");
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        9188,
                        8,
                        true};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Builds the root div, stored in EditContainer with the container-edit class, a fixed
         /// attribute of 1 and a touchmove handler that calls CommonNoDrag( event ). It appends 21
         /// children: ten section containers, each preceded by a whitespace literal, plus one
         /// closing whitespace literal.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlEditContainer()
         {
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
                this.EditContainer = @__ctrl;
                @__ctrl.ID = "EditContainer";
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "container-edit");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ontouchmove", "CommonNoDrag( event );");
                ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("fixed", "1");
                // Section order in the output: options toolbar, options list, reminders toolbar,
                // reminders list, footer, value toolbar, value area, header, project line and
                // buttons. This is the order in which they appear in the page source, whatever
                // their visual placement.
                global::System.Web.UI.LiteralControl __ctrl2;
                __ctrl2 = this.__BuildControl__control2();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
                __parser.AddParsedSubObject(__ctrl2);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
                __ctrl3 = this.__BuildControlEditOptionsControls();
                __parser.AddParsedSubObject(__ctrl3);
                global::System.Web.UI.LiteralControl __ctrl7;
                __ctrl7 = this.__BuildControl__control7();
                __parser.AddParsedSubObject(__ctrl7);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl9;
                __ctrl9 = this.__BuildControlEditOptionsContainer();
                __parser.AddParsedSubObject(__ctrl9);
                global::System.Web.UI.LiteralControl __ctrl15;
                __ctrl15 = this.__BuildControl__control9();
                __parser.AddParsedSubObject(__ctrl15);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl17;
                __ctrl17 = this.__BuildControlEditRemindersControls();
                __parser.AddParsedSubObject(__ctrl17);
                global::System.Web.UI.LiteralControl __ctrl25;
                __ctrl25 = this.__BuildControl__control14();
                __parser.AddParsedSubObject(__ctrl25);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl27;
                __ctrl27 = this.__BuildControlEditRemindersContainer();
                __parser.AddParsedSubObject(__ctrl27);
                global::System.Web.UI.LiteralControl __ctrl34;
                __ctrl34 = this.__BuildControl__control16();
                __parser.AddParsedSubObject(__ctrl34);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl36;
                __ctrl36 = this.__BuildControlEditFooter();
                __parser.AddParsedSubObject(__ctrl36);
                global::System.Web.UI.LiteralControl __ctrl38;
                __ctrl38 = this.__BuildControl__control17();
                __parser.AddParsedSubObject(__ctrl38);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl46;
                __ctrl46 = this.__BuildControlEditValueControls();
                __parser.AddParsedSubObject(__ctrl46);
                global::System.Web.UI.LiteralControl __ctrl50;
                __ctrl50 = this.__BuildControl__control25();
                __parser.AddParsedSubObject(__ctrl50);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl51;
                __ctrl51 = this.__BuildControlEditValue();
                __parser.AddParsedSubObject(__ctrl51);
                global::System.Web.UI.LiteralControl __ctrl57;
                __ctrl57 = this.__BuildControl__control36();
                __parser.AddParsedSubObject(__ctrl57);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl58;
                __ctrl58 = this.__BuildControlEditHeader();
                __parser.AddParsedSubObject(__ctrl58);
                global::System.Web.UI.LiteralControl __ctrl62;
                __ctrl62 = this.__BuildControl__control45();
                __parser.AddParsedSubObject(__ctrl62);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl63;
                __ctrl63 = this.__BuildControlEditProject();
                __parser.AddParsedSubObject(__ctrl63);
                global::System.Web.UI.LiteralControl __ctrl64;
                __ctrl64 = this.__BuildControl__control51();
                __parser.AddParsedSubObject(__ctrl64);
                global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl66;
                __ctrl66 = this.__BuildControlEditButtons();
                __parser.AddParsedSubObject(__ctrl66);
                global::System.Web.UI.LiteralControl __ctrl71;
                __ctrl71 = this.__BuildControl__control53();
                __parser.AddParsedSubObject(__ctrl71);
                object[] __pinspectorTraceParameters = new object[] {
                        @__ctrl,
                        null,
                        81,
                        9121,
                        false};
                this.__PageInspector_SetTraceData(__pinspectorTraceParameters);
                return @__ctrl;
         }
         
         /// <summary>
         /// Takes the control to fill as a parameter and adds EditContainer as its child.
         /// FrameworkInitialize passes this, so the tree is attached to the current instance.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         private void __BuildControlTree(controls_edit_ascx __ctrl)
         {
                // View state is turned off on the user control before any child is added. In
                // ASP.NET, a container with view state disabled also stops its children from
                // saving it, so no state from this tree survives a postback.
                __ctrl.EnableViewState = false;
                global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
                @__ctrl1 = this.__BuildControlEditContainer();
                System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
                // The root div is the only direct child of the user control; every other element
                // in the tree sits below it.
                __parser.AddParsedSubObject(__ctrl1);
         }
         
         /// <summary>
         /// Runs during control construction, before Init. This is the first point where the tree,
         /// and the base members it fills, exist.
         /// </summary>
         [System.Diagnostics.DebuggerNonUserCodeAttribute()]
         protected override void FrameworkInitialize()
         {
                // Base initialization comes first, then the tree is built. Reversing these, or
                // skipping the second call, leaves every member assigned by the builders null.
                base.FrameworkInitialize();
                __BuildControlTree(this);
         }
         
         /// <summary>
         /// Static initializer that resolves the tracing method once, when the type is first used.
         /// Every builder reaches it through __PageInspector_SetTraceData, so whether tracing
         /// happens is decided once per application domain, not per request.
         /// </summary>
         private static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = ASP.controls_edit_ascx.__PageInspector_LoadHelper("SetTraceData");
#pragma warning restore 1591
      }
   }
