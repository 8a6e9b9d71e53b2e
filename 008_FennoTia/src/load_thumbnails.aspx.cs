/*
 * Streams an HTML page whose script reports every thumbnail of a project, tile or finding to the
 * parent window. Page_Load checks the logon privilege and the project id and writes the opening
 * markup with _StreamStart. It then runs get_project_thumbnails and writes one
 * parent.AttachmentThumbnailLoad call per row with _StreamThumbnail. _StreamEnd adds a call to
 * parent.AttachmentPopupThumbnailsLoaded, closes the function and invokes it. The three stream
 * methods must run in that order for the script to be valid.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Web;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.IO;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Attachment_Load_Thumbnails: System.Web.UI.Page
{
	//***************************************************************************
	// Private methods
	//***************************************************************************
	#region Private methods

	/// <summary>
	///   Builds the JavaScript HTML code to begin streaming results.
	/// </summary>
	private void _StreamStart()
	{
		// Opens the page and the StreamThumbnails function, whose body _StreamThumbnail fills and
		// _StreamEnd closes.
		Response.Write("<html>\n");
		Response.Write("<body>\n");
		Response.Write("<script>\n\n");
		Response.Write("function StreamThumbnails()\n");
		Response.Write("{");
	} // _StreamStart

	/// <summary>
	///   Builds a thumbnail call to the attachment manager.
	/// </summary>
	private void _StreamThumbnail(int iAttachmentId, String sExtension, int iDisplay, String sData)
	{
		// Emits one call such as parent.AttachmentThumbnailLoad( 12, 'jpg', 3, '...' ); the
		// numbers are written bare and the strings go through JavaScriptStringEncode, so quotes or
		// line breaks cannot end the single-quoted literals.
		Response.Write("\tparent.AttachmentThumbnailLoad( ");
		Response.Write(iAttachmentId);
		Response.Write(", '");
		Response.Write(HttpUtility.JavaScriptStringEncode(sExtension));
		Response.Write("', ");
		Response.Write(iDisplay);
		Response.Write(", '");
		Response.Write(HttpUtility.JavaScriptStringEncode(sData));
		Response.Write("' );\n");
	} // _StreamThumbnail

	/// <summary>
	///   Builds the JavaScript HTML code to complete streaming results.
	/// </summary>
	private void _StreamEnd()
	{
		// Written after all thumbnail calls, so the completion call runs only after every row has
		// been passed to the parent; the function is then closed and invoked.
		Response.Write("\n\tparent.AttachmentPopupThumbnailsLoaded();\n");
		Response.Write("}\n\n");
		Response.Write("StreamThumbnails();\n\n");
		Response.Write("</script>\n");
		Response.Write("</body>\n");
		Response.Write("</html>");
	} // _StreamEnd

	#endregion





	//***************************************************************************
	// Protected methods
	//***************************************************************************
	#region Protected methods

	/// <summary>
	///   Page load event.
	/// </summary>
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
		// Allows the request up to 3600 seconds (one hour) to stream all rows.
		Server.ScriptTimeout                            = 3600;

		Operator                                    oOperator       = Operator.Load(this.Page);
		int                                         iProjectId      = Request.GetFormInteger("Attachment:Load:ProjectId", -1);
		int                                         iTileId         = Request.GetFormInteger("Attachment:Load:TileId", -1);
		int                                         iFindingId      = Request.GetFormInteger("Attachment:Load:FindingId", -1);
		// Without a valid project id, errors go to the generic CommonError handler instead of the
		// thumbnail popup handler.
		String                                      sErrorHandler   = (iProjectId < 0)
																	? "CommonError"
																	: "AttachmentPopupThumbnailsError";
		String                                      sMessage        = "An error occurred when attempting to load attachment thumbnails.\n\nThe error is as follows:\n\n";
		String                                      sResult         = "";

		oOperator.OpenConnection();

		if (!oOperator.IsValidRequest(true, sErrorHandler, Privileges.Logon))
		{
			return;
		}

		if (iProjectId < 0)
		{
			oOperator.SetErrorResponse(sMessage + "An improper request was detected.", sErrorHandler);
			return;
		}

		// Build query...
		Dictionary<String, Object>                  oProps       = new Dictionary<String, Object>();

		// Tile and finding ids of -1 are passed to the query unchanged; only the project id is
		// required.
		oProps.Add("@project_id", iProjectId);
		oProps.Add("@tile_id",    iTileId);
		oProps.Add("@finding_id", iFindingId);

		String                                      sBase        = "get_project_thumbnails";
		String                                      sQuery       = DataBase.GetQuery(sBase, oProps);
		DbDataReader                                oReader      = null;
		int                                         iAttachmentId;
		String                                      sMimeType;
		String                                      sExtension;
		bool                                        bInline;
		bool                                        bAppendix;
		int                                         iPublish;
		object                                      oThumb;
		String                                      sData;

		// Begin writing HTML/JavaScript...
		_StreamStart();

		// Stream results...
		try
		{
			oReader = DataBase.OpenDataReader(oOperator.Connection, sQuery, oProps);

			while (oReader.Read())
			{
				// These direct casts throw on a null column, and the catch below turns that into
				// an error response.
				iAttachmentId = (int) oReader["attachment_id"];
				sMimeType     = oReader["mime_type"].AsString();
				sExtension    = oReader["file_extension"].AsString();
				bInline       = (bool) oReader["is_published_inline"];
				bAppendix     = (bool) oReader["is_published_appendix"];
				// Packs the publish flags: inline adds 1 and appendix adds 2, so 0 means neither,
				// 1 inline, 2 appendix and 3 both.
				iPublish      = (bInline ? 1 : 0) + (bAppendix ? 2 : 0);
				oThumb        = oReader["data_thumbnail"];
				// Stored thumbnail bytes are sent as Base64. When the column holds no bytes (such
				// as DBNull), the value from Attachment.GetThumbnail for the MIME type and
				// extension is sent instead.
				sData         = oThumb is byte[] ? Cryptography.BytesToBase64String((byte[])oThumb) : Attachment.GetThumbnail(Request, sMimeType, sExtension);

				_StreamThumbnail(iAttachmentId, sExtension, iPublish, sData);
			}
		}
		catch (Exception oError)
		{
			sResult = Operator.GetErrorMessage(oError);
		}

		// Runs after the try/catch so the reader is closed on both paths.
		DataBase.CloseDataReader(oReader);

		// Check for error...
		if (!StringHelper.IsEmpty(sResult))
		{
			// By now the opening markup and any thumbnail calls are already in the response; on
			// this path the error response follows them, and _StreamEnd is not written.
			oOperator.SetErrorResponse(sMessage + sResult, sErrorHandler);
			return;
		}

		// Closed before _StreamEnd because all reading is done and only text remains to be
		// written.
		oOperator.CloseConnection();

		// Complete streaming...
		_StreamEnd();
	} // Page_Load

	#endregion
}
