/*
 * Holds one row of a publishing query in read-only fields and works out how it relates to the
 * previous row through the Publisher's LastNode and LastTopic. Its flags tell the renderer which
 * open category, topic and tile containers to close, which to open, and whether a page break comes
 * first. Rows must therefore be consumed in order, with the Publisher's last-node state kept
 * current.
 */
using System;
using System.Data.Common;

using GALTAVO.Framework.Extensions;

using FennoTia.Common;

namespace FennoTia.WebApps
{
	public class PublishNode
	{
		private Publisher _Publisher;

		public readonly int			CategoryId;
		public readonly int			TileId;
		public readonly int			FindingId;
		public readonly string		Category;
		public readonly Statuses	CategoryStatus;
		public readonly bool		CategoryIsParagraph;
		public readonly bool		CategoryIsPageBreak;
		public readonly string		TileLabel;
		public readonly string		TileValue;
		public readonly Statuses	TileStatus;
		public readonly bool		TileIsPageBreak;
		public readonly string		FindingCode;
		public readonly string		FindingDescription;
		public readonly string		FindingRecommendation;


		public bool IsTopic { get { return TileStatus == Statuses.Topic; } }
		public bool IsFinding { get { return FindingId > 0; } }

		/// <summary>
		/// The first row, with no last node, counts as both a category change and a tile change.
		/// </summary>
		public bool IsCategoryChange		{ get { return _Publisher.LastNode.IsNull() || CategoryId != _Publisher.LastNode.CategoryId; } }
		public bool IsTileChange			{ get { return _Publisher.LastNode.IsNull() || TileId != _Publisher.LastNode.TileId; } }

		public bool CloseLastCategoryContainer	{ get { return !_Publisher.LastNode.IsNull() && (IsCategoryChange); } }
		/// <summary>
		/// A topic container is closed only when one is open and either the category changes or
		/// this row starts a new topic.
		/// </summary>
		public bool CloseLastTopicContainer		{ get { return !_Publisher.LastNode.IsNull() && !_Publisher.LastTopic.IsNull() && (IsCategoryChange || IsTopic); } }
		/// <summary>
		/// Closed only when the previous row was not a topic and the tile ID differs from it.
		/// </summary>
		public bool CloseLastTileContainer		{ get { return !_Publisher.LastNode.IsNull() && !_Publisher.LastNode.IsTopic && IsTileChange; } }

		public bool AppendNewCategory	{ get { return IsCategoryChange; } }
		public bool AppendNewTopic		{ get { return IsTopic; } }
		public bool AppendNewTile		{ get { return IsTileChange; } }

		/// <summary>
		/// The status name is split by SeparateWords, spaces become hyphens and the result is
		/// lower-cased, so Completed gives completed.
		/// </summary>
		public string CategoryClassSuffix { get { return CategoryStatus.ToString().SeparateWords(false).Replace(" ", "-").ToLower(); } }
		public string TileClassSuffix { get { return TileStatus.ToString().SeparateWords(false).Replace(" ", "-").ToLower(); } }

		public bool BreakBeforeCategory
		{
			get
			{
				// In the appendix only the forced flag counts; elsewhere no break goes before the
				// first category, since CategoryCount must be above zero.
				if (_Publisher.RenderingAppendix) return _Publisher.ForceBreakBeforeCategory;

				return _Publisher.CategoryCount > 0 && (_Publisher.ForceBreakBeforeCategory || CategoryIsPageBreak);
			}
		}

		public bool ShowCategoryInBody	{ get { return _Publisher.ShowCategoryInBody; } }

		public bool BreakBeforeTile { get { return !_Publisher.RenderingAppendix && TileIsPageBreak; } }


		public PublishNode(Publisher oPublisher, DbDataReader oReader)
		{
			_Publisher = oPublisher;

			// Missing IDs default to -1, which makes IsFinding false; both status columns are cast
			// to int without a default, so they must hold integers.
			CategoryId = oReader["category_id"].AsInteger(-1);
			TileId = oReader["tile_id"].AsInteger(-1);
			FindingId = oReader["finding_id"].AsInteger(-1);
			Category = oReader["category"].AsString("");
			CategoryStatus = (Statuses)Enum.ToObject(typeof(Statuses), (int)oReader["category_status_id"]);
			CategoryIsParagraph = oReader["category_is_paragraph"].AsBoolean(true);
			CategoryIsPageBreak = oReader["category_is_page_break"].AsBoolean(false);
			TileLabel = oReader["tile_label"].AsString("");
			TileValue = oReader["tile_value"].AsString("");
			TileStatus = (Statuses)Enum.ToObject(typeof(Statuses), (int)oReader["tile_status_id"]);
			TileIsPageBreak = oReader["tile_is_page_break"].AsBoolean(false);
			FindingCode = oReader["finding_code"].AsString("");
			FindingDescription = oReader["finding_description"].AsString("");
			FindingRecommendation = oReader["finding_recommendation"].AsString("");
		}
		/// <summary>
		/// Builds a bare category node without a reader: tile and finding IDs are -1, the status is
		/// Completed, and the tile status Topic makes IsTopic true.
		/// </summary>
		public PublishNode(Publisher oPublisher, int iCategoryId)
		{
			_Publisher = oPublisher;

			CategoryId = iCategoryId;
			TileId = -1;
			FindingId = -1;
			CategoryStatus = Statuses.Completed;
			TileStatus = Statuses.Topic;
		}
	}
}
