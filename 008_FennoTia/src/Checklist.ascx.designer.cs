public partial class Controls_Checklist {

    protected global::System.Web.UI.HtmlControls.HtmlTableCell CheckResultsSort;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell CheckResultsIcon;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CheckListControls;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CheckResultsContainer;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell CheckOptionsSort;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell CheckOptionsIcon;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CheckOptionsControls;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CheckOptionsContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CheckFooter;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CheckContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CheckContextMenu;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PopupCheckContextMenu;
}
