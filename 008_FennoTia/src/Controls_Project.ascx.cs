/*
 * Sets up the project list user control on each load. It reads the current operator and the
 * session's "Project" filter, then builds the search-column, search-method and status lists and
 * restores their saved selections from that filter. It binds those lists and the saved search text
 * to the filter form controls, fixes the page size, and fills the form. Labels for the create form
 * and the search columns come from the operator's project-property descriptions, so they follow
 * those settings. It then builds the project context menu.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.WebApps.Utilities;
using GALTAVO.Framework.WebApps.WebControls;

using FennoTia.Common;
using FennoTia.WebApps;

public partial class Controls_Project : UserControl
{
    //*********************
    //* local functions
    //*********************

    void _AddSearchColumn(Operator oOperator, SelectList oSearchColumnList, FennoTia.Common.Properties oProperty, string sValue)
    {
        // The visible label comes from the operator's settings, while the value passed in stays
        // fixed, so renaming a property changes only the text shown.
        string sDescription = oOperator.Settings.ProjectProperties[oProperty];
        oSearchColumnList.AddListItem(sDescription, sValue);
    }

    /// <summary>
    /// Builds the context menu on ProjectContextMenu, with separators grouping the select, copy,
    /// export, editability and delete actions under ProjectContext-prefixed action names.
    /// </summary>
    void _PopulateMenu(Operator oOperator)
    {
        FennoTia.WebApps.Menu oMenu = new FennoTia.WebApps.Menu(ProjectContextMenu);
        oMenu.AddItem("Select As Active Project", "*ProjectContextSelect");
        oMenu.AddSeparator();
        oMenu.AddItem("Copy Project (Exact Clone)", "*ProjectContextCopyComplete");
        oMenu.AddItem("Copy Project (Entries Only)", "*ProjectContextCopyEntries");
        oMenu.AddItem("Copy Project (Empty Shell)", "*ProjectContextCopyEmpty");
        oMenu.AddSeparator();
        oMenu.AddItem("Export Project To File", "*ProjectContextExport");
        oMenu.AddSeparator();
        oMenu.AddItem("Mark Project As 'Editable'", "*ProjectContextEditable");
        oMenu.AddItem("Mark Project As 'Read-Only'", "", false);
        oMenu.AddItem("Mark Project As 'Read-Only'", "*ProjectContextReadOnly");
        oMenu.AddSeparator();
        oMenu.AddItem("Delete Project", "*ProjectContextDelete");
        oMenu.AddItem("Delete Project", "", false);
    }

    //*********************
    //* instance properties
    //*********************

    protected new DefaultProfile Profile
    {
        // Hides the base Profile and casts the request's profile to DefaultProfile, so this
        // control gets the typed profile.
        get { return ((DefaultProfile) Context.Profile); }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        // Uses the same hiding pattern, casting the application instance to the global_asax type.
        get { return ((ASP.global_asax) Context.ApplicationInstance); }
    }

    //*********************
    //* event handlers
    //*********************

    protected void Page_Load(object oSender, EventArgs oEventArgs)
    {
        // The operator and filter are loaded first because later steps read operator settings for
        // labels and the filter's saved values for selections.
        Operator oOperator = Operator.Load(this.Page);
        Filter oFilter = Filter.Load(Session, "Project");
        SelectList oSearchColumnList = new SelectList();
        SelectList oSearchMethodList = StaticList.GetSearchMethodList();
        SelectList oProjectStatusList = StaticList.GetProjectStatusList();
        SelectList oRecordsPerPageList = StaticList.GetRecordsPerPageList();
        SelectList oExportList = StaticList.GetExportList();

        // tell the controller to initialize the page
        oOperator.InitializeFunction = "ProjectInitialize";

        // setup label overrides
        ProjectCreateLabelProduct.Value = oOperator.Settings.ProjectProperties[Properties.ProductDesignation];
        // Like the product label, the client label follows the same property descriptions used by
        // the search-column list.
        ProjectCreateLabelClient.Value = oOperator.Settings.ProjectProperties[Properties.ClientName];

        // setup search column list
        _AddSearchColumn(oOperator, oSearchColumnList, Properties.ProductManufacturer, "make");
        // The last argument is the filter value stored under "SearchColumn"; the Product entry
        // maps to "designation", which is also the default selected below, so renaming it changes
        // the initial selection.
        _AddSearchColumn(oOperator, oSearchColumnList, Properties.ProductModel, "model");
        _AddSearchColumn(oOperator, oSearchColumnList, Properties.ProductDesignation, "designation");
        _AddSearchColumn(oOperator, oSearchColumnList, Properties.ClientName, "client_name");

        // default list item selections
        oSearchColumnList.SelectListItemByValue(oFilter.GetString("SearchColumn", "designation"), true);
        // On a fresh session the filter holds nothing, so the defaults apply: column
        // "designation", method 0, status -1 and empty search text.
        oSearchMethodList.SelectListItemByValue(oFilter.GetInteger("SearchMethod", 0), true);
        oProjectStatusList.SelectListItemByValue(oFilter.GetInteger("StatusId", -1), true);

        // default auto post back properties
        FilterProjectSearchText.Value = oFilter.GetString("SearchText", "");
        // The lists are assigned only after their selections are made, so each control receives an
        // already preselected list.
        FilterProjectSearchColumn.List = oSearchColumnList;
        FilterProjectSearchMethod.List = oSearchMethodList;
        FilterProjectStatusId.List = oProjectStatusList;

        // populate page properties
        oFilter.RecordsPerPage = 10;
        // RecordsPerPage is set to 10 just before Populate fills FilterProjectForm from the
        // filter.
        oFilter.Populate(FilterProjectForm);

        // setup context menu
        _PopulateMenu(oOperator);
    }
}
