/*
 * Loads the tiles of the selected category and lays them out in a container as rows of at most
 * TileColumns cells. Render walks the tiles in list order and starts a new row at each topic,
 * category change, full row or line break. Between rows it tidies the container: rows whose tiles
 * are all hidden are removed, and trailing separators, topics or rules with nothing after them are
 * dropped. The state fields are reset at the start of each Render call and refer to the container
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;

namespace FennoTia.WebApps
{
	public sealed class TileCollection : List<Tile>
	{
		public  bool                          IsEmpty   { get { return Count == 0; } }
		private Operator                      _Operator;
		private HtmlControl                   _Container;
		private int                           _Cell;
		private int                           _RenderCount;
		private int                           _LastCategoryId;
		/// <summary>
		/// Counts the controls already added to the container, not the tiles in this list.
		/// </summary>
		private int                           _Count               { get { return _Container.Controls.Count; } }

		private TileCollection( Operator oOperator, DataTable oTable = null )
		{
			_Operator = oOperator;
			if( oTable.IsNull() ) return;
			foreach( DataRow oRow in oTable.Rows )
			{
				Add( new Tile( _Operator, oRow ) );
			}
		}

		public static TileCollection Load( Operator oOperator ) 
		{
			// When no category is selected, the result is an empty collection rather than null.
			if( ! oOperator.IsCategorySelected ) return new TileCollection( oOperator, null );
			var oValues              = new Dictionary<string, object>();
			string   sType           = "project ";
			string   sQueryName      = "get_tiles";
			// Category id 10 switches project mode to the query that takes no category parameter.
			bool     bAll            = oOperator.CategoryId == 10;

			if( oOperator.IsConfigurationMode )
			{
				sType                = "";
			}
			else
			{
				sQueryName           = bAll ? "get_project_tiles_all" : "get_project_tiles";
				oValues.Add( "@project_id", oOperator.ProjectId );
			}

			if( oOperator.IsConfigurationMode || ! bAll )
			{
				oValues.Add( "@category_id", oOperator.CategoryId );
			}

			string sQuery            = DataBase.GetQuery        ( sQueryName, oValues );
			string sMessage          = "";
			DataTable oTable         = null;
			try
			{
				oTable           = DataBase.GetDataTable( "Table", oOperator.Connection, sQuery, oValues, -1 );
			}
			catch( Exception oException )
			{
				sMessage             = Operator.GetErrorMessage(oException);
			}
			
			if( sMessage.IsEmpty() )
			{
				return new TileCollection( oOperator, oTable );
			}

			// On a failed query the caller gets null with the message in ErrorMessage, so null and
			// empty mean different things.
			oOperator.ErrorMessage = "An error occurred when attempting to load the " + sType +
			                         "categories entries.\n\nThe error is as follows:\n\n" +
			                         sMessage;
			return null;
		}

		public void Render( HtmlControl oContainer )
		{
			_Container          = oContainer;
			_Cell               =  0;
			_RenderCount        =  0;
			_LastCategoryId     = -1;
			foreach( Tile oTile in this )
			{
				_RenderItem( oTile );
			}

			// Config mode appends the Add New Entry placeholder; project mode instead clears a
			// trailing hidden row and any orphans.
			if( _Operator.IsConfigurationMode )
			{
				_RenderItem( new Tile( _Operator, Statuses.New ) );
			}
			else
			{
				_RemoveHiddenRow();
				_RemoveOrphanAll();
			}
		}

		private void _RenderItem( Tile oTile )
		{
			if( ! oTile.Render ) return;

			bool bCategory       = oTile.CategoryId > -1 && ! (oTile.CategoryId == _LastCategoryId);
			bool bEndOfRow       = _Cell >= _Operator.Settings.TileColumns;
			// In project mode a line break splits a row only when that row already has cells.
			bool bLineBreak      = oTile.IsLineBreak && ( ! oTile.IsProjectMode || _Cell > 0 );
			bool bBreakCell      = oTile.IsTopic || bCategory || bEndOfRow || bLineBreak;
			_LastCategoryId      = oTile.CategoryId;

			// Counting the break as rendered stops _RemoveHiddenRow from stripping the row's
			// controls now that the break sits last.
			if( oTile.RenderLineBreak )
			{
				_Container.Controls.Add( oTile.GetControl() );
				_RenderCount++;
			}

			if( bBreakCell )
			{
				_RemoveHiddenRow();
				if( bCategory )
				{
					if( _Count > 0 ) _RemoveOrphanAll();
					// A rule separates categories only when something is left above it.
					if( _Count > 0 ) _Container.Controls.Add( new Tile( _Operator, Statuses.Rule ).GetControl() );
				}
				else if( oTile.IsTopic)
				{
					if( ! _Operator.IsConfigurationMode ) _RemoveOrphan( true, true );
				}
				else if( ! _RemoveOrphan( true ) ) _Container.Controls.Add( new Div(true) );
				_RenderCount     = 0;
				_Cell            = 0;
			}

			if( ! oTile.IsLineBreak )
			{
				_Container.Controls.Add( oTile.GetControl() );
				// Topics and rules take no cell; hidden tiles take a cell but are not counted as
				// rendered.
				if( oTile.IsTopic || oTile.IsRule ) return;
				_Cell++;
				_RenderCount    += oTile.IsHidden ? 0 : 1;
			}
		}

		private void _RemoveHiddenRow()
		{
			// If nothing in the current row is visible, the last _Cell controls (the row's tiles)
			// are removed, so three hidden cells remove three controls.
			if( _RenderCount != 0 ) return;
			for( int i = 0; i < _Cell; i ++ )
			{
				_Container.Controls.RemoveAt( _Count - 1 );
			}
		}

		/// <summary>
		/// Removes untyped divs from the end, plus topics and rules when asked; it returns whether
		/// the control it stops at is a rule or topic, or false once the container is empty.
		/// </summary>
		private bool _RemoveOrphan( bool bRemoveLineBreaks, bool bRemoveSubCategories = false, bool bRemoveCategoryRules = false )
		{
			while( true )
			{
				int   i              = _Count - 1;
				if( i < 0 ) return false;

				Div   oDiv           = _Container.Controls[i] as Div;
				string  sType          = oDiv.Attributes["type"].AsString("");
				bool    bRule          = sType.Equals( "rule"  );
				bool    bTopic         = sType.Equals( "topic" );
				bool    bLineBreak     = sType.IsEmpty();

				if( bRemoveCategoryRules && bRule
				 || bRemoveSubCategories && bTopic
				 || bRemoveLineBreaks    && bLineBreak )
				{
					_Container.Controls.Remove( oDiv );
					continue;
				}
				return bRule || bTopic;
			}
		}

		private void _RemoveOrphanAll()
		{
			_RemoveOrphan( true, true, true );
		}
	}
}
