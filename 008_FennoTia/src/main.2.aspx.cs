/*
 * A master page that switches the visible screen by setting the Visible flag of its PlaceHolder
 * controls, one Display method per screen. Each method sets only the placeholders it names. Any
 * placeholder a method does not name keeps whatever visibility it already had, whether from markup
 * or from an earlier call. PlaceHolderPopups is turned on by DisplayEdit and DisplaySystem and is
 * never turned off here. PlaceHolderSystem is turned off only by DisplayEdit.
 */
using GALTAVO.Framework.WebApps.WebControls;

public partial class Main : MasterPage
{
    /// <summary>
    /// Title and heading are read from the PageHeader control on each access rather than stored, so
    /// they track that control's current values.
    /// </summary>
    public override Title PageTitle { get { return PageHeader.Title; } }
    public override Heading PageHeading { get { return PageHeader.Heading; } }
    /// <summary>
    /// The path is root-relative, so it resolves the same from pages at any folder depth.
    /// </summary>
    public override string StyleSheet { get { return "/main.css"; } }

    /// <summary>
    /// Hides the header and options along with the content panels. Summary, System and Popups are
    /// not set here and keep their prior state.
    /// </summary>
    public override void DisplayLogOn()
    {
        PlaceHolderLogOn.Visible = true;
        PlaceHolderOptions.Visible = false;

        PlaceHolderHeader.Visible = false;

        PlaceHolderEdit.Visible = false;
        PlaceHolderDetail.Visible = false;
        PlaceHolderAttachment.Visible = false;
        PlaceHolderChecklist.Visible = false;
        PlaceHolderSettings.Visible = false;
    }

    /// <summary>
    /// Hides only options and the content panels and leaves log-on and header as they were. It can
    /// therefore follow either the log-on screen or a tabbed screen without changing which of those
    /// is shown.
    /// </summary>
    public override void DisplayBusy()
    {
        PlaceHolderOptions.Visible = false;

        PlaceHolderEdit.Visible = false;
        PlaceHolderDetail.Visible = false;
        PlaceHolderAttachment.Visible = false;
        PlaceHolderChecklist.Visible = false;
        PlaceHolderSettings.Visible = false;
    }

    /// <summary>
    /// Shows the options and header with no content panel. Summary, System and Popups are left
    /// unchanged.
    /// </summary>
    public override void DisplayTab()
    {
        PlaceHolderLogOn.Visible = false;
        PlaceHolderOptions.Visible = true;

        PlaceHolderHeader.Visible = true;

        PlaceHolderEdit.Visible = false;
        PlaceHolderDetail.Visible = false;
        PlaceHolderAttachment.Visible = false;
        PlaceHolderChecklist.Visible = false;
        PlaceHolderSettings.Visible = false;

    }

    /// <summary>
    /// Unlike the other content views, this hides System explicitly and shows Popups, but it does
    /// not set Settings.
    /// </summary>
    public override void DisplayEdit()
    {
        PlaceHolderLogOn.Visible = false;
        PlaceHolderOptions.Visible = true;

        PlaceHolderHeader.Visible = true;
        PlaceHolderSystem.Visible = false;

        PlaceHolderAttachment.Visible = false;
        PlaceHolderChecklist.Visible = false;
        PlaceHolderDetail.Visible = false;
        PlaceHolderSummary.Visible = false;
        PlaceHolderPopups.Visible = true;

        PlaceHolderEdit.Visible = true;
    }

    /// <summary>
    /// Does not set System or Popups, so if DisplaySystem ran earlier, both stay visible beside the
    /// summary.
    /// </summary>
    public override void DisplaySummary()
    {
        PlaceHolderLogOn.Visible = false;
        PlaceHolderOptions.Visible = true;

        PlaceHolderHeader.Visible = true;

        PlaceHolderEdit.Visible = false;
        PlaceHolderDetail.Visible = false;
        PlaceHolderAttachment.Visible = false;
        PlaceHolderChecklist.Visible = false;
        PlaceHolderSettings.Visible = false;

        PlaceHolderSummary.Visible = true;
    }

    /// <summary>
    /// Summary is not set here, so a summary made visible earlier stays visible together with the
    /// detail panel.
    /// </summary>
    public override void DisplayDetail()
    {
        PlaceHolderLogOn.Visible = false;
        PlaceHolderOptions.Visible = true;

        PlaceHolderHeader.Visible = true;

        PlaceHolderEdit.Visible = false;
        PlaceHolderAttachment.Visible = false;
        PlaceHolderChecklist.Visible = false;
        PlaceHolderSettings.Visible = false;

        PlaceHolderDetail.Visible = true;
    }

    /// <summary>
    /// Hides Summary as well, but not System or Popups.
    /// </summary>
    public override void DisplayAttachment()
    {
        PlaceHolderLogOn.Visible = false;
        PlaceHolderOptions.Visible = true;

        PlaceHolderHeader.Visible = true;

        PlaceHolderEdit.Visible = false;
        PlaceHolderChecklist.Visible = false;
        PlaceHolderSummary.Visible = false;
        PlaceHolderDetail.Visible = false;
        PlaceHolderSettings.Visible = false;

        PlaceHolderAttachment.Visible = true;
    }

    /// <summary>
    /// Uses the same pattern as attachment: Summary is hidden, while System and Popups are left as
    /// they were.
    /// </summary>
    public override void DisplayChecklist()
    {
        PlaceHolderLogOn.Visible = false;
        PlaceHolderOptions.Visible = true;

        PlaceHolderHeader.Visible = true;

        PlaceHolderEdit.Visible = false;
        PlaceHolderSummary.Visible = false;
        PlaceHolderDetail.Visible = false;
        PlaceHolderAttachment.Visible = false;
        PlaceHolderSettings.Visible = false;

        PlaceHolderChecklist.Visible = true;
    }

    public override void DisplaySettings()
    {
        PlaceHolderLogOn.Visible = false;
        PlaceHolderOptions.Visible = true;

        PlaceHolderHeader.Visible = true;

        PlaceHolderEdit.Visible = false;
        PlaceHolderSummary.Visible = false;
        PlaceHolderDetail.Visible = false;
        PlaceHolderAttachment.Visible = false;
        PlaceHolderChecklist.Visible = false;

        PlaceHolderSettings.Visible = true;
    }

    /// <summary>
    /// Shows Popups together with the System panel. Of the other views, only DisplayEdit hides
    /// System, and none hides Popups.
    /// </summary>
    public override void DisplaySystem()
    {
        PlaceHolderLogOn.Visible = false;
        PlaceHolderOptions.Visible = true;

        PlaceHolderHeader.Visible = true;

        PlaceHolderEdit.Visible = false;
        PlaceHolderSummary.Visible = false;
        PlaceHolderDetail.Visible = false;
        PlaceHolderAttachment.Visible = false;
        PlaceHolderChecklist.Visible = false;
        PlaceHolderSettings.Visible = false;

        PlaceHolderPopups.Visible = true;
        PlaceHolderSystem.Visible = true;
    }

}
