/*
 * Builds the ordered list of categories for an operator from a database table, records which one
 * is selected and where each status first appears, and renders them into an HTML container as a
 * grid. Load picks the stored procedure from the operator's mode, builds the collection, then
 * settles a selected category and writes its id back to the operator. Render uses the column count
 * fixed in the constructor and appends one control per category, breaking rows every Columns
 * items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Utilities;

namespace FennoTia.WebApps
{
	public sealed class CategoryCollection : List<Category>
	{
		#region PRIVATE MEMBERS
		private Operator _Operator;

		private HtmlControl _Container;

		/// <summary>
		/// -1 means no category is selected; Load replaces it with a fallback when no row matched
		/// the operator's CategoryId.
		/// </summary>
		private int _SelectedIndex = -1;

		private int _FirstActiveIndex = -1;

		private int _FirstNotApplicableIndex = -1;

		private int _FirstApplicableIndex = -1;

		private int _FirstNotStartedIndex = -1;

		private int _FirstStartedIndex = -1;

		private int _FirstInProgressIndex = -1;

		private int _FirstCompletedIndex = -1;

		/// <summary>
		/// Number of items placed in the current row; reset to 0 whenever _RenderItem starts a new
		/// row.
		/// </summary>
		private int _Cell;

		/// <summary>
		/// Items per row, chosen so the grid spans at most Settings.CategoryRows rows; 0 for an
		/// empty collection.
		/// </summary>
		private int _Columns;
		#endregion

		#region PUBLIC PROPERTIES
		public bool IsEmpty
		{
			get { return this.Count == 0; }
		}

		public int Columns
		{
			get { return _Columns; }
		}

		public int SelectedIndex
		{
			get { return _SelectedIndex; }
		}

		public Category Selected
		{
			// Returns null rather than throwing when nothing is selected.
			get { return _SelectedIndex < 0 ? null : this[_SelectedIndex]; }
		}

		public int FirstIndex
		{
			get { return this.IsEmpty ? -1 : 0; }
		}

		public int FirstActiveIndex
		{
			get { return _FirstActiveIndex; }
		}

		public int FirstNotApplicableIndex
		{
			get { return _FirstNotApplicableIndex; }
		}

		public int FirstApplicableIndex
		{
			get { return _FirstApplicableIndex; }
		}

		public int FirstNotStartedIndex
		{
			get { return _FirstNotStartedIndex; }
		}

		public int FirstStartedIndex
		{
			get { return _FirstStartedIndex; }
		}

		public int FirstInProgressIndex
		{
			get { return _FirstInProgressIndex; }
		}

		public int FirstCompletedIndex
		{
			get { return _FirstCompletedIndex; }
		}
		#endregion

		#region CONSTRUCTORS
		private CategoryCollection(Operator oOperator, DataTable oTable = null)
		{
			_Operator = oOperator;

			// Without a table the collection stays empty, every index stays -1 and Columns stays
			// 0.
			if (oTable.IsNull()) return;

			Category oCategory;

			for (int i = 0; i < oTable.Rows.Count; i++)
			{
				oCategory = new Category(oOperator, oTable.Rows[i]);

				this.Add(oCategory);

				// If several rows share the operator's id, the last match wins because the loop
				// keeps overwriting.
				if (oCategory.Id == oOperator.CategoryId)
				{
					_SelectedIndex = i;
				}

				// Each First* index is set only on its first match and kept after that. The thresholds
				// Inactive, NotApplicable and NotStarted rely on status ids being ordered by progress.
				_FirstActiveIndex = _FirstActiveIndex < 0 && oCategory.StatusId > (int)Statuses.Inactive ? i : _FirstActiveIndex;
				_FirstNotApplicableIndex = _FirstNotApplicableIndex < 0 && oCategory.Status == Statuses.NotApplicable ? i : _FirstNotApplicableIndex;
				_FirstApplicableIndex = _FirstApplicableIndex < 0 && oCategory.StatusId > (int)Statuses.NotApplicable ? i : _FirstApplicableIndex;
				_FirstNotStartedIndex = _FirstNotStartedIndex < 0 && oCategory.Status == Statuses.NotStarted ? i : _FirstNotStartedIndex;
				_FirstStartedIndex = _FirstStartedIndex < 0 && oCategory.StatusId > (int)Statuses.NotStarted ? i : _FirstStartedIndex;
				_FirstInProgressIndex = _FirstInProgressIndex < 0 && oCategory.Status == Statuses.InProgress ? i : _FirstInProgressIndex;
				_FirstCompletedIndex = _FirstCompletedIndex < 0 && oCategory.Status == Statuses.Completed ? i : _FirstCompletedIndex;
			}

			// Example: 10 categories and 4 rows give Ceiling(2.5) = 3 columns, so rendering yields
			// rows of 3, 3, 3 and 1.
			_Columns = (int)Math.Ceiling(Count / (double)oOperator.Settings.CategoryRows);
		}
		#endregion

		#region PUBLIC METHODS
		public static CategoryCollection Load(Operator oOperator)
		{
			// Outside configuration mode with no project there is nothing to query, so an empty
			// collection is returned without touching the database.
			if (oOperator.IsConfigurationMode == false && oOperator.IsProjectSelected == false)
			{
				return new CategoryCollection(oOperator);
			}

			Dictionary<string, object> oParameters = new Dictionary<string, object>();

			string sType = "";
			string sProcedure = "get_categories";

			// Configuration mode lists all categories with no parameters; otherwise the project's
			// categories are fetched by project id.
			if (oOperator.IsConfigurationMode == false)
			{
				oParameters.Add("@project_id", oOperator.ProjectId);

				sType = "project ";
				sProcedure = "get_project_categories";
			}

			string sQuery = DataBase.GetQuery(sProcedure, oParameters);
			string sError = "";
			DataTable oTable = null;

			try
			{
				oTable = DataBase.GetDataTable("Table", oOperator.Connection, sQuery, oParameters);
			}
			catch (Exception oException)
			{
				sError = Operator.GetErrorMessage(oException);
			}
			// A failed query sets ErrorMessage and returns null, so callers must check for null as
			// well as for an empty collection.
			if (sError.IsEmpty() == false)
			{
				oOperator.ErrorMessage = "An error occurred when attempting to load the " + sType + "categories." + "\n\n" + "The error is as follows:" + "\n\n" + sError;

				return null;
			}

			CategoryCollection oCollection = new CategoryCollection(oOperator, oTable);

			if (oCollection.SelectedIndex < 0 && oCollection.IsEmpty == false)
			{
				// Configuration mode falls back to the first row; otherwise to the first
				// applicable row, which stays -1 when no row is past NotApplicable.
				oCollection._SelectedIndex = oOperator.IsConfigurationMode ? oCollection.FirstIndex : oCollection.FirstApplicableIndex;
			}

			// Writing the id back keeps the operator in step with the fallback choice; when
			// nothing could be selected, CategoryId is left as it was.
			if (oCollection.SelectedIndex >= 0)
			{
				oOperator.CategoryId = oCollection[oCollection.SelectedIndex].Id;
			}

			return oCollection;
		}

		public void Render(HtmlControl oContainer)
		{
			_Container = oContainer;

			foreach(Category oCategory in this)
			{
				_RenderItem(oCategory);
			}

			// The extra item built with Statuses.New is added after all real categories.
			if (_Operator.IsConfigurationMode)
			{
				_RenderItem(new Category(_Operator, Statuses.New));
			}
		}
		#endregion

		#region PRIVATE METHODS
		private void _RenderItem(Category oCategory)
		{
			// A break goes in before an item only once the current row already holds Columns
			// items, so the first item never gets one; an item whose IsNew is true never starts a
			// row and joins the last one even when it is full.
			if (_Columns > 0 && _Cell >= _Columns && oCategory.IsNew == false)
			{
				_Container.Controls.Add(new Div(true));

				_Cell = 0;
			}

			_Container.Controls.Add(oCategory.GetControl(_Operator.CategoryId));

			_Cell++;
		}
		#endregion
	}
}
