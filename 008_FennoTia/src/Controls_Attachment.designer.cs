public partial class Controls_Attachment {

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AttachmentContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AttachmentControls;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell AttachmentsReorder;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageImage AttachmentsReorderIcon;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell AttachmentsIcon;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageImage AttachmentsAddIcon;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AttachmentIconContainer;

    protected global::GALTAVO.Framework.WebApps.WebControls.PagePopup PopupAttachmentImport;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageForm AttachmentImportForm;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput AttachmentImportWarningMB;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput AttachmentImportMaximumMB;

    protected global::GALTAVO.Framework.WebApps.WebControls.PagePopup PopupAttachmentViewer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PopupAttachmentContextMenu;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AttachmentContextMenu;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageForm AttachmentLoadForm;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageForm AttachmentViewForm;
}
