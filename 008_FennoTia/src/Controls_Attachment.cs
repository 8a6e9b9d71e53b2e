/*
 * Prepares the attachment user control on each page load. It copies the operator's image size
 * limits in megabytes into two controls as text, hides the import popup, icon and reorder controls
 * when the project is read-only, and builds the attachment context menu. Only writable projects
 * get a queued client script call to AttachmentCacheIcons.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Xsl;

using GALTAVO.Framework;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.WebControls;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.IO;
using GALTAVO.Framework.Utilities;

public partial class Controls_Attachment : System.Web.UI.UserControl
{
    protected void Page_Load(Object oSender, EventArgs oEventArgs)
    {
        // The operator is loaded from the page on every request, and its Settings and Project
        // values drive all steps below.
        FennoTia.WebApps.Operator Operator = FennoTia.WebApps.Operator.Load(Page);

        // Both limits are stored as strings through ToString, so whatever reads these values gets
        // text, not numbers.
        AttachmentImportWarningMB.Value = Operator.Settings.ImageMaximumWarningMB.ToString();
        AttachmentImportMaximumMB.Value = Operator.Settings.ImageMaximumImportMB.ToString();

        // The import popup and the icon share one condition, so they are always shown or hidden
        // together.
        PopupAttachmentImport.Visible = !Operator.Project.IsReadOnly;
        AttachmentsIcon.Visible = !Operator.Project.IsReadOnly;

        // The menu is filled whether or not the project is read-only.
        _PopulateAttachmentMenu();

        if (Operator.Project.IsReadOnly == true)
        {
            AttachmentsReorder.Visible = false;
        }
        else
        {
            // The script text begins with a tab character.
            AppRequest.Load(Page, false).AddDynamicScriptCode("	AttachmentCacheIcons();", false);
        }

    }

    private void _PopulateAttachmentMenu()
    {
        // The menu is built on the AttachmentContextMenu control, and each item's action string
        // starts with an asterisk.
        FennoTia.WebApps.Menu AttachmentMenu = new FennoTia.WebApps.Menu(AttachmentContextMenu);

        AttachmentMenu.AddItem("Close Attachment", "*AttachmentContextClose", true, false);
        AttachmentMenu.AddItem("View Attachment", "*AttachmentContextView", true, false);
        AttachmentMenu.AddItem("Export Attachment", "*AttachmentContextExport", true, false);
        AttachmentMenu.AddSeparator();
        // The two rotate items are the only ones that pass true as the fourth argument.
        AttachmentMenu.AddItem("Rotate Image 90&deg; CW", "*AttachmentContextRotate90", true, true);
        AttachmentMenu.AddItem("Rotate Image 90&deg; CCW", "*AttachmentContextRotate270", true, true);
        AttachmentMenu.AddItem("Invert Image Color", "*AttachmentContextInvert", true, false);
        AttachmentMenu.AddSeparator();
        AttachmentMenu.AddItem("Delete Attachment", "*AttachmentContextDelete", true, false);
        AttachmentMenu.AddSeparator();
        AttachmentMenu.AddItem("Publish Inline Only", "*AttachmentContextInline", true, false);
        // Each publish label is added twice: once with an action and true, and once with an empty
        // action and false.
        AttachmentMenu.AddItem("Publish Inline Only", "", false, false);
        AttachmentMenu.AddItem("Publish In Appendix Only", "*AttachmentContextAppendix", true, false);
        AttachmentMenu.AddItem("Publish In Appendix Only", "", false, false);
        AttachmentMenu.AddItem("Publish Inline & In Appendix", "*AttachmentContextAll", true, false);
        AttachmentMenu.AddItem("Publish Inline & In Appendix", "", false, false);
        AttachmentMenu.AddItem("Do Not Publish", "*AttachmentContextNone", true, false);
        AttachmentMenu.AddItem("Do Not Publish", "", false, false);
    }
}
