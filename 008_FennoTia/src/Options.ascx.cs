/*
 * Builds the options panel from the operator state loaded in Page_Load. It places the panel below
 * the category rows, fills the filter menu, shows the selected category's description, and fills
 * the progress and statistics displays. Page_Load must set _Operator before the three populate
 * methods run, because each of them reads it. In configuration mode the filter menu is not filled
 * and the default category description is shown. When no category is selected, the category and
 * statistics sections are hidden.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.Extensions;

using FennoTia.WebApps;

public partial class Controls_Options: UserControl
  {
  #region Fields

  /// <summary>
  /// Shared by all populate methods and set once per request in Page_Load.
  /// </summary>
  private Operator _Operator;
  #endregion

  #region Events

  protected void Page_Load( object oSender, EventArgs oEventArgs )
    {
    _Operator = Operator.Load( Page );

    /* Update controls */

    int nContainerEditCategoryOffset = _Operator.Settings.CategoryRows * 35 + 66;

    // Each category row takes 35 pixels plus a fixed 66. For example, 3 rows give 3 * 35 + 66 =
    // 171, so the style becomes "top: 171px;".
    OptionsContainer.Style.Value = "top: " + nContainerEditCategoryOffset + "px;";
    
    _PopulateFilter();
    _PopulateCategory();
    _PopulateStatistics();
    }
  #endregion

  #region Methods

  private void _PopulateFilter()
    {
    if( _Operator.IsConfigurationMode ) return;

    Statuses eFilter = _Operator.Filter;

    string sFilterText = eFilter.ToString().SeparateWords();
    // Active means no filter is set, so the tooltip shows "None" rather than the status name.
    string sFilterTitle = ( eFilter == Statuses.Active ) ? "None" : sFilterText;
    // Spaces become underscores to form the icon file name Filter_<text>.png under
    // Images/Application.
    string sFilterImage = sFilterText.Replace( " ", "_" );
    string sFilterIcon = "Filter_" + sFilterImage + ".png";
    string sFilterIconImage = "Images/Application/" + sFilterIcon;

    OptionsFilterIcon.Attributes[ "src" ] = sFilterIconImage;
    OptionsFilterIcon.Attributes[ "title" ] = "Filter: " + sFilterTitle;

    _AddFilter( Statuses.Failed );
    _AddFilter( Statuses.Marginal );
    _AddFilter( Statuses.Acceptable );
    _AddFilter( Statuses.Passed );
    _AddFilter( Statuses.NotApplicable );
    _AddFilter( Statuses.NotStarted );
    _AddFilter( Statuses.NotDefined );
    // Active is the "No Filter" entry, which clears the filter. It is added last so it appears at
    // the bottom of the menu.
    _AddFilter( Statuses.Active, "No Filter" );
    }

  /// <summary>
  /// Appends one clickable entry to the filter menu. The label comes from sText or, through
  /// IfNullOrEmpty, from the status name. The CSS class uses that label lowercased with hyphens.
  /// </summary>
  private void _AddFilter( Statuses oFilter, string sText = null )
    {
    var oFilterContainer = new Div( true );

    string sFilterText = sText.IfNullOrEmpty( oFilter.ToString().SeparateWords() );
    string sFilterName = sFilterText.Replace( " ", "-" ).ToLower();

    oFilterContainer.InnerText = sFilterText;

    oFilterContainer.Attributes[ "class" ] = "filter filter-" + sFilterName;
    // The client script receives the enum's integer value, not its name.
    oFilterContainer.Attributes[ "onclick" ] = "CommonFilter( " + (int)oFilter + " );";
    OptionsFilter.Controls.Add( oFilterContainer );
    }

  private void _PopulateCategory()
    {
    // Visibility is set before the early return, so the container is hidden when nothing is
    // selected.
    OptionsCategoryContainer.Visible = _Operator.IsCategorySelected;

    if( !_Operator.IsCategorySelected ) return;

    Category oCategory = _Operator.Categories.Selected;
    bool bShowDefaultCategoryDescription = _Operator.IsConfigurationMode;

    // Configuration mode shows and edits the default description, while other modes override it
    // per project. The tooltip matches that action.
    OptionsCategoryContainer.InnerText =  ( bShowDefaultCategoryDescription ) ? oCategory.DefaultDescriptionLong : oCategory.ProjectDescriptionLong;
    OptionsCategoryContainer.Attributes[ "title" ] = ( bShowDefaultCategoryDescription ) ? "Edit Name & Description" : "Override Category Description";
    }

  private void _PopulateStatistics()
    {
    // Statistics appear only outside configuration mode with a category selected. Otherwise all
    // four containers are hidden.
    bool bShowStatistics = ( !_Operator.IsConfigurationMode && _Operator.IsCategorySelected );

    OptionsFilterContainer.Visible = bShowStatistics;
    OptionsToolContainer.Visible = bShowStatistics;
    OptionsProgressContainer.Visible = bShowStatistics;
    PopupOptionsStats.Visible = bShowStatistics;

    if( !bShowStatistics ) return;

    Category oCategory = _Operator.Categories.Selected;
    string sStatus = _Operator.Categories.Selected.Status.AsString( string.Empty ).SeparateWords();

    /* Display category overview statistics */

    OptionsBarChart.Size = oCategory.TilePercentCompleted;

    // The percentage is floored for display, so 66.7 shows as "66".
    OptionsComplete.InnerText = Math.Floor( oCategory.TilePercentCompleted ).ToString();

    OptionsStatus.InnerText = sStatus;
    // Appended with += so classes already set in markup are kept.
    OptionsStatus.Attributes[ "class" ] += " edit-status-" + sStatus.ToLower().Replace( " ", "-" );

    OptionsProgress.Size = oCategory.TilePercentCompleted;

    OptionsPercent.InnerText = Math.Floor( oCategory.TilePercentCompleted ).ToString();

    /* Fill table with statistics */

    string[,] asPropertyValues = new string[,] 
      {
      { "Total Entries:",         "Active"         },
      { "Not Applicable Entries:", "NotApplicable" },      
      { "Applicable Entries:",     "Applicable"    },
      { "Entries Not Started:",    "NotStarted"    },
      { "Entries Started:",        "Started"       },
      { "Entries In Progress:",    "InProgress"    },
      { "Entries Completed:",      "Completed"     }
      };

    for( int i = 0; i < asPropertyValues.GetLength( 0 ); i++ )
      {
      var oRow = new HtmlTableRow();

      var oCell = new HtmlTableCell();

      oCell.InnerText = asPropertyValues[ i, 0 ];
      oCell.Attributes[ "class" ] = "nowrap";
      oRow.Cells.Add( oCell );

      string sFieldName = "TileCount" + asPropertyValues[ i, 1 ];
      // Reads the category's field named "TileCount" plus the suffix by reflection, for example
      // TileCountNotStarted. Each suffix in the table must name an Int32 field.
      Int32 nFieldValue = (Int32)( oCategory.GetType().GetField( sFieldName ).GetValue( oCategory ) );

      oCell = new HtmlTableCell();

      oCell.InnerText = nFieldValue.ToString( "n0" );
      oCell.Attributes[ "class" ] = "l20 r15 bold right";
      oRow.Cells.Add( oCell );

      // Each row is inserted before the table's last row, so that row stays at the bottom and the
      // new rows keep the array's order.
      OptionsStats.Rows.Insert( OptionsStats.Rows.Count - 1, oRow );
      }
    }
  #endregion
  }
