/*
 * Applies a task-path filter to a project and reports the matching paths. The filter from
 * IO.GetTaskPathValue is a set of "|"-separated terms, each a dotted path of task ids. First
 * set_project_filter is called with only project and user. Then every prefix of every term goes to
 * the same procedure as 50 positional parameters. The returned task ids are gathered once each and
 * flagged through set_project_filter_update, and set_project_filter_path lists the resulting
 * paths. The answer is "$2|", the dot-joined paths and a task count label.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

using GALTAVO.Framework.Utilities;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.WebApps.Extensions;

using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.IO;

using FennoTia.WebApps;

namespace FennoTia.WebApps.App
{

//
// CLASS ----------------
//

public partial class AJAX_Project_Filter : System.Web.UI.Page
{

//
// EVENTS ......................................................................
//

protected void Page_Load(
	object oSender,
	EventArgs oArguments
	)
{
	// Load Operator object
	Operator oOperator = Operator.Load( Page );

	// Confirm valid session
	if ( !oOperator.IsValidRequest( true, null, Privileges.All ) )
		return;

	// Open connection
	oOperator.OpenConnection();

	// Retrieve form variables
	int iProjectId = Request.GetFormInteger( "Project:Filter:ProjectId", -1 );

	// Retrieve filter parameters
	const string strTerms = "&nbsp;&nbsp;<span class=\"f10c6 nowrap\">or</span>&nbsp;&nbsp;";
	// A value equal to strTerms, the separator markup alone, is answered with "$3" and nothing is
	// touched in the database.
	string strTaskPathValue = IO.GetTaskPathValue();

	// Validate filter parameters
	if ( strTaskPathValue == strTerms )
		{
		Response.Write( "$" + 3 );
		Response.End();
		return;
		}

	// Setup temporary task table
	HybridDictionary oParameters = new HybridDictionary();
	oParameters.Add( "@project_id", iProjectId );
	oParameters.Add( "@user_id", oOperator.UserId );

	DataLayer.Open( oOperator.DataConnection, "set_project_filter", oParameters );

	// Keys hold each task id once across all terms, so the later updates are not repeated.
	Dictionary<int,bool> oTaskIdsTrue = new Dictionary<int,bool>();

	// Update temporary task table with filter values
	if ( strTaskPathValue.Length > 0 && strTerms != strTaskPathValue )
		{
		// Validate not too many filter statement
		if ( strTaskPathValue.Split( '|' ).Length > 50 )
			{
			// More than 50 terms are refused with "$2|3" before any per-term query, though the
			// setup call above has already run.
			Response.Write( "$2|3" );
			Response.End();
			return;
			}

		// Update values from filter
		string[] oTermList = strTaskPathValue.Split( '|' );
		// Each term is queried once per segment, as a growing prefix.
		for ( int iPathIndex = 0; iPathIndex < oTermList.Length; iPathIndex++ )
			{
			// Query task path Ids from term
			string[] oTaskList = oTermList[iPathIndex].Split( '.' );
			for ( int iTaskIndex = 0; iTaskIndex < oTaskList.Length; iTaskIndex++ )
				{
				// Prepare task path Ids
				int[] iTaskPath = new int[50];
				// Example for term "3.7.12": iTaskIndex 0, 1 and 2 give [3,-1,...], [3,7,-1,...]
				// and [3,7,12,-1,...]. A segment that is not an integer becomes -1 at its
				// position.
				for ( int iIndex = 0; iIndex < iTaskPath.Length; iIndex++ )
					{
					if ( iIndex > iTaskIndex )
						iTaskPath[iIndex] = -1;
					else if ( iIndex == iTaskIndex )
						{
						try { iTaskPath[iIndex] = int.Parse( oTaskList[iTaskIndex] ); }
						catch { iTaskPath[iIndex] = -1; }
						}
					else
						{
						try { iTaskPath[iIndex] = int.Parse( oTaskList[iIndex] ); }
						catch { iTaskPath[iIndex] = -1; }
						}
					}

				// Prepare update parameters
				oParameters.Clear();
				oParameters.Add( "@project_id", iProjectId );
				oParameters.Add( "@user_id", oOperator.UserId );
				// The array has only 50 positions, so segments past the fiftieth of a term are
				// never sent.
				oParameters.Add( "@task_path_0", iTaskPath[0] );
				oParameters.Add( "@task_path_1", iTaskPath[1] );
				oParameters.Add( "@task_path_2", iTaskPath[2] );
				oParameters.Add( "@task_path_3", iTaskPath[3] );
				oParameters.Add( "@task_path_4", iTaskPath[4] );
				oParameters.Add( "@task_path_5", iTaskPath[5] );
				oParameters.Add( "@task_path_6", iTaskPath[6] );
				oParameters.Add( "@task_path_7", iTaskPath[7] );
				oParameters.Add( "@task_path_8", iTaskPath[8] );
				oParameters.Add( "@task_path_9", iTaskPath[9] );
				oParameters.Add( "@task_path_10", iTaskPath[10] );
				oParameters.Add( "@task_path_11", iTaskPath[11] );
				oParameters.Add( "@task_path_12", iTaskPath[12] );
				oParameters.Add( "@task_path_13", iTaskPath[13] );
				oParameters.Add( "@task_path_14", iTaskPath[14] );
				oParameters.Add( "@task_path_15", iTaskPath[15] );
				oParameters.Add( "@task_path_16", iTaskPath[16] );
				oParameters.Add( "@task_path_17", iTaskPath[17] );
				oParameters.Add( "@task_path_18", iTaskPath[18] );
				oParameters.Add( "@task_path_19", iTaskPath[19] );
				oParameters.Add( "@task_path_20", iTaskPath[20] );
				oParameters.Add( "@task_path_21", iTaskPath[21] );
				oParameters.Add( "@task_path_22", iTaskPath[22] );
				oParameters.Add( "@task_path_23", iTaskPath[23] );
				oParameters.Add( "@task_path_24", iTaskPath[24] );
				oParameters.Add( "@task_path_25", iTaskPath[25] );
				oParameters.Add( "@task_path_26", iTaskPath[26] );
				oParameters.Add( "@task_path_27", iTaskPath[27] );
				oParameters.Add( "@task_path_28", iTaskPath[28] );
				oParameters.Add( "@task_path_29", iTaskPath[29] );
				oParameters.Add( "@task_path_30", iTaskPath[30] );
				oParameters.Add( "@task_path_31", iTaskPath[31] );
				oParameters.Add( "@task_path_32", iTaskPath[32] );
				oParameters.Add( "@task_path_33", iTaskPath[33] );
				oParameters.Add( "@task_path_34", iTaskPath[34] );
				oParameters.Add( "@task_path_35", iTaskPath[35] );
				oParameters.Add( "@task_path_36", iTaskPath[36] );
				oParameters.Add( "@task_path_37", iTaskPath[37] );
				oParameters.Add( "@task_path_38", iTaskPath[38] );
				oParameters.Add( "@task_path_39", iTaskPath[39] );
				oParameters.Add( "@task_path_40", iTaskPath[40] );
				oParameters.Add( "@task_path_41", iTaskPath[41] );
				oParameters.Add( "@task_path_42", iTaskPath[42] );
				oParameters.Add( "@task_path_43", iTaskPath[43] );
				oParameters.Add( "@task_path_44", iTaskPath[44] );
				oParameters.Add( "@task_path_45", iTaskPath[45] );
				oParameters.Add( "@task_path_46", iTaskPath[46] );
				oParameters.Add( "@task_path_47", iTaskPath[47] );
				oParameters.Add( "@task_path_48", iTaskPath[48] );
				oParameters.Add( "@task_path_49", iTaskPath[49] );

				// Update query data
				DataTable dtTaskIds = DataLayer.Query
					(
					oOperator.DataConnection, "set_project_filter",
					oParameters
					);

				for ( int iIndex = 0; iIndex < dtTaskIds.Rows.Count; iIndex++ )
					{
					// The -1 default marks rows without a usable task_id, and those rows are
					// skipped.
					int iTaskId = DataLayer.GetInteger( dtTaskIds.Rows[iIndex], "task_id", -1 );
					if ( iTaskId >= 0 && !oTaskIdsTrue.ContainsKey( iTaskId ) )
						oTaskIdsTrue.Add( iTaskId, true );
					}
				}
			}
		}

	// This runs after all terms, with one update per distinct id; an empty filter gathers no ids,
	// so only the setup call has run.
	foreach ( int iTaskId in oTaskIdsTrue.Keys )
		DataLayer.Execute( oOperator.DataConnection, "set_project_filter_update",
			"@task_id", iTaskId, "@include", true );

	int iCount = 0;

	// Query updated task path Ids
	string strTasksPath = "";
	DataTable dtTaskList = DataLayer.Query( oOperator.DataConnection,
			"set_project_filter_path", "@project_id", iProjectId );
	for ( int iIndex = 0; iIndex < dtTaskList.Rows.Count; iIndex++ )
		{
		// Empty paths are left out of the joined string.
		string strTaskPath = DataLayer.GetString( dtTaskList.Rows[iIndex], "task_path" );
		if ( strTaskPath.Length > 0 )
			{
			// Only rows after the first add to iCount. For example, rows "1", "1.4" and "2" build
			// ".1.1.4.2" and leave iCount at 2.
			if ( iIndex > 0 ) iCount++;
			strTasksPath += "." + strTaskPath;
			}
		}

	// Output update information
	oOperator.CloseConnection();
	Response.Write( "$" + 2 + "|" );
	Response.Write( strTasksPath.TrimStart( '.' ) );
	// Above 1 gives "N tasks", exactly 1 gives "1 task", and 0 gives "No Tasks".
	Response.Write( "|" + (iCount > 1 ? iCount + " tasks" : (iCount == 1 ? iCount + " task" : "No " + "Tasks")) );
	Response.End();
}

}

}
