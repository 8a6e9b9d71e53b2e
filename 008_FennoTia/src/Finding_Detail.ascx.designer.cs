public partial class Controls_Finding_Detail {

    protected global::GALTAVO.Framework.WebApps.WebControls.PageImage DetailOptionsIcon;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailOptionsControls;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailDescriptionContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailRecommendationContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailFooter;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailControlDescription;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailControl_A;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailControl_B;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailControl_C;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell DetailClearDescription;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailControlRecommendation;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell DetailNumberControl;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailValueControls;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailReadonly;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageTextArea EditableFindingDescription;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageTextArea EditableFindingRecommendation;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailEditable;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailValue;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell DetailAttachCountAdd;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailHeader;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailProjectName;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailProjectClient;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailProjectClientContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailProject;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailButtons;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl DetailContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl EditItemContextMenu;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PopupEditItemContextMenu;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl EditCodeContextMenu;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PopupEditCodeContextMenu;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl EditNumberContextMenu;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PopupEditNumberContextMenu;
}
