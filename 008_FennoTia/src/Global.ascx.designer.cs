public partial class Controls_Global {

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl GlobalAboutVersionNumber;

    protected global::GALTAVO.Framework.WebApps.WebControls.PagePopup PopupGlobalClient;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow GlobalClientNameContainer;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell GlobalClientName;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow GlobalClientPhoneContainer;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell GlobalClientPhone;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow GlobalClientEmailContainer;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell GlobalClientEmail;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox EditableCategoryProjectBreak;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox EditableCategoryIsParagraph;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox EditableCategoryIsEnabled;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden CatgegoryConfigDefaultVisible;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden CatgegoryConfigDefaultParagraph;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox EditableTileConfigProjectBreak;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox EditableTileConfigCategoryId;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox EditableTileConfigIsEnabled;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox EditableTileConfigIsApplicable;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox EditableTileConfigIsSingleLine;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden TileConfigDefaultVisible;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden TileConfigDefaultApplicable;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden TileConfigDefaultSingleLine;

    protected global::GALTAVO.Framework.WebApps.WebControls.PagePopup PopupEditItem;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl SortContextMenu;
}
