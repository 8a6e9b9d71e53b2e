/*
 * Declares the server controls and typed accessors of the finding summary user control and sets it
 * up on each load. The options icon is hidden when the current operator's project is read-only,
 * and the context menu is filled with view and delete entries.
 */
using System;
using System.Web;
using System.Web.Profile;

using GALTAVO.Framework.Extensions;

using FennoTia.WebApps;

/// <summary>
///'Controls_Finding_Summary'クラスのプロパティ
/// </summary>
public partial class Controls_Finding_Summary : System.Web.UI.UserControl
{
  protected System.Web.UI.HtmlControls.HtmlTableCell      SummaryOptionsIcon;
  protected System.Web.UI.HtmlControls.HtmlGenericControl SummaryControls;
  protected System.Web.UI.HtmlControls.HtmlGenericControl SummaryResultsContainer;
  protected System.Web.UI.HtmlControls.HtmlGenericControl SummaryFooter;
  protected System.Web.UI.HtmlControls.HtmlGenericControl SummaryContainer;
  protected System.Web.UI.HtmlControls.HtmlGenericControl SummaryContextMenu;
  protected System.Web.UI.HtmlControls.HtmlGenericControl PopupSummaryContextMenu;

  /// <summary>
  /// Hides the base Profile with a cast of Context.Profile to DefaultProfile. The cast throws if
  /// the configured profile is of another type.
  /// </summary>
  protected new DefaultProfile   Profile             { get { return (DefaultProfile)Context.Profile;               } }
  /// <summary>
  /// Casts the running application to ASP.global_asax in the same way, and throws on a different
  /// type.
  /// </summary>
  protected    ASP.global_asax   ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance;  } }
  
  protected void Page_Load(object oSender, EventArgs oEventArgs)
  {
    // Begin Show/Hide Summary Options ================================================================================
    // Hide the summary options when the operator's project is read-only
    Operator oOperator = Operator.Load(Page);
    
    // With Visible false, the icon is left out of the output entirely. The check runs on every
    // load, so a change to the project's read-only state shows on the next request.
    SummaryOptionsIcon.Visible = !(oOperator.Project.IsReadOnly);
    // End Show/Hide Summary Options ==================================================================================
    
    // Begin Populate Context Menu ====================================================================================
    _PopulateContextMenu();
    // End Populate Context Menu ======================================================================================
  }

  // Begin Populate Context Menu ====================================================================================
  private void _PopulateContextMenu()
  {
    // The menu is built on the SummaryContextMenu div, and each call below adds to it in turn, so
    // the order of these calls is the order in which the entries are added.
    FennoTia.WebApps.Menu oMenu = new FennoTia.WebApps.Menu(SummaryContextMenu);

    oMenu.AddItem    ("View Finding",   "*SummaryContextView",   true,  false);
    oMenu.AddSeparator();
    oMenu.AddItem    ("Delete Finding", "*SummaryContextDelete", true,  false);
    oMenu.AddItem    ("Delete Finding", "",                      false, false);
  }
  // End Populate Context Menu ======================================================================================
}
