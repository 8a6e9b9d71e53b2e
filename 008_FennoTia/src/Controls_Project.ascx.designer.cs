public partial class Controls_Project {

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ProjectContextMenu;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageForm FilterProjectForm;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox FilterProjectSearchColumn;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox FilterProjectSearchMethod;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput FilterProjectSearchText;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox FilterProjectStatusId;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput ProjectCreateLabelProduct;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput ProjectCreateLabelClient;

    protected global::GALTAVO.Framework.WebApps.WebControls.PagePopup PopupProjectImport;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageForm ProjectImportForm;
}
