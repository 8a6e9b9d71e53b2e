/*
 * Provides the shared page plumbing for the web pages. Default builds common UI pieces: versioned
 * links to the merged CSS and script files, a pager and a grid, each carrying preset CSS classes
 * and JavaScript handler templates. StaticList builds the fixed drop-down lists. Operator is the
 * per-request context, cached in Page.Items by Load. Its session-backed properties cover the user,
 * project, category, filter and modes, and it owns the database connection, user authentication,
 * request validation and error responses. Settings are cached application-wide, and LoadProject,
 * LoadCategories and LoadTiles fill the request's data in that order.
 */
using System;
using System.Web;
using System.Data;
using System.Data.Common;
using System.Reflection;

using System.Collections.Generic;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.Common;

namespace FennoTia.WebApps
{
  //---------------------------------------------------------------------------

  public static class Default
  {
    //-------------------------------------------------------------------------

    public const string DateFormatFull   = "dddd, MMMM d, yyyy";
    public const string DateFormatCalendar = "MMMM d, yyyy";
    public const string DateFormatScreen = "ddd, d MMM yyyy";
    public const string DateFormatExport = "dd-MMM-yyyy";
    public const string DateFormatSimple = "MMM dd, yyyy";
    public const string DateFormatShort = "MM-dd-yyyy";

    /// <summary>
    /// The "tt" AM/PM designator goes with the 12-hour "hh", while the 24-hour variants use "HH";
    /// 2:05:09 in the afternoon formats as "02:05:09 PM" with TimeFormatFull and "14:05:09" with
    /// TimeFormatFull24.
    /// </summary>
    public const string TimeFormatFull = "hh:mm:ss tt";
    public const string TimeFormatFull24 = "HH:mm:ss";

    public const string TimeFormat = "hh:mm tt";
    public const string TimeFormat24 = "HH:mm";

    //-------------------------------------------------------------------------

    public static void SetSupportingFiles
      (
        GALTAVO.Framework.WebApps.WebControls.PageHead oPageHead,
        System.Web.UI.WebControls.PlaceHolder oPageScripts
      )
    {
      string sVersion = Operator.GetVersion();
      string sFileName = "Merged_" + sVersion;

      // The stylesheet goes into the page head and the script into the placeholder, so the
      // script's position on the page is set by where the caller put that placeholder.
      _AppendCssLink( oPageHead, "Compiled", sFileName );

      _AppendJsFile( oPageScripts, "Compiled", sFileName );
    }

    //-------------------------------------------------------------------------

    public static string GetPrintPath()
    {
      // Unlike the merged files, the print stylesheet path is fixed and carries no version.
      return "Styles/Compiled/Print.css";
    }

    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.MultiPage GetMultiPageControl
      (
        GALTAVO.Framework.WebApps.Utilities.Filter oFilter,
        int iRecordTotal,
        bool bTop,
        int iMargin
      )
    {
      // Paging state comes from the filter; only the record total is supplied separately, since
      // the filter holds the page number and page size.
      GALTAVO.Framework.WebApps.Utilities.MultiPage oControl = new GALTAVO.Framework.WebApps.Utilities.MultiPage();

      oControl.Id = "Fixed";
      oControl.PageNumber = oFilter.PageNumber;
      oControl.RecordsPerPage = oFilter.RecordsPerPage;
      oControl.RecordTotal = iRecordTotal;

      // FilterId is embedded in a single-quoted JavaScript literal, and {1} is left as a format
      // placeholder for the MultiPage control to fill in when it renders each page link.
      oControl.ClickHandler ="_$FilterSetPage( '"+ oFilter.FilterId + "', this, {1} );";
      // Every pager gets the same key-down handler, which is given the browser event object.
      oControl.KeyDownHandler = "_$EventBlockBackspace( event );";

      oControl.SeparatorClass = "multi-page-spacing multi-page-disabled";
      oControl.EnabledClass   = "hand multi-page-enabled";
      oControl.DisabledClass  = "multi-page-disabled";
      oControl.PageListClass  = "multi-page-list-box";
      oControl.CountClass     = "bold";
      oControl.StatsCountClass = "bold";
      oControl.ContainerClass = "multi-page-container";

      return oControl;
    }

    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.TableGrid GetGrid
      (
        DataTable oTable,
        bool bSortable = true,
        string sNoRecordsMessage = ""
      )
    {
      // The shared table settings are applied first, and the grid-specific handlers and sort
      // classes below are then set on top of them.
      GALTAVO.Framework.WebApps.Utilities.TableGrid oGrid = new GALTAVO.Framework.WebApps.Utilities.TableGrid( oTable );

      SetBase( oGrid, bSortable, sNoRecordsMessage );

      ((GALTAVO.Framework.WebApps.Utilities.TableBase) oGrid).OnHover = "_$GridHighlightRow( '{0}', {1}, {2}, {3}, {4} );";
      oGrid.OnSort = "_$FilterSort( '{0}', {1}, '{2}', {3} );";

      // The same flag also picks the header content class in SetBase (a link style when sortable,
      // plain bold otherwise), so both settings follow bSortable.
      oGrid.Sortable = bSortable;

      oGrid.HeaderContainerSortClass = "grid-header-cell-sort";
      oGrid.HeaderSortIndicatorClass = "grid-header-sort-indicator";

      oGrid.CellContainerPriSortClass = "grid-cell-sort-primary";
      oGrid.CellContainerAltSortClass = "grid-cell-sort-alternate";
      oGrid.FooterContainerSortClass = "grid-footer-cell-sort";

      oGrid.HeaderSortCharacterAscending  = "&#9650;"; // up triangle
      oGrid.HeaderSortCharacterDescending = "&#9660;"; // down triangle

      return oGrid;
    }

    //-------------------------------------------------------------------------

    private static void SetBase
      (
        GALTAVO.Framework.WebApps.Utilities.TableBase oBase,
        bool bSortable,
        string sNoRecordsMessage
      )
    {
      // An empty message falls back to the generic no-records text; a caller-supplied message is
      // used unchanged.
      sNoRecordsMessage = sNoRecordsMessage.IsEmpty() ? "No records were found with the current filter criteria" : sNoRecordsMessage;

      // Columns and header names are custom-defined, so the caller must define the columns after
      // the grid is built or the table has nothing to show.
      oBase.ColumnSourceType        = GALTAVO.Framework.WebApps.Utilities.TableBase.ColumnSourceTypes.CustomDefined;
      oBase.HeaderType              = GALTAVO.Framework.WebApps.Utilities.TableBase.HeaderTypes.CustomNames;
      oBase.HeaderContentAlign      = GALTAVO.Framework.WebApps.Utilities.TableBase.HeaderAlignTypes.None;
      oBase.FooterType              = GALTAVO.Framework.WebApps.Utilities.TableBase.FooterTypes.None;
      oBase.ShowRowToolTips         = true;

      oBase.HeaderRowClass          = "grid-header-row";
      oBase.HeaderContainerClass    = "grid-header-cell";
      oBase.HeaderContentClass      = bSortable ? "grid-header-link" : "bold";

      oBase.RowPrimaryClass         = "grid-row-primary";
      oBase.RowAlternatingClass     = "grid-row-alternate";

      oBase.CellContainerClass      = "grid-cell";
      oBase.FooterRowClass          = "grid-footer-row";
      oBase.FooterContainerClass    = "grid-footer-cell";

      // With zero rows only the message is rendered, inside a row that reuses the primary row
      // class and the empty-container class.
      oBase.EmptyTableBehavior   = GALTAVO.Framework.WebApps.Utilities.TableBase.EmptyTableBehaviors.MessageOnly;
      oBase.EmptyRowClass        = "grid-row-primary";
      oBase.EmptyContainerClass  = "grid-empty-container";
      oBase.EmptyTableMessage    = sNoRecordsMessage;

      // This assigns the table's class attribute outright, so any class set earlier through
      // Attributes is replaced.
      oBase.Attributes["class"]  = "grid-color align-center";
    }

    //-------------------------------------------------------------------------

    private static void _AppendCssLink
      (
        GALTAVO.Framework.WebApps.WebControls.PageHead oPageHead,
        string sFolderName, string sFileName
      )
    {
      GALTAVO.Framework.WebApps.WebControls.PageLink oLink = new GALTAVO.Framework.WebApps.WebControls.PageLink();

      oLink.Attributes["rel"]  = "stylesheet";
      oLink.Attributes["type"] = "text/css";
      oLink.Attributes["href"] = "Styles/" + sFolderName + "/" + sFileName + ".css";

      oPageHead.Controls.Add( oLink );
    }

    //-------------------------------------------------------------------------

    private static void _AppendJsFile
      (
        System.Web.UI.WebControls.PlaceHolder oPageScripts,
        string sFolderName, string sFileName
      )
    {
      GALTAVO.Framework.WebApps.WebControls.ScriptBlock oScript = new GALTAVO.Framework.WebApps.WebControls.ScriptBlock();

      oScript.Attributes["src"] = "Scripts/" + sFolderName + "/" + sFileName + ".js";

      oPageScripts.Controls.Add( oScript );
    }

    //-------------------------------------------------------------------------
  }

  //---------------------------------------------------------------------------

  public static class StaticList
  {
    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.SelectList GetProjectStatusList()
    {
      GALTAVO.Framework.WebApps.Utilities.SelectList oList = new GALTAVO.Framework.WebApps.Utilities.SelectList();

      // The "Any" entry posts -1, a value no Statuses member uses, so it marks the absence of a
      // status filter.
      oList.AddListItem( "( Any Status )", "-1", false, false );
      // Only four of the Statuses members are offered, in ascending numeric order.
      _AddEnum( oList, Statuses.NotStarted );
      _AddEnum( oList, Statuses.Started );
      _AddEnum( oList, Statuses.InProgress );
      _AddEnum( oList, Statuses.Completed );

      return oList;
    }

    //-------------------------------------------------------------------------

    private static void _AddEnum
      (
        GALTAVO.Framework.WebApps.Utilities.SelectList oList,
        Statuses oStatus
      )
    {
      // The option value is the enum's integer as text (NotStarted gives "20"), and the display
      // text comes from the member name "NotStarted" passed through the SeparateWords and
      // Capitalize extensions.
      oList.AddListItem( oStatus.ToString().SeparateWords().Capitalize(), ((int) oStatus).ToString() );
    }


    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.SelectList GetSearchMethodList()
    {
      GALTAVO.Framework.WebApps.Utilities.SelectList oList = new GALTAVO.Framework.WebApps.Utilities.SelectList();

      // The method is posted as its index, "0" to "3", so the code reading it must use the same
      // numbering.
      oList.AddListItem( "Contains", "0" );
      oList.AddListItem( "Starts With", "1" );
      oList.AddListItem( "Ends With", "2" );
      oList.AddListItem( "Matches", "3" );

      return oList;
    }

    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.SelectList GetExportList()
    {
      GALTAVO.Framework.WebApps.Utilities.SelectList oList = new GALTAVO.Framework.WebApps.Utilities.SelectList();

      // "0" stands for the current page and "1" for the entire list.
      oList.AddListItem( "Current Page", "0" );
      oList.AddListItem( "Entire List", "1" );

      return oList;
    }

    //-------------------------------------------------------------------------
    public static GALTAVO.Framework.WebApps.Utilities.SelectList GetRecordsPerPageList()
    {
      GALTAVO.Framework.WebApps.Utilities.SelectList oList = new GALTAVO.Framework.WebApps.Utilities.SelectList();

      // Text and value are the same, so the posted value is the page size itself.
      oList.AddListItem( "10", "10" );
      oList.AddListItem( "25", "25" );
      oList.AddListItem( "50", "50" );
      oList.AddListItem( "100", "100" );

      return oList;
    }

    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.SelectList GetAnyList
      (
        string sDefaultText = ""
      )
    {
      GALTAVO.Framework.WebApps.Utilities.SelectList oList = new GALTAVO.Framework.WebApps.Utilities.SelectList();

      // Null becomes "" and surrounding spaces are trimmed; the separating space is added only
      // when text remains, so "Client" gives "( Any Client )" while "", null or "  " give "( Any
      // )".
      string sText = sDefaultText.IfNull( "" ).Trim();
      string sPre  = sText.IsEmpty() ? "" : " ";

      string sValue = "( Any" + sPre + sText + " )";

      // The entry posts -1, the same "no selection" value the status list uses.
      oList.AddListItem( sValue, "-1" );

      return oList;
    }

    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.SelectList GetYesList()
    {
      GALTAVO.Framework.WebApps.Utilities.SelectList oList = new GALTAVO.Framework.WebApps.Utilities.SelectList();

      oList.AddListItem( "Yes", "1" );

      return oList;
    }

    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.SelectList GetNoList()
    {
      GALTAVO.Framework.WebApps.Utilities.SelectList oList = new GALTAVO.Framework.WebApps.Utilities.SelectList();

      oList.AddListItem( "No", "0" );

      return oList;
    }

    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.SelectList GetYesNoList
      (
        bool bIncludeAnyEntry = true
      )
    {
      // With the Any entry, the list runs "( Any )"=-1, "No"=0, "Yes"=1; without it, only No and
      // Yes are listed.
      GALTAVO.Framework.WebApps.Utilities.SelectList oList = bIncludeAnyEntry ? GetAnyList() : new GALTAVO.Framework.WebApps.Utilities.SelectList();

      oList.AddListItem( "No", "0" );
      oList.AddListItem( "Yes", "1" );

      return oList;
    }

    //-------------------------------------------------------------------------

    public static GALTAVO.Framework.WebApps.Utilities.SelectList GetTrueFalseList
      (
        bool bIncludeAnyEntry = true
      )
    {
      // This is built the same way as GetYesNoList, with False=0 and True=1 after the optional Any
      // entry.
      GALTAVO.Framework.WebApps.Utilities.SelectList oList = bIncludeAnyEntry ? GetAnyList() : new GALTAVO.Framework.WebApps.Utilities.SelectList();

      oList.AddListItem( "False", "0" );
      oList.AddListItem( "True", "1" );

      return oList;
    }

    //-------------------------------------------------------------------------
  }

  //---------------------------------------------------------------------------

  public enum Statuses
  {
    /// <summary>
    /// Every value is explicit and the numbers are spread out; StaticList posts them as integers
    /// and Operator.Filter falls back to Active (5), so renumbering a member changes what lists
    /// post and what the filter compares against.
    /// </summary>
    Tile       = -50,
    Rule       = -40,
    New        = -30,
    Topic      = -20,
    LineBreak  = -10,
    Inactive   =   0,
    Active     =   5,
    NotApplicable = 10,
    Applicable = 15,
    Incomplete = 18, 
    NotStarted = 20,
    Started    = 25,
    InProgress = 30,
    Completed  = 40,
    // Ratings the entry filter menu (Controls_Options) offers besides the statuses above. No
    // entry is stored with one of these ids, so filtering on one shows no entry.
    Failed     = 50,
    Marginal   = 60,
    Acceptable = 70,
    Passed     = 80,
    NotDefined = 90
  }

  //---------------------------------------------------------------------------

  public sealed class Operator
  {
    /// <summary>
    /// This is the same character as the '\x01' code that IsValidRequest passes to
    /// SetErrorResponse, where it marks an invalid transaction.
    /// </summary>
    public const char Char1 = '\x01';
    public const char Char2 = '\x02';

    //-------------------------------------------------------------------------

    private const string _Key = "App:Operator";

    private System.Web.UI.Page   _Page;
    private System.Data.Common.DbConnection _Connection;
    /// <summary>
    /// This is set once a connection has been attempted. It lets HasConnectionError tell "never
    /// needed a connection" apart from "failed to connect"; a normal close clears it.
    /// </summary>
    private bool     _RequiresConnection;

    /// <summary>
    /// Filled in the constructor from the application-wide cache, or by a database load when the
    /// cache is empty.
    /// </summary>
    private Settings _Settings;

    private Project  _Project;

    private CategoryCollection _Categories;

    private TileCollection _Tiles;

    /// <summary>
    /// Both messages are seeded from the session in the constructor, so a message stored before a
    /// redirect appears on the next page.
    /// </summary>
    private string _ErrorMessage   = "";
    private string _WarningMessage = "";

    private string _InitializeFunction = "";

    //-------------------------------------------------------------------------

    public System.Web.UI.Page  Page
    {
      get { return _Page; }
    }

    //-------------------------------------------------------------------------

    public System.Data.Common.DbConnection Connection
    {
      get { return _Connection; }
    }

    //-------------------------------------------------------------------------

    public bool HasConnection
    {
      get
      {
        // A failed OpenConnection leaves _Connection null, and a closed one no longer counts, so
        // only an open connection makes this true.
        return ( _Connection != null ) && ( _Connection.State == System.Data.ConnectionState.Open );
      }
    }

    //-------------------------------------------------------------------------

    public bool HasConnectionError
    {
      // True only when a connection was asked for and is not open now without a normal close. A page that never opens a
      // connection never reports this error.
      get { return _RequiresConnection && !HasConnection; }
    }

    //-------------------------------------------------------------------------

    public User  User
    {
      // The user is read from the session on each access; the "as" cast yields null if the key is
      // missing or holds another type.
      get { return _Page.Session.GetObject( "App:User" ) as User; }
    }

    //-------------------------------------------------------------------------

    public Settings  Settings
    {
      get { return _Settings; }
    }

    //-------------------------------------------------------------------------

    public bool RequiresAuthentication
    {
      get { return _Settings.RequiresAuthentication; }
    }

    //-------------------------------------------------------------------------

    public bool IsAuthenticated
    {
      get { return _Page.Session.IsAuthenticated(); }
    }

    //-------------------------------------------------------------------------

    public int UserId
    {
      get
      {
        // Returns -1 whenever authentication is off, even if a user sits in the session, and also
        // when authenticated but no user object is stored.
        if ( RequiresAuthentication && IsAuthenticated && !this.User.IsNull() )
        {
          return this.User.Id;
        }
        else
        {
          return -1;
        }
      }
    }

    //-------------------------------------------------------------------------

    public bool EndSession
    {
      // This is the flag SetErrorResponse stores on a redirect for an invalid transaction; it is
      // false when absent.
      get { return _Page.Session.GetObject( "App:EndSession" ).AsBoolean( false ); }
    }

    //-------------------------------------------------------------------------

    public string ErrorMessage
    {
      get
      {
        return _ErrorMessage;
      }
      set
      {
        // Null becomes "" and whitespace is trimmed, so assigning "  " clears the error and
        // HasError turns false.
        _ErrorMessage = value.IfNull( "" ).Trim();
      }
    }

    //-------------------------------------------------------------------------

    public bool HasError
    {
      // Messages written by OpenConnection bypass the setter's trim, but any non-empty text still
      // counts here.
      get { return !ErrorMessage.IsEmpty(); }
    }

    //-------------------------------------------------------------------------

    public string WarningMessage
    {
      get
      {
        return _WarningMessage;
      }
      set
      {
        // The warning is normalized the same way as ErrorMessage.
        _WarningMessage = value.IfNull( "" ).Trim();
      }
    }

    //-------------------------------------------------------------------------

    public bool HasWarning
    {
      get { return !WarningMessage.IsEmpty(); }
    }

    //-------------------------------------------------------------------------

    public string InitializeFunction
    {
      get
      {
        return _InitializeFunction;
      }
      set
      {
        // Null becomes "" and the value is trimmed, like the message properties.
        _InitializeFunction = value.IfNull( "" ).Trim();
      }
    }

    //-------------------------------------------------------------------------

    public Project Project
    {
      get { return _Project; }
    }

    //-------------------------------------------------------------------------

    public bool HasProject
    {
      // This reflects the loaded Project object, not the session's ProjectId, so it stays false
      // until LoadProject succeeds.
      get { return !this.Project.IsNull(); }
    }

    //-------------------------------------------------------------------------

    public int ProjectId
    {
      // The default is -1 when the session has no value; IsProjectSelected tests > -1, so an id of
      // 0 counts as selected.
      get { return _Page.Session.GetObject( "App:ProjectId" ).AsInteger( -1 ); }
      set { _Page.Session.SetObject( "App:ProjectId", value ); }
    }

    //-------------------------------------------------------------------------

    public bool IsProjectSelected
    {
      get { return this.ProjectId > -1; }
    }

    //-------------------------------------------------------------------------

    public bool IsProjectMode
    {
      // The getter is true when the session flag is set or when no project is loaded, so before
      // LoadProject, or after LoadCategories drops the project, it reads true even after false was
      // assigned.
      get { return _Page.Session.GetObject( "App:ProjectMode" ).AsBoolean( false ) || !this.HasProject; }
      set { _Page.Session.SetObject( "App:ProjectMode", value ); }
    }

    //-------------------------------------------------------------------------

    public CategoryCollection  Categories
    {
      get { return _Categories; }
    }

    //-------------------------------------------------------------------------

    public bool  HasCategories
    {
      // Both null and an empty collection count as having no categories.
      get { return !_Categories.IsNull() && !_Categories.IsEmpty; }
    }

    //-------------------------------------------------------------------------

    public bool IsCategorySelected
    {
      // The selection comes from the collection's own SelectedIndex, not from the session's
      // CategoryId.
      get { return HasCategories && ( _Categories.SelectedIndex > -1 ); }
    }

    //-------------------------------------------------------------------------

    public int CategoryId
    {
      // Stored independently of Categories; the default is -1 when absent.
      get { return _Page.Session.GetObject( "App:CategoryId" ).AsInteger( -1 ); }
      set { _Page.Session.SetObject( "App:CategoryId", value ); }
    }

    //-------------------------------------------------------------------------

    public TileCollection  Tiles
    {
      get { return _Tiles; }
    }

    //-------------------------------------------------------------------------

    public bool  HasTiles
    {
      get { return !_Tiles.IsNull() && !_Tiles.IsEmpty; }
    }

    //-------------------------------------------------------------------------

    public Statuses Filter
    {
      get
      {
        object oFilter = _Page.Session.GetObject( "App:Filter" );

        // Only a boxed Statuses counts, so an absent value or a plain int stored under the key
        // yields Active.
        return oFilter is Statuses ? (Statuses) oFilter : Statuses.Active;
      }
      set { _Page.Session.SetObject( "App:Filter", value ); }
    }

    //-------------------------------------------------------------------------

    public bool IsSettingsMode
    {
      get { return _Page.Session.GetObject( "App:SettingsMode" ).AsBoolean( false ); }
    }

    //-------------------------------------------------------------------------

    public bool IsConfigurationMode
    {
      get { return _Page.Session.GetObject( "App:ConfigurationMode" ).AsBoolean( false ); }
    }

    //-------------------------------------------------------------------------

    public bool IsReorderMode
    {
      get { return _Page.Session.GetObject( "App:ReorderMode" ).AsBoolean( false ); }
    }

    //-------------------------------------------------------------------------

    public bool IsPublishMode
    {
      get { return _Page.Session.GetObject( "App:PublishMode" ).AsBoolean( false ); }
    }

    //-------------------------------------------------------------------------

    public Dictionary<int, bool> PublishNodeStates
    {
      // Each read calls GetPublishNodeStates, and when the session holds none it returns a new
      // default dictionary that is not stored, so changes to that instance are not kept between
      // reads.
      get { return GetPublishNodeStates( _Page ); }
    }

    //-------------------------------------------------------------------------

    public string PublishFocusNode
    {
      get
      {
        // The focus node is returned only while node states exist in the session, so
        // ClearPublishNodeStates also hides a stored focus node.
        return ( _Page.Session.GetObject( "App:PublishNodeStates" ).IsNull() ) ? "" : _Page.Session.GetObject( "App:PublishFocusNode" ).AsString( "" );
      }
      set
      {
        _Page.Session.SetObject( "App:PublishFocusNode", value );
      }
    }

    //-------------------------------------------------------------------------

    private Operator( System.Web.UI.Page oPage )
    {
      // _Page must be set first, because everything below reads the session or application through
      // it, including the ReloadSettings path that LoadSettings may take.
      _Page = oPage;

      // Cleared before LoadSettings, which preserves whatever value it finds here.
      _RequiresConnection = false;

      _ErrorMessage = _Page.Session.GetObject( "App:ErrorMessage" ).AsString( "" );
      _WarningMessage = _Page.Session.GetObject( "App:WarningMessage" ).AsString( "" );

      _Settings = LoadSettings();

      // Registration comes last, so a later Load in the same request gets this fully built
      // instance.
      _Page.Items[ _Key ] = this;
    }

    //-------------------------------------------------------------------------

    public static Operator Load( System.Web.UI.Page oPage )
    {
      object oItem = oPage.Items[ _Key ];

      // Page.Items lives for one request, so each request builds one Operator at its first Load
      // and reuses it afterwards.
      Operator oOperator = oItem is Operator ? (Operator) oItem : new Operator( oPage );

      return oOperator;
    }

    //-------------------------------------------------------------------------

    public static System.Data.Common.DbConnection GetConnection()
    {
      string sConnectionString = GALTAVO.Framework.WebApps.Context.AppConfiguration.GetConnection( "Database" );

      string sPassword = GALTAVO.Framework.WebApps.Context.AppConfiguration.GetValue( "Database:Password" );

      string sDecrypted = null;

      // An empty or missing password skips decryption and leaves sDecrypted null.
      if ( !sPassword.IsEmpty() )
      {
        try
        {
          // A decryption exception is swallowed, which leaves sDecrypted null and the connection
          // string unformatted.
          sDecrypted = Security.Decrypt( sPassword );
        }
        catch {}
      }

      // The decrypted password is inserted with string.Format, so it fills the {0} placeholder,
      // and any other brace pair in the configured string would make Format throw.
      sConnectionString = sDecrypted.IsNullOrEmpty() ? sConnectionString : string.Format( sConnectionString, sDecrypted );

      // Exceptions from opening reach the caller; OpenConnection catches them and turns them into
      // an error message.
      return GALTAVO.Framework.DataAccess.SqlServer.OpenConnection( sConnectionString );
    }

    //-------------------------------------------------------------------------

    public void OpenConnection()
    {
      if ( _Connection != null )
      {
        // An already open connection is reused, so repeated calls within a request cost nothing.
        if ( _Connection.State == System.Data.ConnectionState.Open )
        {
          return;
        }

        CloseConnection();
      }

      _Connection = null;
      // The flag is raised before the attempt, so a failure below leaves HasConnectionError true.
      _RequiresConnection = true;

      try
      {
        _Connection = GetConnection();
      }
      catch ( System.Exception e )
      {
        // The message is stored on this instance only, not in the session, and _Connection stays
        // null, which keeps HasConnection false.
        _ErrorMessage = GetErrorMessage( e );
      }
    }

    //-------------------------------------------------------------------------

    public void CloseConnection()
    {
      if ( this.HasConnection )
      {
        // The flag is cleared only when an open connection was actually closed, which marks it as
        // a normal close.
        GALTAVO.Framework.DataAccess.DataBase.CloseConnection( _Connection );

        _RequiresConnection = false;
      }
    }

    //-------------------------------------------------------------------------

    public GALTAVO.Framework.WebApps.Context.AuthenticationResults AuthenticateUser
      ( 
        string sUsername,
        string sPasswordHash
      )
    {
      // Authentication opens its own connection and closes it before any result is judged, so a
      // caller's connection does not stay open after this call.
      OpenConnection();

      if ( !this.HasConnection )
      {
        return GALTAVO.Framework.WebApps.Context.AuthenticationResults.DatabaseConnectionFailed;
      }

      Dictionary<string, object> oParameters = new Dictionary<string, object>();

      string sStoredProcedure = "get_user_authenticate";

      // Null credentials are sent as empty strings, and the same parameter dictionary feeds both
      // the query builder and the execution.
      oParameters.Add( "@username", sUsername.IfNull( "" ) );
      oParameters.Add( "@password",  sPasswordHash.IfNull( "" ) );

      string sQuery = GALTAVO.Framework.DataAccess.DataBase.GetQuery( sStoredProcedure, oParameters );

      DataTable oTable = GALTAVO.Framework.DataAccess.DataBase.GetDataTable( "Table", _Connection, sQuery, oParameters );

      CloseConnection();

      // Exactly one row is required; zero rows or several matching rows both report invalid
      // credentials.
      if ( oTable.IsNull() || ( oTable.Rows.Count != 1 ) )
      {
        return GALTAVO.Framework.WebApps.Context.AuthenticationResults.InvalidCredentials;
      }

      User oUser = new User( oTable.Rows[ 0 ] );

      if ( !oUser.IsActive )
      {
        return GALTAVO.Framework.WebApps.Context.AuthenticationResults.InactiveUserAccount;
      }

      // The user is stored in the session only after the row and active checks pass, so a failed
      // attempt leaves the session without a user.
      _Page.Session.SetObject( "App:User", oUser );


      _Page.Session.Start();

      HttpCookie oCookie = _Page.Request.GetCookie( null );

      // The cookie gets a fixed expiry and the domain from the Application:Domain setting,
      // trimmed, before it is written to the response.
      oCookie.Expires = new DateTime( 2100, 1, 1 );
      oCookie.Domain = GALTAVO.Framework.WebApps.Context.AppConfiguration.GetValue( "Application:Domain" ).Trim();

      _Page.Response.Cookies.Set( oCookie );

      return  GALTAVO.Framework.WebApps.Context.AuthenticationResults.Success;
    }

    //-------------------------------------------------------------------------

    public bool IsValidRequest
      (
        bool bIsPost = true,
        string sErrorHandler = null,
        Privileges oPrivilege = Privileges.SkipValidation
      )
    {
      // Checks run in this order and the first failure wins: connection, authentication,
      // privilege, then HTTP method.
      if ( this.HasConnectionError )
      {
        // The '\x01' code makes SetErrorResponse abandon the session when authentication is
        // required.
        SetErrorResponse( "A connection to the application database could not be established.", sErrorHandler, '\x01' );

        return false;
      }

      if ( !this.IsAuthenticated )
      {
        // The null message becomes "", so only the '!' code is written.
        SetErrorResponse( null, sErrorHandler, '!' );

        return false;
      }

      // The privilege is checked only when authentication is required and a real privilege was
      // passed; the SkipValidation default bypasses it.
      if ( RequiresAuthentication && ( oPrivilege != Privileges.SkipValidation ) && !this.User.HasPrivilege( oPrivilege ) )
      {
        SetErrorResponse( "An illegal request to a restricted item was detected.", sErrorHandler, '\x01' );

        return false;
      }

      // Pass bIsPost false to accept requests that are not POSTs.
      if ( bIsPost && !_Page.Request.IsPost() )
      {
        SetErrorResponse( "An improper request was detected.", sErrorHandler, '!' );

        return false;
      }

      return true;
    }

    //-------------------------------------------------------------------------

    public void SetErrorResponse
      (
        string sErrorMessage = null,
        string sErrorHandler = null,
        char cErrorCode = '!',
        bool bRedirect = false
      )
    {
      sErrorHandler = sErrorHandler.IfNull( "" );
      sErrorMessage = sErrorMessage.IfNull( "" );

      // Only '\x01' is treated as an invalid transaction; any other code, including '!' and '$',
      // leaves the session alone.
      bool bInvalidTransaction = cErrorCode == '\x01';

      // The connection is closed on every path before any response is written.
      CloseConnection();

      if ( !bRedirect )
      {
        // The session is abandoned only without a redirect, only for '\x01', and only when
        // authentication is required; a failure to abandon is ignored.
        if ( bInvalidTransaction && this.RequiresAuthentication )
        {
          try
          {
            _Page.Session.Abandon();
          }
          catch {}
        }
      }

      if ( !sErrorHandler.IsEmpty() )
      {
        // With a handler, the buffered output is cleared and replaced with a small HTML page whose
        // script calls the handler on the parent page, e.g. handler "OnError", code '!' and
        // message "Bad" produce parent.OnError( '!Bad' );.
        _Page.Response.Clear();

        _Page.Response.Write( "<html>\n" );
        _Page.Response.Write( "<body>\n" );
        _Page.Response.Write( "<script>\n" );
        _Page.Response.Write( "parent." );  // call the handler on the page that holds this frame
        _Page.Response.Write( sErrorHandler );
        _Page.Response.Write( "( '" );
        _Page.Response.Write( cErrorCode );
        _Page.Response.Write( sErrorMessage.ToScript() );
        _Page.Response.Write( "' );\n" );
        _Page.Response.Write( "</script>\n" );
        _Page.Response.Write( "</body>\n" );
        _Page.Response.Write( "</html>" );
      }
      else
      {
        if ( bRedirect )
        {
          // On a redirect the message and end-session flag go into the session, where the next
          // page's Operator constructor and EndSession pick them up.
          _Page.Session.SetObject( "App:ErrorMessage", sErrorMessage );
          _Page.Session.SetObject( "App:EndSession", bInvalidTransaction );

          _Page.Session.PopLastUrl();

          try
          {
            // The redirect targets the application folder's URL, with "~/" as a fallback if that
            // throws; a failure of the fallback is ignored.
            _Page.Response.Redirect( (_Page.Request.GetAppFolderPath()).ToUrl( null ) );
          }
          catch
          {
            try
            {
              _Page.Response.Redirect( "~/" );
            }
            catch {}
          }
        }
        else
        {
          // With no handler and no redirect, the code character and message are appended to
          // whatever output already exists, e.g. "!An improper request was detected.".
          _Page.Response.Write( cErrorCode );
          _Page.Response.Write( sErrorMessage );
        }
      }
    }

    //-------------------------------------------------------------------------

    public void LoadProject()
    {
      // With no project id in the session, nothing is loaded and _Project keeps its current value.
      if ( IsProjectSelected )
      {
        _Project = Project.Load( this );
      }
    }

    //-------------------------------------------------------------------------

    public void LoadCategories()
    {
      _Categories = CategoryCollection.Load( this );

      // A null category collection also drops the project, which makes HasProject false and
      // IsProjectMode true.
      if ( _Categories.IsNull() )
      {
        _Project = null;
      }
    }

    //-------------------------------------------------------------------------

    public void LoadTiles()
    {
      _Tiles = TileCollection.Load( this );
    }

    //-------------------------------------------------------------------------

    public void Clear()
    {
      // Both the fields and the session copies are cleared, so the next request's constructor does
      // not reload the messages.
      _ErrorMessage = "";
      _WarningMessage = "";

      _Page.Session.SetObject( "App:ErrorMessage", "" );
      _Page.Session.SetObject( "App:WarningMessage", "" );
    }

    //-------------------------------------------------------------------------

    public Settings LoadSettings()
    {
      // The cache is shared by all sessions; a missing entry or one of another type triggers a
      // database reload.
      object oSettings = _Page.Application[ "App:Settings" ];

      return oSettings is Settings ? (Settings) oSettings : ReloadSettings();
    }

    //-------------------------------------------------------------------------

    public Settings ReloadSettings()
    {
      // The settings' own connection is no connection the page asked for: HasConnectionError
      // stays as it was, or a page that validates before it connects fails on a first request.
      bool bRequiresConnection = _RequiresConnection;

      // ReloadSettings uses the instance connection and closes it afterwards, so a connection the
      // page had open before this call is closed once it returns.
      OpenConnection();

      Settings oSettings = Settings.Load( _Connection );

      CloseConnection();

      _RequiresConnection = bRequiresConnection;

      // The Application state is locked around the write so concurrent requests do not interleave
      // their updates.
      _Page.Application.Lock();

      _Page.Application[ "App:Settings" ] = oSettings;

      _Page.Application.UnLock();

      GALTAVO.Framework.WebApps.Context.AppRequest oAppRequest = GALTAVO.Framework.WebApps.Context.AppRequest.Load( _Page, false );

      // The session timeout is reapplied from the freshly loaded settings on every reload.
      oAppRequest.SetSessionTimeout( oSettings.SessionTimeout, true );

      return oSettings;
    }

    //-------------------------------------------------------------------------

    public static string GetErrorMessage( System.Exception e )
    {
      // Only one level of inner exception is added, after a blank line: "Outer" with inner "Inner"
      // gives "Outer\n\nInner".
      string sInnerException = e.InnerException.IsNull() ? "" : "\n\n" + e.InnerException.Message;

      return e.Message + sInnerException;
    }

    //-------------------------------------------------------------------------

    public static Dictionary<int, bool> GetPublishNodeStates( System.Web.UI.Page oPage )
    {
      Dictionary<int, bool> oNodeStates = oPage.Session.GetObject( "App:PublishNodeStates" ) as Dictionary<int, bool>;

      if ( !oNodeStates.IsNull() )
      {
        return oNodeStates;
      }

      // The default expanded node's key counts the optional front pages: with both cover and title
      // pages it is {2: true}, with one it is {1: true}, and with neither, or with no cached
      // settings, it is {0: true}.
      int iLevel = 0;

      Settings oSettings = oPage.Application[ "App:Settings" ] as Settings;

      if ( !oSettings.IsNull() )
      {
        iLevel += oSettings.PublishIncludeCoverPage ? 1 : 0;
        iLevel += oSettings.PublishIncludeTitlePage ? 1 : 0;
      }

      oNodeStates = new Dictionary<int, bool>();

      oNodeStates.Add( iLevel, true );

      return oNodeStates;
    }
    
    //-------------------------------------------------------------------------

    public static void ClearPublishNodeStates( System.Web.UI.Page oPage )
    {
      // Removing the states also makes PublishFocusNode read "" until states are stored again.
      oPage.Session.Remove( "App:PublishNodeStates" );
    }
    
    //-------------------------------------------------------------------------

    public static string GetVersion()
    {
      return Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }

    //-------------------------------------------------------------------------
  }

  //---------------------------------------------------------------------------

  public enum Privileges
  {
    /// <summary>
    /// -1 is the IsValidRequest default and makes it skip the privilege check.
    /// </summary>
    SkipValidation = -1,
    Logon          = 0,
    Configure      = 1
  }

  /// <summary>
  /// The code Operator.SetErrorResponse writes ahead of the message: '!' is a message for the
  /// user (its default), '$' a plain answer such as Category/Load's "$#" when nothing is selected.
  /// </summary>
  public static class ErrorCodes
  {
    public const char Default      = '$';
    public const char Notification = '!';
  }

  /// <summary>
  /// Written after "$" by the purchase controls. 5 lets publishing go ahead, as the credit card
  /// view writes it; the others take ValidationStatuses' EmailDispatched and AccountCreated.
  /// </summary>
  public enum EventCodes
  {
    Publish              = 5,
    PublishPasswordReset = 6,
    PublishNewAccount    = 8
  }

  public enum Labels
  {
    /// <summary>
    /// Every value is explicit and the sequence has gaps, so each member must keep its number when
    /// members are added or reordered.
    /// </summary>
    ProductYear          = 100,
    ProductManufacturer  = 101,
    ProductModel         = 102,
    ProductDesignation   = 103,
    ProductStyle         = 104,
    ClientName           = 106,
    ClientPhoneNumber    = 107,
    ClientEmailAddress   = 108,
    InspectedBy          = 109,
    InspectionDate       = 110,
    FairMarketValue      = 120,
    ReplacementCost      = 121,
    OverallRating        = 122
  }

  //---------------------------------------------------------------------------
}
