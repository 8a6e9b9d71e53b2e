/*
 * Renders a tile, a button read from a tile row or made from a bare status, as nested Div
 * controls. GetControl picks a renderer by Status for rules, topics, line breaks, the add-new
 * placeholder or ordinary tiles. Each renderer wraps an inner Div in an outer one from _GetOuter,
 * whose class and type attributes mark the kind. The mode flags inherited from Button choose the
 * text, the tooltip and the client handlers. Project mode shows project descriptions, config mode
 * shows defaults with config handlers, and reorder mode shows defaults with no handlers. Some
 * renderers return null in project mode, and only ordinary tiles in project mode work out hidden
 * state from the operator's filter.
 */
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GALTAVO.Framework.Extensions;
using FennoTia.Common;

namespace FennoTia.WebApps
{
	public sealed class Tile : Button
	{
		protected override string   _ButtonIdColumn     => "tile_id";
		protected override string   _StatusIdColumn     => "status_id";

		public readonly int     CategoryId;
		public readonly bool    IsSingleLine;
		public readonly string  TextValue;
		public readonly int     FindingCount;

		/// <summary>
		/// Only the row constructor copies the operator filter. The status constructor leaves the
		/// enum default.
		/// </summary>
		private Statuses        _Filter;

		/// <summary>
		/// The maximum pixel width of topic text is columns * 160 - 30, e.g. 4 columns gives 610.
		/// </summary>
		private int             _TopicWidth;

		/// <summary>
		/// False only for a disabled topic in project mode, the same case in which _RenderTopic
		/// returns null.
		/// </summary>
		public  bool            Render     { get { bool b = IsTopic && ! IsEnabled && IsProjectMode; return        ! b; } }
		public  bool            IsRule     { get { return Status == Statuses.Rule;      } }
		public  bool            IsTopic    { get { return Status == Statuses.Topic;     } }
		public  bool            IsLineBreak{ get { return Status == Statuses.LineBreak; } }
		/// <summary>
		/// Matches the case in which _RenderLineBreak returns a control rather than null.
		/// </summary>
		public  bool            RenderLineBreak
		{
			get { return !IsProjectMode && IsLineBreak; }
		}

		public Tile( Operator oOperator, DataRow oRow ) : base( oOperator, oRow )
		{
			_Filter = oOperator.Filter;
			CategoryId        = (int)  oRow[ "category_id" ];
			IsSingleLine      =       oRow[ "is_single_line" ].AsBoolean( false );
			TextValue         =       oRow[ "text_value"    ].AsString(   ""    );
			// finding_count is read only in project mode, so other modes never touch that column.
			FindingCount      =       IsProjectMode ? (int) oRow[ "finding_count" ] : 0;
			_SetTopicWidth( oOperator );
		}

		public Tile( Operator oOperator, Statuses oStatus ) : base( oOperator, oStatus )
		{
			CategoryId        = -1;
			IsSingleLine      = false;
			TextValue         = "";
			FindingCount      = 0;
			_SetTopicWidth( oOperator );
		}

		public static void SetOrder( Operator oOperator )
		{
			SetOrderBase( oOperator, "tile" );
		}

		/// <summary>
		/// May return null: for a disabled topic, a line break or the new-entry placeholder in
		/// project mode.
		/// </summary>
		public Div GetControl()
		{
			switch( Status )
			{
				case Statuses.Rule:      return _RenderRule();
				case Statuses.Topic:     return _RenderTopic();
				case Statuses.LineBreak: return _RenderLineBreak();
				case Statuses.New:       return _RenderNew();
				default:                 return _RenderTile();
			}
		}

		private void _SetTopicWidth( Operator oOperator )
		{
			_TopicWidth = oOperator.Settings.TileColumns* 160 - 30;
		}

		private Div _RenderRule()
		{
			// Passing false leaves out the tileid attribute, as for the new-entry placeholder.
			Div oDivOuter = _GetOuter( "block", "rule", false );
			Div oDiv      = new Div( true );
			oDiv.Attributes["class"]          = "tile-rule";
			oDivOuter.Controls.Add( oDiv );
			return oDivOuter;
		}

		private Div _RenderTopic()
		{
			Div oDivOuter = _GetOuter( "block", "topic", true );
			Div oDiv      = new Div(    true   );
			Div oSpan     = new Div( true );

			// sClass is used only by the config and reorder branches. Project mode uses the plain
			// "tile-topic" class.
			string sActive      = IsEnabled ? " button-active" : " button-inactive";
			string sClass       = "tile-topic" + sActive;

			if( IsProjectMode )
			{
				if( ! IsEnabled ) return null;
				oSpan.InnerText     = ProjectDescriptionShort;
				oDiv.Attributes["class"]       = "tile-topic";
				oDiv.Attributes["title"]       = ProjectDescriptionLong;
				oDiv.Attributes["oncontextmenu"] = "TileConfig( event );";
			}
			else if( IsConfigMode )
			{
				oSpan.InnerText     = DefaultDescriptionShort;
				oDiv.Attributes["class"]       = sClass;
				oDiv.Attributes["title"]       = DefaultDescriptionLong;
				oDiv.Attributes["onclick"]     = "TileConfig( event );";
				oDiv.Attributes["oncontextmenu"] = "TileConfigContextMenu( event );";
			}
			else if( IsReorderMode )
			{
				oSpan.InnerText     = DefaultDescriptionShort;
				oDiv.Attributes["class"]       = sClass;
				oDiv.Attributes["title"]       = DefaultDescriptionLong;
			}
			// The width limit applies in every mode.
			oSpan.Attributes["style"]       = "max-width: " + _TopicWidth + "px;";

			oDiv.Controls.Add( oSpan );
			oDivOuter.Controls.Add( oDiv );
			return oDivOuter;
		}

		private Div _RenderLineBreak()
		{
			if( IsProjectMode ) return null;

			Div oDivOuter       = _GetOuter( "cell", "break" );
			Div oDiv            = new Div( true );

			// A non-breaking space gives the break cell content.
			oDiv.InnerHtml     = "&nbsp;";

			if( IsConfigMode )
			{
				oDiv.Attributes["class"]        = "tile-break";
				oDiv.Attributes["oncontextmenu"] = "TileConfigContextMenu( event );";
			}
			else if( IsReorderMode )
			{
				oDiv.Attributes["class"]        = "tile-break";
			}

			oDivOuter.Controls.Add( oDiv );
			return oDivOuter;
		}

		private Div _RenderNew()
		{
			if( IsProjectMode ) return null;
			Div oDivOuter       = _GetOuter( "cell", "new", false );
			Div oDiv            = new Div(    true   );
			Div oSpan           = new Div( true );

			oSpan.InnerText         = "Add New Entry";

			oDiv.Attributes["class"]           = "tile button-new";
			oDiv.Attributes["title"]           = "Add New Entry";
			oDiv.Attributes["onclick"]         = "TileConfigContextMenu( event );";
			oDiv.Attributes["oncontextmenu"]   = "TileConfigContextMenu( event );";
			oDiv.Controls.Add( oSpan );
			oDivOuter.Controls.Add( oDiv );
			return oDivOuter;
		}

		private Div _RenderTile()
		{
			Div oDivOuter = _GetOuter( "cell", "tile" );
			Div oDiv      = new Div(    true   );
			Div oSpan     = new Div( true );
			// In project mode both values are replaced by a class built from the status name plus
			// an optional " hide".
			string sStatus = IsEnabled ? "active"    : "inactive";
			string sClass  = "tile button-" + sStatus;

			if( IsProjectMode )
			{
				// Visibility is worked out only here, so IsHidden stays false until an ordinary
				// tile is rendered in project mode.
				_DetermineVisibility();
				sStatus = _IsHidden ? " hide" : "";
				sClass  = "tile " + _ClassName + sStatus;
				string sFinding;
				string sStyle    = Status == Statuses.NotApplicable ? "button-finding-na" : "button-finding";
				// The icon span appears only when there are findings, and NotApplicable tiles get
				// their own style for it.
				sFinding = FindingCount == 0 ? "" : "<span class=\"" + sStyle + "\">&#128270;</span>";
				// InnerHtml keeps the icon span as markup while the description goes through
				// ToHtml. The other branches set InnerText.
				oSpan.InnerHtml     = sFinding + ProjectDescriptionShort.ToHtml();
				oDiv .Attributes["class"]          = sClass;
				oDiv .Attributes["title"]          = ProjectDescriptionLong;
				oDiv .Attributes["onclick"]        = "TileSelect( event );";
				oDiv .Attributes["oncontextmenu"]  = "TileConfig( event );";
			}
			else if( IsConfigMode )
			{
				oSpan.InnerText     = DefaultDescriptionShort;
				oDiv .Attributes["class"]          = sClass;
				oDiv .Attributes["title"]          = DefaultDescriptionLong;
				oDiv .Attributes["onclick"]        = "TileConfig( event );";
				oDiv .Attributes["oncontextmenu"]  = "TileConfigContextMenu( event );";
			}
			else if( IsReorderMode )
			{
				oSpan.InnerText      = DefaultDescriptionShort;
				oDiv .Attributes["class"]          = sClass;
				oDiv .Attributes["title"]          = DefaultDescriptionLong;
			}

			oDiv.Controls.Add( oSpan );
			oDivOuter.Controls.Add( oDiv );
			return oDivOuter;
		}

		/// <summary>
		/// A tile made from a bare status carries tileid "-1".
		/// </summary>
		private Div _GetOuter( string sClassSuffix, string sType, bool bIncludeId = true )
		{
			Div oDivOuter                      = new Div( true );
			oDivOuter.Attributes["class"]      = "button-" + sClassSuffix;
			oDivOuter.Attributes["type"]       = sType;

			if( bIncludeId )
			{
				oDivOuter.Attributes["tileid"]   = Id.ToString();
			}
			return oDivOuter;
		}

		/// <summary>
		/// This sets _IsHidden from the operator filter. The Incomplete filter shows only statuses
		/// 20..30 (NotStarted to InProgress) and hides the rest. A filter code not divisible by 10
		/// hides statuses below it. Any other filter shows only an exact status match.
		/// </summary>
		private void _DetermineVisibility()
		{
			// Worked cases: filter code 25 is a threshold, so status 20 is hidden and status 30
			// shown. Filter code 40 shows only status 40.
			int  iFilterCode      = (int) _Filter;
			bool bIncompleteFilter= _Filter == Statuses.Incomplete;
			bool bThresholdFilter =  ! bIncompleteFilter && iFilterCode % 10 > 0;
			bool bNoMatch         = ! (StatusId == iFilterCode);
			bool bBelow           = StatusId < iFilterCode;
			bool bNotIncomplete   = StatusId < (int) Statuses.NotStarted
			                     || StatusId > (int) Statuses.InProgress;
			bool bHidden          = bThresholdFilter ? bBelow : bNoMatch;
			// The Incomplete test runs last and overrides the threshold or exact-match result.
			bHidden               = bIncompleteFilter ? bNotIncomplete : bHidden;
			// Outside project mode nothing is hidden.
			_IsHidden             = IsProjectMode ? bHidden : false;
		}
	}
}
