/*
 * Holds one project as read from the database: its audit fields, status, tile and category counts,
 * and the per-tile property and label values. Those values feed the titles and report captions.
 * The public Load runs the get_project query, reads two tables from one reader and passes the
 * single project row plus the values table to the private constructor. The constructor fills every
 * readonly field in one pass. The Operator overload wraps that call and records errors on the
 * operator, while Filter runs the paged, sorted get_projects search and returns the raw table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Utilities;

using FennoTia.Common;

namespace FennoTia.WebApps
{
	public sealed class Project
	{
		#region PUBLIC MEMBERS
		public readonly int Id;

		public readonly string ScreenTitle;

		public readonly string PublishTitle;

		public readonly DateTime CreateDate;

		public readonly int CreateUserId;

		public readonly DateTime? ModifyDate;

		public readonly int ModifyUserId;

		public readonly bool IsReadOnly;

		public readonly int StatusId;

		public readonly Statuses Status;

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

		public readonly int CategoryCountAll;

		public readonly int CategoryCountActive;

		public readonly int CategoryCountInactive;

		public readonly int CategoryCountApplicable;

		public readonly int CategoryCountNotApplicable;

		public readonly int CategoryCountStarted;

		public readonly int CategoryCountNotStarted;

		public readonly int CategoryCountInProgress;

		public readonly int CategoryCountCompleted;

		public readonly double CategoryPercentCompleted;

		/// <summary>
		/// Keyed by the Properties member matching a values row's tile_id. PropertyDisplay shares
		/// the same keys and is false only for rows whose status is NotApplicable.
		/// </summary>
		public readonly Dictionary<Properties, string> PropertyValues = new Dictionary<Properties, string>();

		public readonly Dictionary<Properties, bool> PropertyDisplay = new Dictionary<Properties, bool>();

		/// <summary>
		/// Keyed by the Labels member matching a tile_id, and holds that row's label_value.
		/// </summary>
		public readonly Dictionary<Labels, string> LabelValues = new Dictionary<Labels, string>();

		public readonly string PreparedFor;

		public readonly string ConductedBy;

		public readonly string ReportTitle;

		public readonly string FindingsLeadInLabel;

		public readonly string FindingsNoteLabel;

		public readonly bool DisplayPreparedFor;

		public readonly bool DisplayConductedBy;

		public readonly bool DisplayReportTitle;

		public readonly bool DisplayFindingsLeadIn;

		public readonly bool DisplayFindingsNote;
		#endregion

		#region PUBLIC PROPERTIES
		public string QuotedDesignation
		{
			// The Dictionary indexer throws KeyNotFoundException when no values row supplied
			// ProductDesignation, which includes the case where the values table was null.
			get { return ProjectHelper.GetQuotedDesignation(PropertyValues[Properties.ProductDesignation]); }
		}
		#endregion

		#region CONSTRUCTORS
		private Project(DataRow oRow, DataTable oValues, Settings oSettings)
		{
			Id = (int)oRow["project_id"];

			CreateDate = (DateTime)oRow["create_date"];
			CreateUserId = (int)oRow["create_user_id"];
			ModifyDate = oRow["modify_date"].ToNullableDate();
			ModifyUserId = (int)oRow["modify_user_id"];
			IsReadOnly = (bool)oRow["is_readonly"];
			StatusId = (int)oRow["status_id"];
			// Enum.ToObject does not validate, so a status_id with no Statuses member still yields
			// a value, one that matches no named member.
			Status = (Statuses)Enum.ToObject(typeof(Statuses), StatusId);

			TileCountAll = (int)oRow["tile_count_all"];
			TileCountInactive = (int)oRow["tile_count_inactive"];
			TileCountActive = (int)oRow["tile_count_active"];
			TileCountNotApplicable = (int)oRow["tile_count_not_applicable"];
			TileCountStarted = (int)oRow["tile_count_started"];
			TileCountNotStarted = (int)oRow["tile_count_not_started"];
			TileCountInProgress = (int)oRow["tile_count_in_progress"];
			TileCountCompleted = (int)oRow["tile_count_completed"];
			// The stored value is a fraction, and multiplying by 100 turns 0.375 into 37.5
			// percent. The category percentage below is handled the same way.
			TilePercentCompleted = Convert.ToDouble(oRow["tile_percent_completed"]) * 100;

			CategoryCountAll = (int)oRow["category_count_all"];
			CategoryCountInactive = (int)oRow["category_count_inactive"];
			CategoryCountActive = (int)oRow["category_count_active"];
			CategoryCountNotApplicable = (int)oRow["category_count_not_applicable"];
			CategoryCountStarted = (int)oRow["category_count_started"];
			CategoryCountNotStarted = (int)oRow["category_count_not_started"];
			CategoryCountInProgress = (int)oRow["category_count_in_progress"];
			CategoryCountCompleted = (int)oRow["category_count_completed"];
			CategoryPercentCompleted = Convert.ToDouble(oRow["category_percent_completed"]) * 100;

			// Derived rather than read from the row. For example, 10 active tiles with 3 not
			// applicable gives 7 applicable.
			TileCountApplicable = TileCountActive - TileCountNotApplicable;
			CategoryCountApplicable = CategoryCountActive - CategoryCountNotApplicable;

			// These default titles stand when there is no values table; otherwise they are
			// replaced after the loop.
			ScreenTitle = ProjectHelper.DefaultProjectName;
			PublishTitle = ScreenTitle;

			if (oValues.IsNull())
			{
				return;
			}

			Properties oProperty;
			Labels oLabel;

			bool bIsProperty;
			bool bIsLabel;

			int iTileId;
			int iStatusId;

			string sValue;

			Statuses oStatus;

			bool bDisplay;

			foreach (DataRow oRow1 in oValues.Rows)
			{
				iTileId = (int)oRow1["tile_id"];

				// A tile_id can be defined in both Properties and Labels, and such a row feeds
				// both branches.
				bIsProperty = Enum.IsDefined(typeof(Properties), iTileId);
				bIsLabel = Enum.IsDefined(typeof(Labels), iTileId);

				if (bIsProperty == true)
				{
					iStatusId = (int)oRow1["status_id"];

					oStatus = (Statuses)Enum.ToObject(typeof(Statuses), iStatusId);

					// Only NotApplicable hides a property; every other status, including ids with
					// no named member, displays it.
					bDisplay = oStatus != Statuses.NotApplicable;

					oProperty = (Properties)Enum.ToObject(typeof(Properties), iTileId);
					sValue = oRow1["entry_value"].AsString("");

					if (oProperty == Properties.InspectedBy)
					{
						// The InspectedBy entry is rewritten in place by
						// Publisher.SubstituteInspectors, using the settings, before it is stored.
						Publisher.SubstituteInspectors(ref sValue, oSettings);
					}

					// Dictionary.Add throws on a repeated key, so the values table must carry each
					// property at most once. The same holds for LabelValues below.
					PropertyValues.Add(oProperty, sValue);
					PropertyDisplay.Add(oProperty, bDisplay);

					// These five properties also carry a caption in title_value, which is copied
					// to a dedicated field together with its display flag. If a property never
					// appears, its caption stays null and its flag false.
					switch (oProperty)
					{
						case Properties.ClientName:

							PreparedFor = oRow1["title_value"].AsString("");
							DisplayPreparedFor = bDisplay;

							break;

						case Properties.InspectedBy:

							ConductedBy = oRow1["title_value"].AsString("");
							DisplayConductedBy = bDisplay;

							break;

						case Properties.ReportTitle:

							ReportTitle = oRow1["title_value"].AsString("");
							DisplayReportTitle = bDisplay;

							break;

						case Properties.FindingsLeadIn:

							FindingsLeadInLabel = oRow1["title_value"].AsString("");
							DisplayFindingsLeadIn = bDisplay;

							break;

						case Properties.PostFindingsNote:

							FindingsNoteLabel = oRow1["title_value"].AsString("");
							DisplayFindingsNote = bDisplay;

							break;
					}
				}

				if (bIsLabel == true)
				{
					oLabel = (Labels)Enum.ToObject(typeof(Labels), iTileId);
					sValue = oRow1["label_value"].AsString("");

					LabelValues.Add(oLabel, sValue);
				}
			}

			// Both titles are built from the collected property values in the order given by
			// SupportProjectNamingOrder, once for screen use and once for publishing.
			ScreenTitle = ProjectHelper.GetName(PropertyValues, oSettings.SupportProjectNamingOrder, ProjectHelper.NameTypes.ScreenTitle);
			PublishTitle = ProjectHelper.GetName(PropertyValues, oSettings.SupportProjectNamingOrder, ProjectHelper.NameTypes.PublishTitle);
		}
		#endregion

		#region PUBLIC METHODS
		/// <summary>
		/// Joins the parts that GetPropertyArray splits out. With the default separator, each part
		/// goes on its own line.
		/// </summary>
		public string GetProperty(Properties oProperty, string sSeperator = "\n")
		{
			return string.Join(sSeperator, this.GetPropertyArray(oProperty));
		}

		public string[] GetPropertyArray(Properties oProperty)
		{
			// Throws KeyNotFoundException if the property was never loaded.
			return ProjectHelper.GetPropertyArray(this.PropertyValues[oProperty]);
		}

		public void SetClient(System.Web.UI.Control oParent, string sPrefix)
		{
			// The three controls are looked up as the prefix plus a fixed suffix and cast to
			// HtmlGenericControl, so each must exist under oParent.
			string sProjectName = sPrefix + "ProjectName";
			string sProjectClient = sPrefix + "ProjectClient";
			string sProjectClientContainer = sPrefix + "ProjectClientContainer";

			var oProjectName = (System.Web.UI.HtmlControls.HtmlGenericControl)oParent.FindControl(sProjectName);
			var oProjectClient = (System.Web.UI.HtmlControls.HtmlGenericControl)oParent.FindControl(sProjectClient);
			var oProjectClientContainer = (System.Web.UI.HtmlControls.HtmlGenericControl)oParent.FindControl(sProjectClientContainer);

			oProjectName.InnerText = this.ScreenTitle;
			// The title attribute repeats the name as the element's tooltip.
			oProjectName.Attributes["title"] = this.ScreenTitle;

			string[] sClients = this.GetPropertyArray(Properties.ClientName);

			// With more than one client, a fixed label replaces the individual names; with none the
			// container is hidden below.
			oProjectClient.InnerText = sClients.Length > 1 ? "Multiple Clients" : string.Join("", sClients);

			oProjectClientContainer.Visible = sClients.Length > 0;
		}
		#endregion

		#region STATIC METHODS
		internal static Project Load(Operator oOperator)
		{
			string sError = "";

			Project oProject = Load(oOperator.Connection, oOperator.ProjectId, oOperator.Settings, out sError);

			// On failure the error is stored on the operator and ProjectId is reset to -1. Null is
			// still returned for the caller to test.
			if (oProject.IsNull())
			{
				oOperator.ErrorMessage = "An error occurred when attempting to load the project." + "\n\n" + "The error is as follows:" + "\n\n" + sError;

				oOperator.ProjectId = -1;
			}

			return oProject;
		}

		public static Project Load(DbConnection oConnection, int iProjectId, Settings oSettings, out string sError)
		{
			sError = "";

			Dictionary<string, object> oParameters = new Dictionary<string, object>();

			oParameters.Add("@project_id", iProjectId);

			string sQuery = DataBase.GetQuery("get_project", oParameters);

			DbDataReader oReader = null;
			DataTable oProjectTable = null;
			DataTable oValuesTable = null;

			try
			{
				// The first table read from the reader is taken as the project record and the
				// second as its tile values.
				oReader = DataBase.OpenDataReader(oConnection, sQuery, oParameters);

				oProjectTable = DataBase.GetDataTable("Table", oReader);
				oValuesTable = DataBase.GetDataTable("Table", oReader);
			}
			catch (Exception oException)
			{
				sError = Operator.GetErrorMessage(oException);
			}
			// This line is reached whether or not the query threw, because the catch only records
			// the message. The reader is therefore closed before any result is examined.
			DataBase.CloseDataReader(oReader);

			if (sError.IsEmpty())
			{
				// Exactly one project row is required; zero rows or several rows produce an error
				// message and a null result.
				if (oProjectTable.IsNull() || oProjectTable.Rows.Count == 0)
				{
					sError = "A project record with the ID ( " + iProjectId + " ) could not be found.";
				}
				else if (oProjectTable.Rows.Count > 1)
				{
					sError = "More than one project record as found with the ID ( " + iProjectId + " ).";
				}
				else
				{
					// A missing values table is allowed, and the constructor then keeps the
					// default titles and empty dictionaries.
					return new Project(oProjectTable.Rows[0], oValuesTable, oSettings);
				}
			}

			return null;
		}

		public static DataTable Filter(Operator oOperator, Filter oFilter, bool bIsExport)
		{
			Dictionary<string, object> oParameters = new Dictionary<string, object>();

			// Each filter setting falls back to a default when absent: search on designation,
			// method 0, empty text and status -1.
			oParameters.Add("@search_column", oFilter.GetString("SearchColumn", "designation"));
			oParameters.Add("@search_by", oFilter.GetInteger("SearchMethod", 0));
			oParameters.Add("@search_for", oFilter.GetString("SearchText", ""));
			oParameters.Add("@status_id", oFilter.GetInteger("StatusId", -1));

			oParameters.Add("@sort_column", oFilter.SortColumn);
			oParameters.Add("@sort_ascending", oFilter.SortAscending);

			// The paging values depend on bIsExport, so an export can request different page
			// settings from the on-screen list.
			oParameters.Add("@page_number", oFilter.GetPageNumber(bIsExport));
			oParameters.Add("@records_per_page", oFilter.GetRecordsPerPage(bIsExport));

			string sQuery = DataBase.GetQuery("get_projects", oParameters);
			string sMessage = "An error occurred when attempting to filter the project list." + "\n\n" + "The error is as follows:" + "\n\n";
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
			// Errors are reported through SetErrorResponse rather than ErrorMessage, and null is
			// returned.
			if (sError.IsEmpty() == false)
			{
				oOperator.SetErrorResponse(sMessage + sError);
				return null;
			}

			return oTable;
		}
		#endregion
	}
}
