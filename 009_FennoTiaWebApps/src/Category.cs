/*
 * Represents one category as a Button built either from a data row of tile counts or from a bare
 * status, and renders it as nested Div controls. The row constructor copies the counts and derives
 * two more values. The overridden properties supply the base class with its id and status column
 * names. GetControl first records whether this category is the selected one, then builds either
 * the "Add New" cell for New status or the regular cell, whose class, title and handlers depend on
 * project, config or reorder mode. SetOrder forwards the "category" key to SetOrderBase.
 */
using System;
using System.Data;
using System.Web.UI;

namespace FennoTia.WebApps
{

   public sealed class Category : Button
   {
      /// <summary>
      /// Stays false until GetControl sets it, so IsSelected is only meaningful after rendering.
      /// </summary>
      bool _IsSelected;

      public bool IsSelected
      {
         get => _IsSelected;
      }

      public readonly int TileCountAll;
      public readonly int TileCountActive;
      public readonly int TileCountInactive;
      public readonly int TileCountApplicable;
      public readonly int TileCountNotApplicable;
      public readonly int TileCountStarted;
      public readonly int TileCountNotStarted;
      public readonly int TileCountInProgress;
      public readonly int TileCountCompleted;
      public readonly double TilePercentCompleted;

      protected override string _ButtonIdColumn
      {
         get => "category_id";
      }

      protected override string _StatusIdColumn
      {
         get => "category_status_id";
      }

      public Category(Operator oOperator, DataRow oRow) : base(oOperator, oRow)
      {
         // Each cast unboxes directly, so a column holding anything but a boxed int throws
         // InvalidCastException.
         TileCountAll         = (int)oRow["tile_count_all"];
         TileCountInactive    = (int)oRow["tile_count_inactive"];
         TileCountActive      = (int)oRow["tile_count_active"];
         TileCountNotApplicable = (int)oRow["tile_count_not_applicable"];
         TileCountNotStarted  = (int)oRow["tile_count_not_started"];
         TileCountStarted     = (int)oRow["tile_count_started"];
         TileCountInProgress  = (int)oRow["tile_count_in_progress"];
         TileCountCompleted   = (int)oRow["tile_count_completed"];
         // The stored fraction becomes a percentage: 0.25 yields 25.
         TilePercentCompleted = Convert.ToDouble(oRow["tile_percent_completed"]) * 100;

         // Derived from the two counts already read, so it must follow them: 10 active with 3 not
         // applicable gives 7.
         TileCountApplicable  = TileCountActive - TileCountNotApplicable;
      }

      public Category(Operator oOperator, Statuses oStatus) : base(oOperator, oStatus) { }

      public static void SetOrder(Operator oOperator)
      {
         SetOrderBase(oOperator, "category");
      }

      public Div GetControl(int iSelectedId)
      {
         // Set before branching because _RenderCategory reads _IsSelected to choose its class.
         _IsSelected = Id == iSelectedId;

         if (Status == Statuses.New)
         {
            return _RenderNew();
         }

         return _RenderCategory();
      }

      Div _RenderNew()
      {
         // In project mode no "Add New" cell is produced, so callers of GetControl can receive
         // null.
         if (IsProjectMode)
         {
            return null;
         }

         Div oOuter       = _GetOuter( "new" );
         Div oButton      = new Div( true );
         Div oTitle       = new Div( true );

         oTitle.InnerText = "Add New";

         oButton.Attributes["class"] = "category button-new";
         oButton.Attributes["title"] = "Add New Category";

         // Passing -1 to CategoryEdit is how the new-category button is told apart from an
         // existing id.
         oButton.Attributes["onclick"]     = "CategoryEdit( -1 );";
         oButton.Attributes["oncontextmenu"] = "CategoryEdit( -1 );";

         oButton.Controls.Add( oTitle  );
         oOuter.Controls.Add(  oButton );

         return oOuter;
      }

      Div _RenderCategory()
      {
         Div oOuter       = _GetOuter();
         Div oButton      = new Div( true );
         Div oTitle       = new Div( true );

         string sClassSelected = _IsSelected ? "category-selected " : "category ";
         string sClassEnabled  = IsEnabled   ? "button-active" : "button-inactive";
         // The selected prefix ends in a space, so the two class names concatenate into
         // "category-selected button-active" and similar.
         string sClassAll      = sClassSelected + sClassEnabled;

         if (IsProjectMode)
         {
            // Project mode drops the enabled state and uses _ClassName instead.
            sClassAll    = sClassSelected + _ClassName;
            oTitle.InnerText = ProjectDescriptionShort;

            oButton.Attributes["class"] = sClassAll;
            oButton.Attributes["title"] = ProjectDescriptionLong;
            oButton.Attributes["onclick"] = "CategorySelect( event );";
            oButton.Attributes["oncontextmenu"] = "CategoryContextMenu( event );";
         }
         else if (IsConfigMode)
         {
            oTitle.InnerText = DefaultDescriptionShort;

            oButton.Attributes["class"] = sClassAll;
            oButton.Attributes["title"] = DefaultDescriptionLong;
            oButton.Attributes["onclick"] = "CategorySelect( event );";
            oButton.Attributes["oncontextmenu"] = "CategoryContextMenu( event );";
         }
         else if (IsReorderMode)
         {
            // Reorder mode sets no click or context-menu handlers; with none of the three modes
            // set, the button gets no class, title, text or handlers.
            oTitle.InnerText = DefaultDescriptionShort;

            oButton.Attributes["class"] = sClassAll;
            oButton.Attributes["title"] = DefaultDescriptionLong;
         }

         oButton.Controls.Add( oTitle  );
         oOuter.Controls.Add(  oButton );

         return oOuter;
      }

      Div _GetOuter(string sType = null)
      {
         Div oOuter       = new Div( true );

         oOuter.Attributes["class"] = "button-cell";

         // When a type is given, the cell is marked with it; otherwise it carries the category id
         // as catid.
         if (!GALTAVO.Framework.Extensions.ObjectHelper.IsNull( sType ))
         {
            oOuter.Attributes["type"] = sType;
         }
         else
         {
            oOuter.Attributes["catid"] = Id.ToString();
         }

         return oOuter;
      }
   }
}
