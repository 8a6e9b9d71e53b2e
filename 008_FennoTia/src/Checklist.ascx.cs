/*
 * Adapts the checklist control to whether the current operator's project is read-only. On load, it
 * hides the sort, icon and option-editing areas, shifts the results container's bottom offset, and
 * builds the context menu with delete entries tied to the same flag.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using FennoTia;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;

using System.Web.Profile;

using FennoTia.WebApps;
#endregion

public partial class Controls_Checklist : UserControl
{
    #region Event Handlers
    protected void Page_Load(Object oSender, EventArgs oEventArgs)
    {
        // The project's IsReadOnly flag, reached through the loaded operator, drives every
        // visibility, layout and menu choice below.
        Operator oOperator = Operator.Load(this.Page);

        CheckResultsSort.Visible = !oOperator.Project.IsReadOnly;
        CheckResultsIcon.Visible = !oOperator.Project.IsReadOnly;

        CheckOptionsSort.Visible = !oOperator.Project.IsReadOnly;
        CheckOptionsIcon.Visible = !oOperator.Project.IsReadOnly;
        CheckOptionsControls.Visible = !oOperator.Project.IsReadOnly;
        CheckOptionsContainer.Visible = !oOperator.Project.IsReadOnly;

        // With the options area hidden, the results container reaches to 21px from the bottom
        // instead of 253px.
        CheckResultsContainer.Attributes["style"] = oOperator.Project.IsReadOnly ? "bottom: 21px;"
            : "bottom: 253px;";

        _PopulateContextMenu(oOperator.Project.IsReadOnly);
    }

    private void _PopulateContextMenu(Boolean bIsReadonly)
    {
        var oMenu = new FennoTia.WebApps.Menu(CheckContextMenu);

        // Only the delete entries vary with read-only state, in both their action name and their
        // third argument.
        String strDelete = (bIsReadonly) ? "" : "*CheckContextDelete";

        oMenu.AddItem("Check Item As Completed", "*CheckContextSetBox", true, false);
        oMenu.AddItem("Uncheck Item As Incomplete", "*CheckContextSetBox", true, false);
        oMenu.AddItem("Add As Checklist Item", "*CheckContextAddToItems", true, false);
        oMenu.AddSeparator();

        oMenu.AddItem("Edit Checklist Item", "*ListContextEdit", true, false);
        oMenu.AddItem("Edit Option", "*ListContextEdit", true, false);
        oMenu.AddSeparator();

        oMenu.AddItem("Delete Checklist Item", strDelete, !bIsReadonly, false);
        oMenu.AddItem("Delete Option", strDelete, !bIsReadonly, false);
    }
    #endregion

    #region Properties
    /// <summary>
    /// Casts the request's profile and application objects to their site-specific types for typed
    /// access.
    /// </summary>
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
    #endregion
}
