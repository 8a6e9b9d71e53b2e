public partial class Controls_Category {

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CategoryFrame;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CategoryContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CategoryContextMenu;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageForm ConfigurationImportForm;

    protected global::GALTAVO.Framework.WebApps.WebControls.PagePopup PopupConfigurationImport;
}
