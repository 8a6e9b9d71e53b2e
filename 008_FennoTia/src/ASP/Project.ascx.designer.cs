using System.Web.UI;
using System.Web.UI.HtmlControls;
using GALTAVO.Framework.WebApps.WebControls;

namespace ASP {
    
    
    public class controls_project_ascx : Controls_Project {

        public controls_project_ascx() {
            this.AppRelativeVirtualPath = "~/Controls/Project.ascx";
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree() {
            EnableViewState = false;

            PageImage logo = Prepare(new PageImage(), null,
                "src", "Images/Application/Logo.png",
                "class", "project-logo",
                "title", "About FennoTia...",
                "onclick", "CommonAboutPopup();");

            ProjectContextMenu = new HtmlGenericControl("div");
            ProjectContextMenu.ID = "ProjectContextMenu";

            Add(this,
                new LiteralControl("\r\n\r\n<div id=\"Project:Container\" class=\"project-container\" ontouchmove=\"CommonNoDrag( event );\">\r\n\r\n<table class=\"align-center full-height cell-space-0\">\r\n<tr>\r\n<td class=\"project-right\"></td>\r\n\r\n<td class=\"project-cell project-left project-right\">"),
                logo,
                new LiteralControl("</td>\r\n\r\n<td class=\"project-cell project-left project-right\">\r\n<div>\r\n<div class=\"tile button-completed\" onclick=\"ProjectCreate();\" title=\"Start a new FennoTia project\"><div style=\"width: 200px;\">Start A New Project</div></div>\r\n</div>\r\n<div class=\"t10\">\r\n<div class=\"tile button-active\" onclick=\"ProjectImportPopup();\" title=\"Import a project from an FennoTia project file\"><div style=\"width: 200px;\">Import A Project</div></div>\r\n</div>\r\n</td>\r\n\r\n<td class=\"project-cell project-left project-right\">\r\n\r\n"),
                BuildFilterProjectForm(),
                new LiteralControl("\r\n\r\n"),
                BuildExportForm(),
                new LiteralControl("\r\n\r\n</td>\r\n\r\n<td class=\"project-left\"></td>\r\n</tr>\r\n</table>\r\n\r\n</div>\r\n\r\n\r\n\r\n<div id=\"Filter:Project:MultiPage\" class=\"project-multi-page\"></div>\r\n\r\n\r\n\r\n<div id=\"Filter:Project:ResultContent\" class=\"project-results\"></div>\r\n\r\n\r\n\r\n<div id=\"Popup:Project:ContextMenu\" class=\"popup-container menu b15\">\r\n\r\n"),
                ProjectContextMenu,
                new LiteralControl("\r\n\r\n</div>\r\n\r\n\r\n\r\n"),
                BuildCreatePopup(),
                new LiteralControl("\r\n\r\n\r\n\r\n"),
                BuildImportPopup(),
                new LiteralControl("\r\n\r\n\r\n\r\n<iframe name=\"Project:Frame\" style=\"position: fixed; height: 0px; width: 0px; top: -1000px; left: -1000px;\"></iframe>"));
        }

        private PageForm BuildFilterProjectForm() {
            FilterProjectForm = Prepare(new PageForm(), "FilterProjectForm");

            FilterProjectSearchColumn = Prepare(new PageListBox(), "FilterProjectSearchColumn",
                "name", "Filter:Project:SearchColumn",
                "onkeydown", "_$FilterEnterKey( event, 'Project' );");

            FilterProjectSearchMethod = Prepare(new PageListBox(), "FilterProjectSearchMethod",
                "name", "Filter:Project:SearchMethod",
                "class", "w120",
                "onkeydown", "_$FilterEnterKey( event, 'Project' );");

            FilterProjectSearchText = Prepare(new PageInput(), "FilterProjectSearchText",
                "name", "Filter:Project:SearchText",
                "type", "text",
                "maxlength", "50",
                "class", "w140",
                "onfocus", "_Element( this ).Select();",
                "onkeydown", "_$FilterEnterKey( event, 'Project', false );",
                "title", "Enter search text");

            FilterProjectStatusId = Prepare(new PageListBox(), "FilterProjectStatusId",
                "name", "Filter:Project:StatusId",
                "class", "w120",
                "onkeydown", "_$FilterEnterKey( event, 'Project' );");

            Add(FilterProjectForm,
                new LiteralControl("\r\n\r\n<table id=\"Filter:Project:Table\">\r\n<tr>\r\n<td colspan=\"4\" class=\"b15\"><div class=\"project-filter\">Project Searching &amp; Filtering</div></td>\r\n</tr>\r\n\r\n<tr>\r\n<td class=\"right nowrap r5\">"),
                FilterProjectSearchColumn,
                new LiteralControl(":</td>\r\n\r\n<td class=\"r10\">"),
                FilterProjectSearchMethod,
                new LiteralControl("</td>\r\n\r\n<td colspan=\"2\">"),
                FilterProjectSearchText,
                new LiteralControl("</td>\r\n</tr>\r\n\r\n<tr>\r\n<td colspan=\"4\" class=\"t10\"></td>\r\n</tr>\r\n\r\n<tr>\r\n<td class=\"right nowrap r5\">Project Status:</td>\r\n\r\n<td class=\"r10\">"),
                FilterProjectStatusId,
                new LiteralControl("</td>\r\n\r\n<td class=\"r10 w10\"><div class=\"button popup-dialog-button-out-warning\" style=\"width: 60px;\" onclick=\"_$Filter( 'Project' );\" title=\"Filter projects using the selected criteria\">Filter</div></td>\r\n\r\n<td><div class=\"button popup-dialog-button-out-warning\" style=\"width: 60px;\" onclick=\"_$FilterReset( 'Project' );\" title=\"Reset the current filter criteria\">Reset</div></td>\r\n\r\n</tr>\r\n</table>\r\n\r\n"));

            return FilterProjectForm;
        }

        private PageForm BuildExportForm() {
            PageForm exportForm = Prepare(new PageForm(), null,
                "name", "Project:Export:Form",
                "target", "Project:Frame");

            Add(exportForm,
                new LiteralControl("\r\n\r\n<input name=\"Project:Export:ProjectId\" type=\"hidden\" />\r\n\r\n"));

            return exportForm;
        }

        private PagePopup BuildCreatePopup() {
            PagePopup createPopup = Prepare(new PagePopup(), null);
            createPopup.DisplayID = "Popup:Project:Create";

            PageForm createForm = Prepare(new PageForm(), null,
                "name", "Project:Create:Form");

            Add(createForm,
                new LiteralControl("\r\n\r\n<table class=\"cell-space-4\">\r\n<tbody id=\"Project:Create:ContainerProduct\">\r\n<tr>\r\n<td id=\"Project:Create:LabelProductSource\" class=\"r10 right nowrap\"></td>\r\n<td id=\"Project:Create:ProductSource\" class=\"bold nowrap c9cf overflow-hide ellipsis\" style=\"min-width: 100px; max-width: 300px;\"></td>\r\n</tr>\r\n</tbody>\r\n\r\n<tr>\r\n<td id=\"Project:Create:LabelProductTarget\" class=\"r10 right nowrap\"></td>\r\n<td><input id=\"Project:Create:ProductTarget\" type=\"text\" class=\"w300\" maxlength=\"100\" onfocus=\"_$ElementBoundsExpand( this, true );\" onblur=\"_$ElementBoundsCollapse();\" /></td>\r\n</tr>\r\n\r\n<tbody id=\"Project:Create:ContainerClient\">\r\n<tr>\r\n<td colspan=\"2\"><div style=\"height: 5px;\"></div></td>\r\n</tr>\r\n\r\n<tr>\r\n<td id=\"Project:Create:LabelClientSource\" class=\"r10 right nowrap\"></td>\r\n<td id=\"Project:Create:ClientSource\" class=\"bold nowrap c9cf overflow-hide ellipsis\" style=\"min-width: 100px; max-width: 300px;\"></td>\r\n</tr>\r\n</tbody>\r\n\r\n<tr>\r\n<td id=\"Project:Create:LabelClientTarget\" class=\"r10 right nowrap\"></td>\r\n<td><input id=\"Project:Create:ClientTarget\" type=\"text\" class=\"w300\" maxlength=\"100\" onfocus=\"_$ElementBoundsExpand( this, true );\" onblur=\"_$ElementBoundsCollapse();\" /></td>\r\n</tr>\r\n</table>\r\n\r\n<input id=\"Project:Create:ProjectId\" type=\"hidden\" />\r\n\r\n"));

            ProjectCreateLabelProduct = Prepare(new PageInput(), "ProjectCreateLabelProduct",
                "type", "hidden");

            ProjectCreateLabelClient = Prepare(new PageInput(), "ProjectCreateLabelClient",
                "type", "hidden");

            Add(createPopup,
                new LiteralControl("\r\n\r\n<div class=\"p20\">\r\n\r\n"),
                createForm,
                new LiteralControl("\r\n\r\n"),
                ProjectCreateLabelProduct,
                new LiteralControl("\r\n"),
                ProjectCreateLabelClient,
                new LiteralControl("\r\n\r\n<div class=\"t20\">\r\n\r\n<table class=\"align-center\">\r\n<tr>\r\n<td class=\"l10 r10\"><div id=\"Project:Create:Cancel\" class=\"button popup-dialog-button-out-error\" onclick=\"_$PopupClose( 'Popup:Project:Create' );\">Cancel</div></td>\r\n<td class=\"l10 r10\"><div id=\"Project:Create:Save\" class=\"button popup-dialog-button-out-success\" onclick=\"ProjectSave();\"></div></td>\r\n</tr>\r\n</table>\r\n\r\n</div>\r\n\r\n</div>\r\n\r\n"));

            return createPopup;
        }

        private PagePopup BuildImportPopup() {
            PopupProjectImport = Prepare(new PagePopup(), "PopupProjectImport");
            PopupProjectImport.DisplayID = "Popup:Project:Import";

            ProjectImportForm = Prepare(new PageForm(), "ProjectImportForm",
                "name", "Project:Import:Form",
                "target", "Project:Frame",
                "enctype", "multipart/form-data");

            Add(ProjectImportForm,
                new LiteralControl("\r\n\r\n<table class=\"cell-space-4\">\r\n<tr>\r\n<td>\r\n\r\n<div class=\"button popup-dialog-button-out-warning position-relative overflow-hide\" title=\"Click here to locate and select the project file to import\">\r\n\r\n<div class=\"hand\">Select File</div>\r\n\r\n<input type=\"file\" name=\"Project:Import:File\" onkeydown=\"return false;\" tabindex=\"-1\" onchange=\"ProjectImportDisplay( this );\" />\r\n\r\n</div>\r\n\r\n</td>\r\n<td class=\"l10 nowrap c9cf bold\">[ <span id=\"Project:Import:Display\"></span> ]</td>\r\n</tr>\r\n</table>\r\n\r\n"));

            Add(PopupProjectImport,
                new LiteralControl("\r\n\r\n<div class=\"p20\">\r\n\r\n"),
                ProjectImportForm,
                new LiteralControl("\r\n\r\n<div class=\"t20\">\r\n\r\n<table class=\"align-center\">\r\n<tr>\r\n<td class=\"l10 r10\"><div class=\"button popup-dialog-button-out-error\" onclick=\"_$PopupClose( 'Popup:Project:Import' );\">Cancel</div></td>\r\n<td id=\"Project:Button:Enabled\" class=\"l10 r10\"><div class=\"button popup-dialog-button-out-success\" onclick=\"ProjectImport();\">Import</div></td>\r\n<td id=\"Project:Button:Disabled\" class=\"l10 r10\"><div class=\"button-dim button-inactive\">Import</div></td>\r\n</tr>\r\n</table>\r\n\r\n</div>\r\n\r\n</div>\r\n\r\n"));

            return PopupProjectImport;
        }

        private T Prepare<T>(T control, string id, params string[] attributes) where T : Control {
            control.ApplyStyleSheetSkin(this.Page);
            if (id != null) {
                control.ID = id;
            }
            IAttributeAccessor accessor = (IAttributeAccessor)control;
            for (int index = 0; index + 1 < attributes.Length; index += 2) {
                accessor.SetAttribute(attributes[index], attributes[index + 1]);
            }
            return control;
        }

        private static void Add(Control parent, params object[] children) {
            IParserAccessor parser = (IParserAccessor)parent;
            foreach (object child in children) {
                parser.AddParsedSubObject(child);
            }
        }
    }
}
