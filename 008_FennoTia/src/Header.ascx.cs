/*
 * Builds the page header on each load. It reads the page's Operator once, copies its ids and mode
 * flags into the PageInput fields, and then fills the menu, project info, statistics, publish menu
 * and reorder icon from that same object. Each mode branch checks settings mode first, then
 * configuration mode, then project mode (only in the menu), and treats the rest as normal mode.
 * The populate methods also set which containers are visible, so the header shows only the parts
 * that suit the current mode.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GALTAVO.Framework.WebApps.WebControls;
using FennoTia.WebApps;

public class Controls_Header : UserControl
{
	// --- Protected Controls ------------------

	protected HtmlTable HeaderToolContainer;
	protected HtmlTableCell HeaderToolContainerProject;
	protected HtmlTableCell HeaderToolContainerSettings;
	protected HtmlTableCell HeaderToolContainerConfig;
	protected HtmlTableCell HeaderToolContainerPublish;
	protected HtmlTableCell HeaderProjectContainerNone;
	protected HtmlGenericControl HeaderConfigText;
	protected HtmlTableCell HeaderProjectContainerConfig;
	protected HtmlGenericControl HeaderProjectName;
	protected HtmlGenericControl HeaderProjectClient;
	protected HtmlGenericControl HeaderProjectClientContainer;
	protected HtmlTableCell HeaderProjectContainerName;
	protected HtmlGenericControl HeaderProjectComplete;
	protected BarChart HeaderProjectBarChart;
	protected HtmlTableCell HeaderProgressContainer;
	protected PageImage ConfigurationReorderIcon;
	protected HtmlTableCell HeaderControlsContainer;
	protected PageInput CategoryId;
	protected PageInput ProjectId;
	protected PageInput IsReadOnly;
	protected PageInput IsConfigMode;
	protected PageInput IsReorderMode;
	protected PageInput IsSettingsMode;
	protected HtmlGenericControl HeaderMenu;
	protected BarChart HeaderCategoryProgress;
	protected HtmlGenericControl HeaderCategoryPercent;
	protected BarChart HeaderTileProgress;
	protected HtmlGenericControl HeaderTilePercent;
	protected HtmlTable HeaderProjectStats;
	protected PagePopup PopupHeaderStats;
	protected HtmlGenericControl HeaderPublishMenu;
	protected HtmlGenericControl PopupHeaderPublishMenu;


	// --- Private Fields ----------------------

	private Operator _Operator;


	// --- Protected Properties ----------------

	protected DefaultProfile Profile
	{
		// The cast throws InvalidCastException if the request's profile is not a DefaultProfile.
		// The ApplicationInstance cast below works the same way.
		get { return (DefaultProfile) Context.Profile; }
	}

	protected ASP.global_asax ApplicationInstance
	{
		get { return (ASP.global_asax) Context.ApplicationInstance; }
	}


	// --- Protected Events --------------------

	protected void Page_Load(object oSender, EventArgs oEventArgs)
	{
		// Load stuff
		_Operator = Operator.Load(Page);

		// Set controls
		ProjectId.Value = _Operator.ProjectId.ToString();
		// Values are written as strings, so the flags below use lower-case "true"/"false" rather
		// than bool.ToString(), which would give "True"/"False".
		CategoryId.Value = _Operator.CategoryId.ToString();
		// HasProject is checked first, and && stops there, so Project is only read when a project
		// is loaded.
		IsReadOnly.Value = (_Operator.HasProject && _Operator.Project.IsReadOnly) ? "true" : "false";
		IsConfigMode.Value = _Operator.IsConfigurationMode ? "true" : "false";
		IsReorderMode.Value = _Operator.IsReorderMode ? "true" : "false";
		IsSettingsMode.Value = _Operator.IsSettingsMode ? "true" : "false";

		// Populate controls
		_PopulateMenu();
		// These calls must run after _Operator is assigned above, since every one of them reads
		// it.
		_PopulateProjectInfo();
		_PopulateStatistics();
		_PopulatePublishMenu();
		_PopulateConfigurationIcons();
	}


	// --- Private Methods ---------------------

	private void _PopulateMenu()
	{
		// If we are in settings mode

		if (_Operator.IsSettingsMode)
		{
			// Create menu

			Menu oMenu = new Menu(HeaderMenu);
			oMenu.AddItem("Import Settings From File", "*SettingsImportPopup");
			oMenu.AddItem("Export Settings To File", "*SettingsExport");
			oMenu.AddSeparator();
			oMenu.AddItem("Exit Settings Mode", "Set_Mode_Settings");
			oMenu.AddSeparator();
			oMenu.AddItem("About FennoTia...", "*CommonAboutPopup");
		}

		// If we are in config mode

		else if (_Operator.IsConfigurationMode)
		{
			// Create menu

			string Action = _Operator.IsReorderMode ? "Exit" : "Enter";
			// For example, with reorder mode on the item reads "Exit Button Reorder Mode", and
			// with it off it reads "Enter Button Reorder Mode".
			string Text = Action + " Button Reorder Mode";
			Menu oMenu = new Menu(HeaderMenu);
			oMenu.AddItem("Import Configuration From File", "*ConfigImportPopup");
			oMenu.AddItem("Export Configuration To File", "*ConfigExport");
			oMenu.AddSeparator();
			oMenu.AddItem(Text, "Set_Mode_Reorder");
			oMenu.AddSeparator();
			oMenu.AddItem("Exit Configuration Mode", "Set_Mode_Configuration");
			oMenu.AddSeparator();
			oMenu.AddItem("Enter Settings Mode", "Set_Mode_Settings");
			oMenu.AddSeparator();
			oMenu.AddItem("About FennoTia...", "*CommonAboutPopup");
		}

		// Otherwise if we are in project mode

		else if (_Operator.IsProjectMode)
		{
			// Create menu

			Menu oMenu = new Menu(HeaderMenu);
			oMenu.AddItem("Start A New Project", "*ProjectCreate");
			oMenu.AddItem("Import A Project From File", "*ProjectImportPopup");
			oMenu.AddSeparator();
			// The third argument passes HasProject, so this item depends on whether a project is
			// loaded. The other items pass no such value.
			oMenu.AddItem("Exit Project Selection Mode", "Set_Mode_Project", _Operator.HasProject);
			oMenu.AddSeparator();
			oMenu.AddItem("Enter Configuration Mode", "Set_Mode_Configuration");
			oMenu.AddSeparator();
			oMenu.AddItem("Enter Settings Mode", "Set_Mode_Settings");
			oMenu.AddSeparator();
			oMenu.AddItem("About FennoTia...", "*CommonAboutPopup");
		}

		// Otherwise we are in normal mode

		else
		{
			// Create menu

			string Action = _Operator.IsPublishMode ? "Exit" : "Enter";
			// Toggles like the reorder text: publish mode on gives "Exit Publish Preview Mode".
			string Text = Action + " Publish Preview Mode";
			Menu oMenu = new Menu(HeaderMenu);
			oMenu.AddItem("Enter Project Selection Mode", "Set_Mode_Project");
			oMenu.AddSeparator();
			oMenu.AddItem(Text, "Set_Mode_Publish");
			oMenu.AddSeparator();
			oMenu.AddItem("Enter Configuration Mode", "Set_Mode_Configuration");
			oMenu.AddSeparator();
			oMenu.AddItem("Enter Settings Mode", "Set_Mode_Settings");
			oMenu.AddSeparator();
			oMenu.AddItem("About FennoTia...", "*CommonAboutPopup");
		}
	}


	private void _PopulateProjectInfo()
	{
		// Set container stuff

		string Class = (_Operator.IsReorderMode ? "cf99" : "c6f6");
		// Settings mode overrides reorder mode. With both flags set, Class ends as "c6cf" and not
		// "cf99". Label below follows the same rule.
		Class = (_Operator.IsSettingsMode ? "c6cf" : Class);

		string Label = (_Operator.IsReorderMode ? "Button Reorder Mode" : "Configuration Mode");
		Label = (_Operator.IsSettingsMode ? "Global Settings" : Label);

		// Exactly one of these three containers is visible. Config shows in configuration or
		// settings mode. Otherwise HasProject chooses between Name and None.
		HeaderProjectContainerConfig.Visible = _Operator.IsConfigurationMode || _Operator.IsSettingsMode;
		HeaderProjectContainerName.Visible = (!_Operator.IsSettingsMode && !_Operator.IsConfigurationMode && _Operator.HasProject);
		HeaderProjectContainerNone.Visible = (!_Operator.IsSettingsMode && !_Operator.IsConfigurationMode && !_Operator.HasProject);

		// Set info container stuff

		HeaderConfigText.InnerText = Label;
		HeaderConfigText.Attributes["class"] = Class + " bold f14 pulse";
		// Appends to the class already in the markup rather than replacing it, and adds " r180"
		// only in settings mode.
		HeaderProjectContainerConfig.Attributes["class"] = HeaderProjectContainerConfig.Attributes["class"] + (_Operator.IsSettingsMode ? " r180" : "");

		// If we are in settings or config mode, or have an invalid project

		if (_Operator.IsSettingsMode || _Operator.IsConfigurationMode || !_Operator.HasProject)
		{
			// Project is only touched past this point, when a project is loaded and neither
			// settings nor configuration mode is on.
			return;
		}

		// Set info-project container stuff

		_Operator.Project.SetClient(this, "Header");
	}


	private void _PopulateStatistics()
	{
		// If we should, setup project menu and stats

		bool ShowProject = (!_Operator.IsSettingsMode && !_Operator.IsConfigurationMode && _Operator.HasProject);
		// The project and publish tool containers exclude each other: publish mode decides which
		// one shows, and only when ShowProject is true.
		HeaderToolContainerProject.Visible = (ShowProject && !_Operator.IsPublishMode);
		HeaderToolContainerPublish.Visible = (ShowProject && _Operator.IsPublishMode);
		HeaderToolContainerConfig.Visible = (_Operator.IsConfigurationMode && !_Operator.IsSettingsMode);
		HeaderToolContainerSettings.Visible = _Operator.IsSettingsMode;
		// Even with a project loaded, this container is hidden in project selection mode.
		HeaderToolContainer.Visible = (ShowProject && !_Operator.IsProjectMode);
		HeaderProgressContainer.Visible = ShowProject;
		PopupHeaderStats.Visible = ShowProject;

		// Quit if we don't have a valid project

		if (!ShowProject)
		{
			// Stops before reading any Project values, because Project is only valid when
			// ShowProject is true.
			return;
		}

		// Set container progress chart

		HeaderProjectBarChart.Size = _Operator.Project.TilePercentCompleted;
		// Floor drops the fraction, so 66.7 shows as "66" while the bar chart still gets the full
		// value.
		HeaderProjectComplete.InnerText = Math.Floor(_Operator.Project.TilePercentCompleted).ToString();

		// Set more progress charts

		HeaderCategoryProgress.Size = _Operator.Project.CategoryPercentCompleted;
		HeaderCategoryPercent.InnerText = Math.Floor(_Operator.Project.CategoryPercentCompleted).ToString();
		HeaderTileProgress.Size = _Operator.Project.TilePercentCompleted;
		HeaderTilePercent.InnerText = Math.Floor(_Operator.Project.TilePercentCompleted).ToString();

		// Set stats totals

		string[] arrTypeNames = { "Category", "Tile" };
		// Each row pairs a display label with a suffix that is used to build a field name on
		// Project.
		string[,] arrTotals = {
			{ "Total:", "Active" },
			{ "Not Applicable:", "NotApplicable" },
			{ "Applicable:", "Applicable" },
			{ "Not Started:", "NotStarted" },
			{ "Started:", "Started" },
			{ "In Progress:", "InProgress" },
			{ "Completed:", "Completed" }
		};

		// GetLength(0) is 7, so the table gains seven rows. Each row has one label cell and one
		// count cell per type name.
		for (int i = 0; i < arrTotals.GetLength(0); i++)
		{
			// Create new row with type name

			HtmlTableRow oNewRow = new HtmlTableRow();
			HtmlTableCell oNewCell = new HtmlTableCell();
			oNewCell.InnerText = arrTotals[i, 0];
			oNewCell.Attributes.Add("class", "nowrap");
			oNewRow.Cells.Add(oNewCell);

			// For each type

			for (int j = 0; j < arrTypeNames.Length; j++)
			{
				// Create total cell

				string FieldName = arrTypeNames[j] + "Count" + arrTotals[i, 1];
				// Reflection builds the name from parts, for example "Category" + "Count" +
				// "NotStarted" gives "CategoryCountNotStarted". GetField(string) finds only public
				// fields, not properties. If the field is missing it returns null and the call
				// throws. The cast also requires the boxed value to be an int.
				int FieldValue = (int) _Operator.Project.GetType().GetField(FieldName).GetValue(_Operator.Project);
				oNewCell = new HtmlTableCell();
				// "n0" adds group separators and no decimals, so 1234 becomes "1,234" under an
				// en-US culture.
				oNewCell.InnerText = FieldValue.ToString("n0");
				oNewCell.Attributes.Add("class", "l20 r15 bold right");
				oNewRow.Cells.Add(oNewCell);
			}

			// Add new row

			HeaderProjectStats.Rows.Insert(HeaderProjectStats.Rows.Count - 1, oNewRow);
		}
	}


	private void _PopulatePublishMenu()
	{
		// If we are in settings or config mode or not publishing, quit

		if (_Operator.IsSettingsMode || _Operator.IsConfigurationMode || !_Operator.IsPublishMode)
		{
			// The popup is only hidden here. On the other path its visibility is left as set in
			// the markup.
			PopupHeaderPublishMenu.Visible = false;
			return;
		}

		// Create menu

		Menu oMenu = new Menu(HeaderPublishMenu);
		oMenu.AddItem("Publish Draft Preview Full Report", "*PublishMenuFull");
		oMenu.AddItem("Publish Final Full Report", "*PublishMenuFull");
		oMenu.AddSeparator();
		oMenu.AddItem("Publish Draft Preview Findings Report", "*PublishMenuFindings");
		oMenu.AddItem("Publish Final Findings Report", "*PublishMenuFindings");
	}


	private void _PopulateConfigurationIcons()
	{
		// Preset visibility

		HeaderControlsContainer.Visible = _Operator.IsConfigurationMode;

		// Skip out if we are not in configuration mode

		if (!_Operator.IsConfigurationMode)
		{
			return;
		}

		// Set icon stuff

		string Filename = _Operator.IsReorderMode ? "Reorder_On.png" : "Reorder_Off.png";
		string Text = _Operator.IsReorderMode ? "Exit" : "Enter";
		// The path is relative, so it resolves against the URL of the page that hosts this
		// control.
		ConfigurationReorderIcon.Attributes["src"] = "Images/Application/" + Filename;
		ConfigurationReorderIcon.Attributes["title"] = Text + " button order reorder mode";
	}
}
