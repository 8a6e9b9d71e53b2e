/*
 * Builds the main page in two steps: it fills placeholders with controls chosen from the
 * operator's state, then, before rendering, sets the title and emits the client start-up script.
 * Page_Load picks controls through a fixed order of early returns: log-on for a signed-out
 * session, nothing more without a connection, and the settings interface in settings mode. Next
 * come the project chooser in project mode, and otherwise the publisher or the category, options
 * and tile editors plus the project controls. Page_PreRender loads the Operator again from the
 * page and uses its project, messages and settings to build the script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;
using FennoTia.WebApps;

using FennoTia.WebApps;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;



public partial class Main : System.Web.UI.Page
{
  // ***************************************************************************
  // Web Controls
  // ***************************************************************************
    
  protected GALTAVO.Framework.WebApps.WebControls.PageHead PageHeader;
  
  /// <summary>
  /// Each placeholder receives at most one control from Page_Load, and which ones are filled
  /// depends on the branch taken there.
  /// </summary>
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderLogOn;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderProject;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderTile;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderCategory;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderOptions;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderHeader;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderPublish;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderEdit;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderSummary;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderDetail;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderAttachment;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderChecklist;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderSettings;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderGlobal;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderPopups;
  protected System.Web.UI.WebControls.PlaceHolder PlaceHolderSystem;
  
  /// <summary>
  /// Both inline scripts get their code in Page_PreRender from the AppRequest: PageDynamic from its
  /// dynamic script code and PageLoad from its page-load script.
  /// </summary>
  protected GALTAVO.Framework.WebApps.WebControls.InlineScript PageLoad;
  protected GALTAVO.Framework.WebApps.WebControls.InlineScript PageDynamic;
  
  protected System.Web.UI.WebControls.PlaceHolder PageScripts;

  // HtmlContainerControl: Mono's System.Web has no HtmlElement, and <html runat="server"> parses to a
  // HtmlGenericControl there (HtmlElement on .NET); both derive from HtmlContainerControl.
  protected System.Web.UI.HtmlControls.HtmlContainerControl Root;

  

  // ***************************************************************************
  // Web Properties
  // ***************************************************************************

  protected new System.Web.Profile.DefaultProfile Profile
  { get { return (this.Context.Profile as System.Web.Profile.DefaultProfile); } }

  /// <summary>
  /// Hides the base property with the application's global type; the as-cast gives null if the
  /// instance is of another type.
  /// </summary>
  protected new ASP.global_asax ApplicationInstance
  { get { return ((this.Context.ApplicationInstance) as ASP.global_asax); } }


  
  // ***************************************************************************
  // Page Events
  // ***************************************************************************

  protected void Page_Init(Object oSender, EventArgs oArguments)
  {
    // No-store keeps the browser from caching the page, so a revisit is requested from the server
    // again.
    Response.Cache.SetNoStore();
    Response.ContentEncoding = System.Text.Encoding.GetEncoding("UTF-8");

    // Static mode makes rendered client ids equal the declared server ids, so client script can
    // find controls by those names.
    this.ClientIDMode = System.Web.UI.ClientIDMode.Static;
  }

  protected void Page_Load(Object oSender, EventArgs oArguments)
  { 
    // Supporting files are attached before any branch, so even the log-on view gets them.
    Default.SetSupportingFiles(PageHeader, PageScripts);
    
    Operator oOperator = Operator.Load(this.Page);

    // The root font size comes from the operator settings; a FontSize of 14 gives font-size:14px.
    Root.Style.Add("font-size", oOperator.Settings.FontSize + "px");

    // The popup and system framework controls are added before the authentication check, so every
    // view includes them.
    PageHelper.AddControl(this.Page, PlaceHolderPopups, "Framework", "Popups");
    PageHelper.AddControl(this.Page, PlaceHolderSystem, "Framework", "System");

    // A signed-out session gets only the log-on control (~/Controls/Anonymous/Content/Log_On.ascx).
    if (! oOperator.IsAuthenticated)
    {
      PageHelper.AddContentControl(this.Page, PlaceHolderLogOn);
      return;
    }
    
    oOperator.OpenConnection();

    // Without a connection the page keeps only the controls added so far, and Page_PreRender then
    // titles it Error.
    if (! oOperator.HasConnection)
    { 
      return;    
    }

    // Settings mode returns before the project, categories and tiles are loaded.
    if (oOperator.IsSettingsMode)
    { // Only load the settings interface in settings mode      
      PageHelper.AddControl(this.Page, PlaceHolderHeader,       "", "Header");
      PageHelper.AddControl(this.Page, PlaceHolderGlobal,       "", "Global");
      PageHelper.AddControl(this.Page, PlaceHolderSettings,     "", "Settings");

      return;
    }
    
    // These loads come before any control that shows their data, and HasError is checked before
    // those controls are added.
    oOperator.LoadProject();
    oOperator.LoadCategories();
    oOperator.LoadTiles();

    // On an error the page stops with only the popup and system controls.
    if (oOperator.HasError)
      return;

    // Set up the common interface
    PageHelper.AddControl(this.Page, PlaceHolderHeader,   "", "Header");
    PageHelper.AddControl(this.Page, PlaceHolderGlobal,   "", "Global");
    
    // Show the project selection page
    if ((!oOperator.IsConfigurationMode) && oOperator.IsProjectMode)
    { 
      // Outside configuration mode, project mode shows only the project chooser beside the header
      // and global controls.
      PageHelper.AddControl(this.Page, PlaceHolderProject,      "", "Project");
      return;
    }
    
    // Show the publisher interface
    if (oOperator.IsPublishMode && (! oOperator.IsConfigurationMode))  
    { 
      // Configuration mode always takes the editor branch, even when publish mode is also set.
      PageHelper.AddControl(this.Page, PlaceHolderPublish,      "", "Publish");
    }   
    else
    { 
      PageHelper.AddControl(this.Page, PlaceHolderCategory,     "", "Category");
      PageHelper.AddControl(this.Page, PlaceHolderOptions,      "", "Options");    
      PageHelper.AddControl(this.Page, PlaceHolderTile,         "", "Tile");    
    }
  
    // Depending on the project status, show the appropriate controls  
    if ((oOperator.HasProject) && (! oOperator.IsConfigurationMode))
    { 
      // The finding, attachment and checklist controls appear only with a loaded project and
      // outside configuration mode.
      PageHelper.AddControl(this.Page, PlaceHolderEdit,         "", "Edit"); 
      PageHelper.AddControl(this.Page, PlaceHolderSummary,      "", "Finding_Summary");   
      PageHelper.AddControl(this.Page, PlaceHolderDetail,       "", "Finding_Detail");   
      PageHelper.AddControl(this.Page, PlaceHolderAttachment,   "", "Attachment");   
      PageHelper.AddControl(this.Page, PlaceHolderChecklist,    "", "Checklist");      
    }  
  }

  protected void Page_PreRender(Object oSender, EventArgs oArguments)
  {      
    // Page_PreRender runs after Page_Load and after any postback event handlers, so the title and
    // script reflect the state they leave.
    Operator oOperator = Operator.Load(this.Page);  
    AppRequest oRequest = AppRequest.Load(this.Page);

    // Set the page title
    string sTitle = (oOperator.HasConnection) ? "Select A Project" : "Error";
    
    // Set the client to server context request options
    oRequest.AllowBrowserKeys =false;
    oRequest.AllowRightClicking = false;
    oRequest.AllowTextSelecting = false;    
    oRequest.KeepSessionAlive = true;  
       
    // Set the title
    if (oOperator.HasProject)
    {      
      // Title example: no client gives only ScreenTitle, one client A gives "ScreenTitle (A)", and
      // two or more give "ScreenTitle (Multiple Clients)". A single blank name trims to empty and
      // adds nothing.
      string[] sClients = oOperator.Project.GetPropertyArray(FennoTia.Common.Properties.ClientName);
      string sClient = (sClients.Length < 1) ? "" : sClients[0].Trim();
      
      sClient = (sClients.Length > 1) ? "Multiple Clients" : sClient;
      sClient = (sClient.IsEmpty()) ? "" : (" (" + sClient + ")");
       
      sTitle = (oOperator.Project.ScreenTitle + sClient);                                          
    }

    // Set up the initialization request    
    if ((oOperator.IsConfigurationMode) && (! oOperator.IsSettingsMode))
    {      
      // Configuration mode replaces whatever initialize function was set, except in settings mode.
      oOperator.InitializeFunction = "ConfigInitialize";
    }
    
    // Each string argument goes through StringHelper.ToScript and is placed inside single quotes,
    // while the two numeric settings are inserted bare. With CategoryRows 3 and TileColumns 4 the
    // call ends "3, 4 );".
    oRequest.AddDynamicScriptCode("\tCommonInitialize( '" + StringHelper.ToScript(oOperator.InitializeFunction) + "', "
                                                  + "'" + StringHelper.ToScript(oOperator.ErrorMessage) + "', "
                                                  + "'" + StringHelper.ToScript(oOperator.WarningMessage) + "', "
                                                  + oOperator.Settings.CategoryRows + ", "
                                                  + oOperator.Settings.TileColumns + " );", true);
    // Clear is called only after the initialize function and both messages have been copied into
    // the script text.
    oOperator.Clear();


    // Set up the client page request
    // Signed out, the title names the page the log-on control is (Log On).
    PageHeader.Title = PageHelper.GetTitle(this.Page, oOperator.IsAuthenticated ? sTitle : null);  

    // The script code is copied to the page controls once, after all additions.
    PageDynamic.Code = oRequest.DynamicScriptCode;
    PageLoad.Code = oRequest.GetPageLoadScript();

    if (! this.IsPostBack)
    {
      // On a postback this method leaves the connection as it is.
      oOperator.CloseConnection();
    }
  }
}
