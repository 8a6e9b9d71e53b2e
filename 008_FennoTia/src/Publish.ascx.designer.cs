public partial class Controls_Publish {

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PublishContainer;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PublishFocusNode;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PublishUseAppendix;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PublishIncludeText;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PublishContextMenu;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PopupPublishContextMenu;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageForm PublishExportForm;
}
