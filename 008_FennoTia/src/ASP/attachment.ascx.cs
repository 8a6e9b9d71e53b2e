/*
 * Builds the fixed control tree of the attachment user control when the framework initializes it.
 * The tree holds a container with a toolbar and an icon list, an import popup wrapping a multipart
 * upload form, an image viewer popup, a context menu host, and two hidden-field forms for loading
 * and viewing attachments. Each Build method creates one control, stores it in the matching
 * base-class member so Controls_Attachment code can reach it, sets its ID and HTML attributes, and
 * returns it for its parent to add. Static markup between controls goes in as LiteralControl text.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.Utilities;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.WebControls;

namespace ASP
{
	[CompilerGlobalScope]
	public class controls_attachment_ascx : Controls_Attachment
	{
		[DebuggerNonUserCode]
		public controls_attachment_ascx()
		{
			// Sets the app-relative path ASP.NET associates with this control instance.
			AppRelativeVirtualPath = "~/Controls/Attachment.ascx";
		}

		[DebuggerNonUserCode]
		protected override void FrameworkInitialize()
		{
			// The base setup runs first, then the child controls are built, so they exist before
			// any later lifecycle stage touches them.
			base.FrameworkInitialize();
			BuildControlTree();
		}

		/// <summary>
		/// The cast lets one helper set raw attributes on both HTML controls and web controls; a
		/// control that does not implement IAttributeAccessor makes the cast throw
		/// InvalidCastException.
		/// </summary>
		private static void SetAttribute( Control control, string name, string value )
		{
			( (IAttributeAccessor)control ).SetAttribute( name, value );
		}

		/// <summary>
		/// Control implements IParserAccessor explicitly, hence the interface variable. Children
		/// are appended in argument order, which is also their render order.
		/// </summary>
		private static void AddChildren( Control parent, params object[] children )
		{
			IParserAccessor parser = parent;

			foreach ( object child in children )
			{
				parser.AddParsedSubObject( child );
			}
		}

		private void BuildControlTree()
		{
			// Turns view state off for this control, and by default for every child added below.
			EnableViewState = false;

			// The argument order is the render order: the container, then the two popups, then the
			// context menu, then the load and view forms, separated by whitespace literals.
			AddChildren( this,
				BuildAttachmentContainer(),
				new LiteralControl( "\r\n\r\n\r\n\r\n" ),
				BuildPopupAttachmentImport(),
				new LiteralControl( "\r\n\r\n\r\n\r\n" ),
				BuildPopupAttachmentViewer(),
				new LiteralControl( "\r\n\r\n\r\n\r\n" ),
				BuildPopupAttachmentContextMenu(),
				new LiteralControl( "\r\n\r\n\r\n\r\n" ),
				BuildAttachmentLoadForm(),
				new LiteralControl( "\r\n\r\n\r\n\r\n" ),
				BuildAttachmentViewForm(),
				new LiteralControl( "\r\n" ) );
		}

		private HtmlGenericControl BuildAttachmentContainer()
		{
			HtmlGenericControl container = new HtmlGenericControl( "div" );
			// The base-class member is set before configuration, so it always refers to the same
			// instance that ends up in the tree.
			AttachmentContainer = container;
			container.ID = "AttachmentContainer";
			SetAttribute( container, "class", "container-attachment" );
			SetAttribute( container, "ontouchmove", "CommonNoDrag( event );" );
			SetAttribute( container, "fixed", "1" );

			AddChildren( container,
				new LiteralControl( "\r\n\r\n\r\n\r\n" ),
				BuildAttachmentControls(),
				new LiteralControl( "\r\n\r\n\r\n\r\n" ),
				BuildAttachmentIconContainer(),
				new LiteralControl( "\r\n\r\n\r\n\r\n" ) );

			return container;
		}

		private HtmlGenericControl BuildAttachmentControls()
		{
			HtmlGenericControl controls = new HtmlGenericControl( "div" );
			AttachmentControls = controls;
			controls.ID = "AttachmentControls";
			SetAttribute( controls, "class", "container-edit-options-controls" );

			// The AttachmentControlText cell is left empty; only its id makes it reachable for
			// filling in later.
			AddChildren( controls,
				new LiteralControl( "\r\n\r\n<table class=\"full-width full-height\">\r\n<tr>\r\n<td id=\"AttachmentControlText\" class=\"l10 r10 full-width c9cf nowrap f12\"></td>\r\n" ),
				BuildAttachmentsReorder(),
				new LiteralControl( "\r\n" ),
				BuildAttachmentsIcon(),
				new LiteralControl( "\r\n<td class=\"l10 r10\">" ),
				BuildCloseIcon(),
				new LiteralControl( "</td>\r\n</tr>\r\n</table>\r\n\r\n" ) );

			return controls;
		}

		private HtmlTableCell BuildAttachmentsReorder()
		{
			HtmlTableCell cell = new HtmlTableCell( "td" );
			AttachmentsReorder = cell;
			cell.ID = "AttachmentsReorder";
			SetAttribute( cell, "class", "l10 r10" );

			AddChildren( cell, BuildAttachmentsReorderIcon() );

			return cell;
		}

		private PageImage BuildAttachmentsReorderIcon()
		{
			PageImage image = new PageImage();
			AttachmentsReorderIcon = image;
			// Applies the page's style sheet theme skin for PageImage before the explicit
			// attributes below are set.
			image.ApplyStyleSheetSkin( Page );
			image.ID = "AttachmentsReorderIcon";
			SetAttribute( image, "class", "edit-icon" );
			SetAttribute( image, "onclick", "AttachmentSetReorderState();" );

			return image;
		}

		private HtmlTableCell BuildAttachmentsIcon()
		{
			HtmlTableCell cell = new HtmlTableCell( "td" );
			AttachmentsIcon = cell;
			cell.ID = "AttachmentsIcon";
			SetAttribute( cell, "class", "l10 r10" );

			AddChildren( cell, BuildAttachmentsAddIcon() );

			return cell;
		}

		private PageImage BuildAttachmentsAddIcon()
		{
			PageImage image = new PageImage();
			AttachmentsAddIcon = image;
			image.ApplyStyleSheetSkin( Page );
			image.ID = "AttachmentsAddIcon";
			SetAttribute( image, "src", "Images/Application/Edit_Add.png" );
			SetAttribute( image, "class", "edit-icon" );
			// Passes an empty string as the second argument of AttachmentImportOpen.
			SetAttribute( image, "onclick", "AttachmentImportOpen( event, '' );" );
			SetAttribute( image, "title", "Add new attachment" );

			return image;
		}

		/// <summary>
		/// Unlike the other icons, this image gets no ID and is stored in no member, so server code
		/// cannot look it up.
		/// </summary>
		private PageImage BuildCloseIcon()
		{
			PageImage image = new PageImage();
			image.ApplyStyleSheetSkin( Page );
			SetAttribute( image, "src", "Images/Application/Edit_Close.png" );
			SetAttribute( image, "class", "edit-icon" );
			SetAttribute( image, "onclick", "AttachmentPopupClose();" );
			SetAttribute( image, "title", "Close attachment window" );

			return image;
		}

		private HtmlGenericControl BuildAttachmentIconContainer()
		{
			HtmlGenericControl container = new HtmlGenericControl( "div" );
			AttachmentIconContainer = container;
			container.ID = "AttachmentIconContainer";
			SetAttribute( container, "class", "container-attachment-list" );

			AddChildren( container,
				new LiteralControl( "\r\n\r\n<div id=\"AttachmentIconList\" class=\"list-container l5 t5\"></div>\r\n\r\n<div id=\"AttachmentIconIndicator\" class=\"edit-list-indicator\"></div>\r\n\r\n" ) );

			return container;
		}

		private PagePopup BuildPopupAttachmentImport()
		{
			PagePopup popup = new PagePopup();
			PopupAttachmentImport = popup;
			popup.ApplyStyleSheetSkin( Page );
			// The DisplayID string must match the one the Cancel button passes to _$PopupClose in
			// the form markup, or that button will not close this popup.
			popup.ID = "PopupAttachmentImport";
			( (WebControlBase)popup ).DisplayID = "Popup:Attachment:Import";

			AddChildren( popup,
				new LiteralControl( "\r\n\r\n" ),
				BuildAttachmentImportForm(),
				new LiteralControl( "\r\n\r\n" ) );

			return popup;
		}

		private PageForm BuildAttachmentImportForm()
		{
			PageForm form = new PageForm();
			AttachmentImportForm = form;
			form.ApplyStyleSheetSkin( Page );
			form.ID = "AttachmentImportForm";
			SetAttribute( form, "name", "Attachment:Import:Form" );
			// Targeting Global:Frame makes the post load into that named frame instead of
			// replacing the current page.
			SetAttribute( form, "target", "Global:Frame" );
			// Multipart encoding is required for the file input in the markup below to send file
			// contents.
			SetAttribute( form, "enctype", "multipart/form-data" );

			// The hidden ProjectId, TileId and FindingId inputs go out with each upload. The file
			// input calls AttachmentImportDisplay on change. Separate Enabled and Disabled cells
			// hold an active Attach button and an inactive one.
			AddChildren( form,
				new LiteralControl( "\r\n\r\n<div class=\"p10\">\r\n\r\n<div class=\"center bold f14 c9cf\">Attach Files To <span id=\"Attachment:Import:Title\"></span></div>\r\n\r\n<div class=\"t10 b5\">\r\n\r\n<table class=\"align-center cell-space-4\">\r\n<tr>\r\n<td class=\"nowrap cfff\"><div id=\"Attachment:Import:Display\" class=\"list-item-textarea\" style=\"height: 100px; width: 600px;\"></div></td>\r\n</tr>\r\n</table>\r\n\r\n<input name=\"Attachment:Import:ProjectId\"\ttype=\"hidden\" />\r\n<input name=\"Attachment:Import:TileId\"\t\ttype=\"hidden\" />\r\n<input name=\"Attachment:Import:FindingId\"\ttype=\"hidden\" />\r\n\r\n" ),
				BuildAttachmentImportWarningMB(),
				new LiteralControl( "\r\n" ),
				BuildAttachmentImportMaximumMB(),
				new LiteralControl( "\r\n\r\n</div>\r\n\r\n<div class=\"p5\">\r\n\r\n<table class=\"align-center\">\r\n<tr>\r\n<td class=\"l10 r10\"><div class=\"button popup-dialog-button-out-error\" onclick=\"_$PopupClose( 'Popup:Attachment:Import' );\">Cancel</div></td>\r\n\r\n<td class=\"l10 r10\"><div class=\"button popup-dialog-button-out-warning position-relative overflow-hide\" title=\"Click here to locate and select the files to attach\">\r\n\r\n<div class=\"hand\">Select Files</div>\r\n\r\n<input type=\"file\" name=\"Attachment:Import:Files\" onkeydown=\"return false;\" tabindex=\"-1\" onchange=\"AttachmentImportDisplay( this );\" multiple=\"multiple\" />\r\n\r\n</div></td>\r\n\r\n<td id=\"Attachment:Import:Enabled\" class=\"l10 r10\"><div class=\"button popup-dialog-button-out-success\" onclick=\"AttachmentImport();\">Attach</div></td>\r\n<td id=\"Attachment:Import:Disabled\" class=\"l10 r10\"><div class=\"button button-inactive\">Attach</div></td>\r\n</tr>\r\n</table>\r\n\r\n</div>\r\n\r\n</div>\r\n\r\n" ) );

			return form;
		}

		/// <summary>
		/// A hidden input named Attachment:Import:WarningMB that is posted with the import form;
		/// keeping it as a member lets server code set its value.
		/// </summary>
		private PageInput BuildAttachmentImportWarningMB()
		{
			PageInput input = new PageInput();
			AttachmentImportWarningMB = input;
			input.ApplyStyleSheetSkin( Page );
			input.ID = "AttachmentImportWarningMB";
			SetAttribute( input, "name", "Attachment:Import:WarningMB" );
			SetAttribute( input, "type", "hidden" );

			return input;
		}

		/// <summary>
		/// Like the warning input, this hidden Attachment:Import:MaximumMB field travels with the
		/// import form and is reachable from server code through its member.
		/// </summary>
		private PageInput BuildAttachmentImportMaximumMB()
		{
			PageInput input = new PageInput();
			AttachmentImportMaximumMB = input;
			input.ApplyStyleSheetSkin( Page );
			input.ID = "AttachmentImportMaximumMB";
			SetAttribute( input, "name", "Attachment:Import:MaximumMB" );
			SetAttribute( input, "type", "hidden" );

			return input;
		}

		private PagePopup BuildPopupAttachmentViewer()
		{
			PagePopup popup = new PagePopup();
			PopupAttachmentViewer = popup;
			popup.ApplyStyleSheetSkin( Page );
			popup.ID = "PopupAttachmentViewer";
			( (WebControlBase)popup ).DisplayID = "Popup:Attachment:Viewer";

			// The viewer image starts with no source; its onload handler calls
			// AttachmentViewerLoaded once a source has been assigned and has loaded.
			AddChildren( popup,
				new LiteralControl( "\r\n\r\n<div class=\"attachment-viewer-container\"><img id=\"Attachment:Viewer:Image\" class=\"attachment-viewer\" onload=\"AttachmentViewerLoaded();\" /></div>\r\n\r\n" ) );

			return popup;
		}

		private HtmlGenericControl BuildPopupAttachmentContextMenu()
		{
			HtmlGenericControl popup = new HtmlGenericControl( "div" );
			// A plain div, not a PagePopup, so it gets no skin and no DisplayID.
			PopupAttachmentContextMenu = popup;
			popup.ID = "PopupAttachmentContextMenu";
			SetAttribute( popup, "class", "popup-container menu b15" );

			AddChildren( popup,
				new LiteralControl( "\r\n\r\n" ),
				BuildAttachmentContextMenu(),
				new LiteralControl( "\r\n\r\n" ) );

			return popup;
		}

		/// <summary>
		/// The menu div is created with no children here.
		/// </summary>
		private HtmlGenericControl BuildAttachmentContextMenu()
		{
			HtmlGenericControl menu = new HtmlGenericControl( "div" );
			AttachmentContextMenu = menu;
			menu.ID = "AttachmentContextMenu";

			return menu;
		}

		/// <summary>
		/// Shares the Global:Frame target with the import form, but only sends hidden ProjectId,
		/// TileId and FindingId fields and has no multipart encoding.
		/// </summary>
		private PageForm BuildAttachmentLoadForm()
		{
			PageForm form = new PageForm();
			AttachmentLoadForm = form;
			form.ApplyStyleSheetSkin( Page );
			form.ID = "AttachmentLoadForm";
			SetAttribute( form, "name", "Attachment:Load:Form" );
			SetAttribute( form, "target", "Global:Frame" );

			AddChildren( form,
				new LiteralControl( "\r\n\r\n<input name=\"Attachment:Load:ProjectId\"\ttype=\"hidden\" />\r\n<input name=\"Attachment:Load:TileId\"\ttype=\"hidden\" />\r\n<input name=\"Attachment:Load:FindingId\"\ttype=\"hidden\" />\r\n\r\n" ) );

			return form;
		}

		/// <summary>
		/// No target attribute is set here, so by default this form submits in the window that
		/// holds it. It sends only a project id and an attachment id.
		/// </summary>
		private PageForm BuildAttachmentViewForm()
		{
			PageForm form = new PageForm();
			AttachmentViewForm = form;
			form.ApplyStyleSheetSkin( Page );
			form.ID = "AttachmentViewForm";
			SetAttribute( form, "name", "Attachment:View:Form" );

			AddChildren( form,
				new LiteralControl( "\r\n\r\n<input name=\"Attachment:View:ProjectId\"\t\ttype=\"hidden\" />\r\n<input name=\"Attachment:View:AttachmentId\"\ttype=\"hidden\" />\r\n\r\n" ) );

			return form;
		}
	}
}
