/*
 * Builds an HTML tree view from a flat, ordered list of nodes, where each node carries its nesting
 * depth and the number of siblings expected at that depth, so callers add nodes in depth-first
 * order. The first call to Render, ToString or Initialize runs _PreRender once. It walks the list,
 * works out for each node whether it has children and whether it ends its sibling group, and has
 * _RenderNode write a table row of connector icons plus a div wrapping the node's children. The
 * markup is cached in a StringBuilder, so nodes or settings changed after that first call do not
 * alter the output. Initialize can also queue a client script call carrying the tree id, icon
 * path, colours, selected node and node count.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Context;


namespace GALTAVO.Framework.WebApps.Utilities
{
	
	/// <summary>
	/// An instance renders at most once, because _Rendered is set at the start of _PreRender and
	/// never cleared.
	/// </summary>
	public sealed class Tree
	{


		/// <summary>
		/// Read by _RenderNode: FirstLevelOnly opens nodes at nest level 0, All opens every node,
		/// NodeDefined uses each node's IsExpanded flag, and None opens nothing unless icons are
		/// hidden.
		/// </summary>
		public enum ExpandStates
		{
			None = 0,
			FirstLevelOnly,
			All,
			NodeDefined
		}

		/// <summary>
		/// Nodes hold no parent or child references; the hierarchy comes only from their order in
		/// Tree.ChildNodes together with NestLevel.
		/// </summary>
		public sealed class TreeNode
		{
			/// <summary>
			/// Set by Tree._PreRender from the next node in the list and the sibling render count;
			/// the constructor's false and true hold only until the tree is rendered.
			/// </summary>
			internal bool	_Expandable;
			internal bool	_LastSibling;

			private int		_NestLevel;
			/// <summary>
			/// Number of rendered siblings expected in this node's group; _PreRender gives the end
			/// connector to the node whose running render count reaches this number.
			/// </summary>
			private int		_SiblingCount;
			private string	_Text;
			private bool	_IsExpanded;
			private bool	_IsSelected;
			/// <summary>
			/// Substituted as {2}, script-escaped, into the click and context menu handler
			/// patterns.
			/// </summary>
			private string	_ExternalParameter;
			private string	_NodeId;
			/// <summary>
			/// A string.Format pattern for the onclick script that receives {0} tree id, {1} node
			/// id and {2} external parameter; the context menu handler uses the same slots.
			/// </summary>
			private string	_ClickHandler;
			private string	_CssClass;
			private string	_ToolTip;
			private string	_ContextMenuHandler;
			private string	_ImageFile;
			private bool	_Render;

			public bool Expandable  { get { return _Expandable;  } }
			public bool LastSibling { get { return _LastSibling; } }

			public int NestLevel    { get { return _NestLevel;    } }
			public int SiblingCount { get { return _SiblingCount; } }

			public string NodeId    { get { return _NodeId;    } }
			public string ImageFile { get { return _ImageFile; } }
			public string Text      { get { return _Text;      } }

			public string ToolTip            { get { return _ToolTip;            } }
			public string CssClass           { get { return _CssClass;           } }
			public string ClickHandler       { get { return _ClickHandler;       } }
			public string ContextMenuHandler { get { return _ContextMenuHandler; } }
			public string ExternalParameter  { get { return _ExternalParameter;  } }

			public bool IsExpanded { get { return _IsExpanded; } }
			public bool IsSelected { get { return _IsSelected; } }

			public bool Render { get { return _Render; } }

			public bool HasNodeId   { get { return ! _NodeId.IsEmpty();    } }
			public bool HasImage    { get { return ! _ImageFile.IsEmpty(); } }

			public bool HasCssClass           { get { return ! _CssClass.IsEmpty();           } }
			public bool HasClickHandler       { get { return ! _ClickHandler.IsEmpty();       } }
			public bool HasContextMenuHandler { get { return ! _ContextMenuHandler.IsEmpty(); } }
			public bool HasExternalParameter  { get { return ! _ExternalParameter.IsEmpty();  } }
			public bool HasToolTip            { get { return ! _ToolTip.IsEmpty();            } }

			/// <summary>
			/// Null strings become empty so the Has* properties can test emptiness; ids, handlers,
			/// class and image names are trimmed, while text, tooltip and parameter keep their
			/// whitespace.
			/// </summary>
			public TreeNode(int iNestLevel, int iSiblingCount, string sText, bool bExpanded = false, bool bSelected = false,
							   string sExternalParameter = null, string sNodeId = null, string sClickHandler = null,
							   string sCssClass = null, string sToolTip = null, string sContextMenuHandler = null, string sImageFile = null, bool bRender = true)
			{
				_NestLevel   = iNestLevel;
				_SiblingCount = iSiblingCount;
				_Text        = sText.IfNull("");
				_IsExpanded  = bExpanded;
				_IsSelected  = bSelected;

				_ExternalParameter = sExternalParameter.IfNull("");
				_NodeId            = sNodeId.IfNull("").Trim();
				_ClickHandler      = sClickHandler.IfNull("").Trim();
				_CssClass          = sCssClass.IfNull("").Trim();
				_ToolTip           = sToolTip.IfNull("");
				_ContextMenuHandler = sContextMenuHandler.IfNull("").Trim();
				_ImageFile			= sImageFile.IfNull("").Trim();
				_Render				= bRender;

				_Expandable  = false;
				_LastSibling = true;

			} //TreeNode()

		} //class TreeNode

		private StringBuilder		_Html = new StringBuilder();
		/// <summary>
		/// One more than the deepest level added, so it can size the per-level arrays in
		/// _PreRender; it only grows, e.g. levels 0, 1 and 2 give 3.
		/// </summary>
		private int 				_NestLevel = 0;

		/// <summary>
		/// Id of the first node marked selected during rendering; it is passed to the client script
		/// by Initialize.
		/// </summary>
		private string				_SelectedNode = "";

		private string				_TreeId = "Default";

		private bool				_Rendered = false;

		private ExpandStates		_DefaultExpandState = ExpandStates.FirstLevelOnly;
		private List<TreeNode>		_ChildNodes = new List<TreeNode>();

		/// <summary>
		/// When true, nodes inside hidden subtrees (Render false) are rendered anyway.
		/// </summary>
		private bool				_ForceRenderChildren = false;
		/// <summary>
		/// With icons off, no node is expandable, every node counts as expanded, and no child divs
		/// are opened or closed.
		/// </summary>
		private bool				_ShowIcons = true;
		private bool				_ShowImages = false;
		private bool				_ShowToolTips = true;

		private string				_IconPath = "";
		private string				_ImagePath = "";

		private string				_DefaultToolTip = "";
		private string				_DefaultClickHandler = "";
		private string				_DefaultContextMenuHandler = "";
		private string				_DefaultCssClass = "";

		/// <summary>
		/// Either six lowercase hex digits without '#' or empty; see _GetColor.
		/// </summary>
		private string				_SelectedNodeColor = "";
		private string				_MouseOverColor = "";

		private bool				_HasMouseOverColor   { get { return ! _MouseOverColor.IsEmpty();   } }
		private bool				_HasSelectedNodeColor { get { return ! _SelectedNodeColor.IsEmpty(); } }
		private bool				_HasSelectedNode {
			get { return ! _SelectedNode.IsEmpty(); }
		}

		public string TreeId
		{
			get { return _TreeId; }
			set
			{
				// A null or blank value falls back to "Tree:Default"; the id prefixes every node's
				// HTML id as id:nodeId.
				_TreeId = value.IfNull("").Trim().IfEmpty("Tree:Default");
			}
		}

		public ExpandStates DefaultExpandState
		{
			get { return _DefaultExpandState; }
			set { _DefaultExpandState = value; }
		}

		public List<TreeNode> ChildNodes { get { return _ChildNodes; } }

		public bool ForceRenderChildren
		{
			get { return _ForceRenderChildren; }
			set { _ForceRenderChildren = value; }
		}

		public bool ShowIcons
		{
			get { return _ShowIcons; }
			set { _ShowIcons = value; }
		}

		public bool ShowImages
		{
			get { return _ShowImages; }
			set { _ShowImages = value; }
		}

		public bool ShowToolTips
		{
			get { return _ShowToolTips; }
			set { _ShowToolTips = value; }
		}

		public string IconPath
		{
			get { return _IconPath; }
			set
			{
				// The trimmed value goes through ToPath with a flag telling whether it began with
				// "/", and an empty result becomes "/"; file names are appended directly to the
				// stored path.
				string sValue = value.IfNull("").Trim();
				bool bStartsWithSlash = ( sValue.StartsWith("/") );
				_IconPath = sValue.ToPath( bStartsWithSlash, true ).IfEmpty("/");
			}
		}

		public string ImagePath
		{
			get { return _ImagePath; }
			set
			{
				string sValue = value.IfNull("").Trim();
				bool bStartsWithSlash = ( sValue.StartsWith("/") );
				_ImagePath = sValue.ToPath( bStartsWithSlash, true ).IfEmpty("/");
			}
		}

		public string DefaultToolTip
		{
			get { return _DefaultToolTip; }
			set { _DefaultToolTip = value.IfNull(""); }
		}

		public string DefaultClickHandler
		{
			get { return _DefaultClickHandler; }
			set { _DefaultClickHandler = value.IfNull("").Trim(); }
		}

		public string DefaultContextMenuHandler
		{
			get { return _DefaultContextMenuHandler; }
			set { _DefaultContextMenuHandler = value.IfNull("").Trim(); }
		}

		public string DefaultCssClass
		{
			get { return _DefaultCssClass; }
			set { _DefaultCssClass = value.IfNull("").Trim(); }
		}

		public string MouseOverColor
		{
			get { return _MouseOverColor; }
			set { _MouseOverColor = _GetColor( value ); }
		}

		public string SelectedNodeColor
		{
			get { return _SelectedNodeColor; }
			set { _SelectedNodeColor = _GetColor( value ); }
		}

		public bool		Rendered
		{
			get { return _Rendered; }
		}

		public string	SelectedNode
		{
			get { return _SelectedNode; }
		}

		/// <summary>
		/// Going through the TreeId setter means a null or blank id becomes "Tree:Default", not the
		/// field's initial "Default".
		/// </summary>
		public Tree(string sTreeId = null, ExpandStates oDefaultExpandState = ExpandStates.FirstLevelOnly)
		{
			TreeId = sTreeId.IfNull("").Trim().IfEmpty("Tree:Default");
			DefaultExpandState = oDefaultExpandState;
		} //new()

		/// <summary>
		/// A node's children must follow it directly with a higher level; a node is expandable only
		/// when the next node in the list is deeper.
		/// </summary>
		public void AppendNode(int iLevel, int iSiblingCount, string sText, bool bExpanded = false, bool bSelected = false,
								  string sParameter = null, string sNodeId = null, string sClick = null,
								  string sCssClass = null, string sToolTip = null, string sContextMenu = null, string sImageFile = null,
								  bool bRender = true)
		{
			// Stores level + 1 so arrays indexed by level fit: appending a level-3 node raises
			// _NestLevel to 4 if it was lower.
			int iLocalLevel = iLevel + 1;
			_NestLevel = (iLocalLevel > _NestLevel) ? iLocalLevel : _NestLevel;
			ChildNodes.Add( new TreeNode(iLevel, iSiblingCount, sText, bExpanded, bSelected, sParameter, sNodeId, sClick, sCssClass, sToolTip, sContextMenu, sImageFile, bRender) );

		} //AppendNode()

		/// <summary>
		/// Takes the sibling count before the level, unlike AppendNode; iIndex is a list position,
		/// and the depth-first order must still hold after inserting.
		/// </summary>
		public void InsertNode(int iIndex, int iSiblingCount, int iLevel, string sText, bool bExpanded = false, bool bSelected = false,
								   string sParameter = null, string sNodeId = null, string sClick = null,
								   string sCssClass = null, string sToolTip = null, string sContextMenu = null, string sImageFile = null,
								   bool bRender = true)
		{
			int iLocalLevel = iLevel + 1;
			_NestLevel = (iLocalLevel > _NestLevel) ? iLocalLevel : _NestLevel;
			_ChildNodes.Insert( iIndex, new TreeNode(iLevel, iSiblingCount, sText, bExpanded, bSelected, sParameter, sNodeId, sClick, sCssClass, sToolTip, sContextMenu, sImageFile, bRender) );

		} //InsertNode()

		/// <summary>
		/// Pre-renders first so _SelectedNode is known; without a request only the pre-rendering
		/// happens.
		/// </summary>
		public void Initialize(AppRequest oAppRequest = null)
		{
			// pre-render
			if ( ! _Rendered ) { _PreRender(); }

			// write out scripting data
			if ( oAppRequest.IsNull() ) { return; }
			// String arguments are script-escaped and wrapped in single quotes, while the node
			// count is written as a bare number.
			oAppRequest.AddDynamicScriptCode(
				"\t_Tree( '"	+ _TreeId.ToScript()
							+ "', '" + _IconPath.ToScript()
							+ "', '" + _SelectedNodeColor.ToScript()
							+ "', '" + _MouseOverColor.ToScript()
							+ "', '" + _SelectedNode.ToScript()

							+ "', " + _ChildNodes.Count

							+ " );\n", false
				);

		} //Initialize()

		public void Render(TextWriter oWriter)
		{
			if ( ! _Rendered ) { _PreRender();  }
			// Written as an object, so the TextWriter uses the StringBuilder's ToString.
			oWriter.Write( (object)_Html );
		} //Render()

		public string Render()
		{
			if ( ! _Rendered ) { _PreRender(); }
			return _Html.ToString();
		} //Render()

		public override string ToString()
		{
			return this.Render();
		}

		/// <summary>
		/// After lowercasing, only exactly six hex digits pass: "FF00aa" becomes "ff00aa", while
		/// "#ff00aa" or "fff" give "", which turns the related colour off.
		/// </summary>
		private string _GetColor(string sInput)
		{
			sInput = sInput.IfNull("").ToLower();
			if ( ! Regex.IsMatch(sInput, "^[a-f0-9]{6}$") ) { return ""; }
			return sInput;
		} //_GetColor()

		/// <summary>
		/// Walks the nodes once with per-level arrays: aiSiblingCounts holds the expected total for
		/// the current group at each level, aiSiblingRenders counts how many of that group were
		/// rendered, and abConnectors says whether a vertical line continues in that level's
		/// column.
		/// </summary>
		private void _PreRender()
		{
			// init
			_Rendered = true;

			TreeNode oThisNode = null;

			int[] aiSiblingCounts = new int[ _NestLevel ];
			int[] aiSiblingRenders = new int[ _NestLevel ];
			bool[] abConnectors = new bool[ _NestLevel ];

			// Previous node's level, used to spot a move deeper, which starts a new sibling group.
			int iLastLevel =-1;
			// Number of child divs left open by the last rendered node: its level, plus one if it
			// opened a children div.
			int iLastRenderLevel = -1;

			int iNodeIndex = 0;
			// Level of the latest node with Render false; while bRender is false, the nodes after
			// it are skipped until one at or above this level appears.
			int iPreviousRenderLevel = -1;
			bool bRender = true;

			// render all linear nodes
			_Html.AppendLine("<div id=\"" + TreeId.ToHtml() + "\">\n");
			for (int i=0; i < _ChildNodes.Count; i++)
			{
				// init
				iNodeIndex = (i + 1);
				oThisNode = _ChildNodes[i];

				// A node at or above the hidden node's level is shown again, unless its own Render
				// flag hides it just below.
				if ( iPreviousRenderLevel > -1 && oThisNode.NestLevel <= iPreviousRenderLevel )
				{
					bRender = true;
				}

				if ( ! oThisNode.Render )
				{
					bRender = false;
					iPreviousRenderLevel = oThisNode.NestLevel;
				}

				// setup sibling counts
				if ( oThisNode.NestLevel > iLastLevel )
				{
					// Going deeper starts a new group, so the count resets and the expected total
					// comes from the group's first node; returning to a shallower level keeps that
					// level's earlier counts.
					aiSiblingRenders[ oThisNode.NestLevel ] = 0;
					aiSiblingCounts[ oThisNode.NestLevel ] = oThisNode.SiblingCount;
				}

				// calculate sibling render count
				bool bDoRender = ( _ForceRenderChildren ) ? true : bRender;
				// Only rendered nodes advance the count, so the end connector lands on the node
				// whose rendered count equals SiblingCount.
				aiSiblingRenders[ oThisNode.NestLevel ] += ( bDoRender ) ? 1 : 0;

				// determine if node is expandable
				oThisNode._Expandable = ( _ShowIcons && ( iNodeIndex < _ChildNodes.Count && oThisNode.NestLevel < _ChildNodes[iNodeIndex].NestLevel ) );

				// determine if this node is the last one for the given level
				oThisNode._LastSibling = ( aiSiblingRenders[ oThisNode.NestLevel ] == aiSiblingCounts[ oThisNode.NestLevel ] );
				// For levels 0,1,1,0 with every count 2, the first root sets column 0 to true, so
				// its children draw "connect" there, and the second root gets "_end".
				abConnectors[ oThisNode.NestLevel ] = ( ! oThisNode.LastSibling );

				// render this node
				if ( bDoRender )
				{ _RenderNode( oThisNode, abConnectors, i, iLastRenderLevel ); iLastRenderLevel = oThisNode.NestLevel + ( ( oThisNode.Expandable ) ? 1 : 0 ); }

				// keep track of the last node's level; a node inside a hidden subtree opened no
				// div, so it counts no deeper than the hidden node
				iLastLevel = ( bDoRender ) ? oThisNode.NestLevel : Math.Min( oThisNode.NestLevel, iPreviousRenderLevel );

			} //for i

			// render end div's
			if ( _ShowIcons )
			{ for (int i=iLastRenderLevel; i > 0; i--) { _Html.AppendLine("</div>"); } }

			// finish rendering
			_Html.AppendLine("\n</div>\n");

		} //_PreRender()

		/// <summary>
		/// Before the row, closes the divs left open by deeper levels, counting down from
		/// iLastLevel to this node's level; an expandable node then opens a div that holds its
		/// children.
		/// </summary>
		private void _RenderNode(TreeNode oThisNode, bool[] oConnectors, int iNodeIndex, int iLastLevel)
		{
			// setup expanded state
			bool bExpanded = ( ( _DefaultExpandState == ExpandStates.FirstLevelOnly && oThisNode.NestLevel < 1 )
							   || _DefaultExpandState == ExpandStates.All
							   || _DefaultExpandState == ExpandStates.NodeDefined && oThisNode.IsExpanded
							   || ! _ShowIcons
							 );

			// pre-render data
			string sNodeId = ( oThisNode.HasNodeId ) ? oThisNode.NodeId : iNodeIndex.ToString();
			// The span gets ':' plus this id and the children div gets the id itself; without a
			// NodeId the list position is used, e.g. "Tree:Default:3".
			string sHtmlId = _TreeId + ":" + sNodeId;

			string sImagePathFile = _ImagePath + oThisNode.ImageFile;
			bool   bHasImage = ( ( _ShowImages ) ? oThisNode.HasImage : false );

			bool   bIsFirstNode = ( iNodeIndex == 0 );

			// A non-empty node value overrides the tree default.
			string sClickHandler      = ( oThisNode.HasClickHandler )       ? oThisNode.ClickHandler       : _DefaultClickHandler;
			string sContextMenuHandler = ( oThisNode.HasContextMenuHandler ) ? oThisNode.ContextMenuHandler : _DefaultContextMenuHandler;
			string sCssClass          = ( oThisNode.HasCssClass )           ? oThisNode.CssClass           : _DefaultCssClass;
			string sToolTip           = ( oThisNode.HasToolTip )            ? oThisNode.ToolTip            : _DefaultToolTip;
			string sExternalParameter = ( oThisNode.HasExternalParameter )  ? oThisNode.ExternalParameter : "";

			bool   bHasContextMenuHandler = ! sContextMenuHandler.IsEmpty();
			bool   bHasClickHandler       = ! sClickHandler.IsEmpty();
			// Clickable nodes get the extra "hand" class; with no other class this gives " hand".
			sCssClass = sCssClass + ( ( bHasClickHandler || bHasContextMenuHandler ) ? " hand" : "" );

			bool   bHasCssClass = ! sCssClass.IsEmpty();
			bool   bHasToolTip  = ! sToolTip.IsEmpty();

			// Once _SelectedNode is set the check fails, so only the first flagged node is marked,
			// and none at all without a selection colour.
			bool   bIsSelected = ( ! _HasSelectedNode && oThisNode.IsSelected && _HasSelectedNodeColor );
			_SelectedNode = ( bIsSelected ) ? sNodeId : _SelectedNode;

			// setup script data
			string sTreeId         = TreeId.ToScript();
			string sNodeHtmlId     = sNodeId.ToScript();
			string sExternalParams = sExternalParameter.ToScript();

			// setup display code
			string sClass = ( bHasCssClass ) ? (" class=\"" + sCssClass.ToHtml() + "\"") : "";
			// The stored hex digits get a leading '#' here.
			string sSelected = ( bIsSelected ) ? (" style=\"background-color: #" + _SelectedNodeColor + "\"") : "";

			string sMouseOverAttributes    = "";
			string sExpandOptions     = "";
			string sClickAttributes    = "";
			string sContextMenuAttribute = "";
			string sToolTipAttribute   = "";
			string sExpandAttributes   = "";
			string sExpandToolTipAttribute = "";

			// setup connectors
			string sConnector = ( bIsFirstNode ) ? "_begin" : "";
			// For example, a collapsed first node that is also a last sibling and has children
			// gets "plus_begin_end.gif".
			sConnector += ( oThisNode.LastSibling ) ? "_end" : "";

			// create connectors
			string sNodeConnector = "line" + sConnector + ".gif";
			if ( oThisNode.Expandable )
			{
				sNodeConnector = ( ( ! bExpanded ) ? "plus" : "minus" ) + sConnector + ".gif";
				// The expand icon is named with the HTML id plus a trailing colon, a third id form
				// beside the span and the div.
				sExpandAttributes = " class=\"hand\" name=\"" + sHtmlId.ToHtml() + ":\"";
				// The toggle call gets the tree id, node id, list index and the same first and
				// last flags that chose the icon suffix.
				sExpandOptions = " onclick=\"" + ( "_$TreeExpandNode( '" + sTreeId + "', '" + sNodeHtmlId + "', " + iNodeIndex + ", "
								 + ( (bIsFirstNode) ? "true" : "false" ) + ", "
								 + ( (oThisNode.LastSibling) ? "true" : "false" ) + " );" ).ToHtml() + "\"";
				sExpandToolTipAttribute = ( ! ShowToolTips ) ? "" : " title=\"Expand/collapse node\"";

			} //if

			// create attributes
			if ( bHasClickHandler )
			{ sClickAttributes = " onclick=\"" + string.Format(sClickHandler, sTreeId, sNodeHtmlId, sExternalParams).ToHtml() + "\""; }

			if ( bHasContextMenuHandler )
			{ sContextMenuAttribute = " oncontextmenu=\"" + ( "return " + string.Format(sContextMenuHandler, sTreeId, sNodeHtmlId, sExternalParams) ).ToHtml() + "\""; }

			if ( bHasClickHandler || bHasContextMenuHandler )
			{
				sMouseOverAttributes = ( ! _HasMouseOverColor ) ? "" : " onmouseover=\"" + ( "_$TreeMouseOverNode( '" + sTreeId + "', '" + sNodeHtmlId + "', true );" ).ToHtml() + "\""
															  + " onmouseout=\"" + ( "_$TreeMouseOverNode( '" + sTreeId + "', '" + sNodeHtmlId + "', false );" ).ToHtml() + "\"";

				// Tooltips go only on clickable nodes, with {0} in the pattern replaced by the
				// node text.
				sToolTipAttribute = ( ! bHasToolTip || ! ShowToolTips ) ? "" : " title=\"" + string.Format(sToolTip, oThisNode.Text).ToHtml() + "\"";

			} //if

			// close the divs of deeper levels
			if ( ShowIcons && oThisNode.NestLevel < iLastLevel )
			{ for (int i=iLastLevel; i > oThisNode.NestLevel; i--) { _Html.AppendLine("</div>\n"); } }

			// output this node
			_Html.AppendLine("<table style=\"line-height: 0px;\">");
			_Html.AppendLine("<tr>");

			// render extra nodes to give the correct nesting level
			for (int i=0; i < oThisNode.NestLevel; i++)
			{
				// Each ancestor column shows "connect" while that level's group has not ended,
				// otherwise "blank".
				_Html.AppendLine("<td><img src=\"" + _IconPath + ((oConnectors[i]) ? "connect" : "blank") + ".gif\" width=\"19\" height=\"16\" alt=\"\" /></td>");

			} //for i

			_Html.AppendLine("<td><img src=\"" + _IconPath + sNodeConnector + "\" width=\"19\" height=\"16\" alt=\"\""
								 + sExpandAttributes + sExpandOptions + sExpandToolTipAttribute
								 + " /></td>");

			if ( bHasImage )
			{
				_Html.AppendLine("<td><img src=\"" + sImagePathFile + "\" width=\"16\" height=\"16\" alt=\"\""
								+ sMouseOverAttributes + sClickAttributes + sContextMenuAttribute + sToolTipAttribute
								 + " /></td>");

			} //bHasImage

			_Html.AppendLine("<td><span id=\":" + sHtmlId.ToHtml() + "\""
							 + sClass + sMouseOverAttributes + sClickAttributes + sContextMenuAttribute + sToolTipAttribute + sSelected + ">"
							 + oThisNode.Text.ToHtml()
							 + "</span></td>");
			_Html.AppendLine("</tr>");

			_Html.AppendLine("</table>\n");

			// setup this node's children div
			if (oThisNode.Expandable)
			{ _Html.AppendLine("<div id=\"" + sHtmlId.ToHtml() + "\" style=\"display: " + ( (bExpanded) ? "block" : "none" ) + ";\">\n"); }

		} //_RenderNode()

	} //class Tree

} //namespace
