/*
 * Attaches one or more uploaded files to a project, and optionally to a tile and a finding, inside
 * a single database transaction. Page_Load checks the logon privilege and the form ids, keeps only
 * posted files that have a name and content, and derives the inline and appendix publish flags
 * from settings. Each kept file becomes an Attachment (data, thumbnail, MIME type, extension) and
 * is written by the set_project_attachment query. The finding id that query returns is used for
 * the next file. Any failure rolls back every file in the batch; on success the transaction
 * commits and the response carries the finding id when the request named one.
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


public partial class AJAX_Attachment_Import: System.Web.UI.Page
{
	//***************************************************************************
	// Protected methods
	//***************************************************************************
	#region Protected methods

	/// <summary>
	///   Page load event.
	/// </summary>
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
		Operator                                    oOperator       = Operator.Load(this.Page);
		// Prefix for every error text sent below; the specific reason is appended to it.
		String                                      sMessage        = "An error occurred when attempting to attach files.\n\nThe error is as follows:\n\n";
		// Handler name passed to every SetErrorResponse call in this method, including the final
		// success response.
		String                                      sErrorHandler   = "AttachmentImportResponse";

		// Opened first because the transaction below is begun on this same connection.
		oOperator.OpenConnection();

		if (!oOperator.IsValidRequest(true, sErrorHandler, Privileges.Logon))
		{
			return;
		}

		int                                         iProjectId      = Request.GetFormInteger("Attachment:Import:ProjectId", -1);
		int                                         iTileId         = Request.GetFormInteger("Attachment:Import:TileId", -1);
		int                                         iFindingId      = Request.GetFormInteger("Attachment:Import:FindingId", -1);
		// Captured before iFindingId is overwritten by query results; it decides whether the final
		// response returns a finding id.
		bool                                        bEnumerate      = (iFindingId != -1);
		String                                      sResult         = "";

		// Validate the project id.
		if (iProjectId < 0)
		{
			oOperator.SetErrorResponse(sMessage + "An improper request was detected.", sErrorHandler);
			return;
		}

		// Check for files...
		List<HttpPostedFile>                        oFiles          = new List<HttpPostedFile>();

		if (Request.Files.Count == 0)
		{
			sResult = "No files were uploaded for attaching.";
		}
		else
		{
			// Build list of valid files...
			int                                     iFile           = 0;
			HttpPostedFile                          oFile;

			for (iFile = 0; iFile < Request.Files.Count; iFile++)
			{
				oFile = Request.Files[iFile];

				// Drops null entries, entries without a file name (such as an empty file input)
				// and zero-length uploads; if every entry is dropped, the request fails below.
				if (!oFile.IsNull() && !oFile.FileName.IsEmpty() && oFile.ContentLength > 0)
				{
					oFiles.Add(oFile);
				}
			}

			if (oFiles.Count == 0)
			{
				sResult = "None of the uploaded files contained data.";
			}
		}

		// Check for error...
		if (!StringHelper.IsEmpty(sResult))
		{
			oOperator.SetErrorResponse(sMessage + sResult, sErrorHandler);
			return;
		}

		// Determine publishing.
		bool                                        bAppendix       = oOperator.Settings.ImagePublishProject;
		// Without a tile, the appendix flag comes from ImagePublishProject and the attachment is
		// never inline.
		bool                                        bInline         = false;

		// Attachments tied to a tile take their publish flags from ImagePublishInline, which is a
		// bit mask. For example, InlineAndAppendix holds both AppendixOnly and InlineOnly and sets
		// both flags.
		if (iTileId > -1)
		{
			bAppendix = (oOperator.Settings.ImagePublishInline & Settings.ImagePublishing.AppendixOnly) == Settings.ImagePublishing.AppendixOnly;
			bInline  = (oOperator.Settings.ImagePublishInline & Settings.ImagePublishing.InlineOnly)   == Settings.ImagePublishing.InlineOnly;
		}

		// One parameter set is reused for every file; the per-file values added here are
		// placeholders that the loop replaces.
		Dictionary<String, Object>                  oProps          = new Dictionary<String, Object>();

		oProps.Add("@project_id",    iProjectId);
		oProps.Add("@user_id",       oOperator.UserId);
		oProps.Add("@tile_id",       iTileId);
		oProps.Add("@finding_id",    -1);
		oProps.Add("@data",          null);
		oProps.Add("@data_thumbnail",null);
		oProps.Add("@mime_type",     "");
		oProps.Add("@file_extension","");
		oProps.Add("@is_inline",     bInline);
		oProps.Add("@is_appendix",   bAppendix);

		String                                      sBase           = "set_project_attachment";
		String                                      sQuery;
		DbTransaction                               oTransaction;
		DbDataReader                                oReader         = null;
		Attachment                                  oAttachment;

		// One transaction spans all files, so a failure on any file also undoes the files already
		// written.
		oTransaction = oOperator.Connection.BeginTransaction();

		foreach (HttpPostedFile oFile in oFiles)
		{
			// Load file data...
			oAttachment = new Attachment(oFile, oOperator.Settings.ImageMaximumLong, oOperator.Settings.ImageMaximumShort);

			// An Attachment with no data ends the loop with an error, which rolls back the batch.
			if (oAttachment.Data.IsNull() || oAttachment.Data.Length == 0)
			{
				sResult = "The attachment contained no data.";
				break;
			}

			// Save file...
			oProps["@finding_id"]     = iFindingId;
			oProps["@data"]           = oAttachment.Data;
			oProps["@data_thumbnail"] = oAttachment.Thumbnail;
			oProps["@mime_type"]      = oAttachment.MimeType.ToDBNull();
			oProps["@file_extension"] = oAttachment.Extension.ToDBNull();

			try
			{
				sQuery                = DataBase.GetQuery(sBase, oProps);
				oReader               = DataBase.OpenDataReader(oTransaction, sQuery, oProps);

				// The row's finding_id becomes the @finding_id of the next file. For example, if
				// the request sent -1 and the first insert returns 42, the second file is sent
				// with 42. Its message goes into sResult, and a non-empty value left there after
				// the loop rolls everything back.
				if (oReader.Read())
				{
					iFindingId        = oReader["finding_id"].AsInteger(-1);
					sResult           = oReader["message"].AsString();
				}

				DataBase.CloseDataReader(oReader);
			}
			catch (Exception oError)
			{
				// Closed here as well because the exception skipped the close inside the try
				// block.
				DataBase.CloseDataReader(oReader);

				sResult = Operator.GetErrorMessage(oError);
				break;
			}
		}

		// Check for error...
		if (!StringHelper.IsEmpty(sResult))
		{
			// Undoes every file written so far in this request.
			oTransaction.Rollback();
			oOperator.SetErrorResponse(sMessage + sResult, sErrorHandler);
			return;
		}

		// All done...
		oTransaction.Commit();
		oOperator.CloseConnection();
		// Success is also reported through SetErrorResponse with the '$' argument. The body is the
		// last finding id returned when the request named a finding; otherwise it is null.
		oOperator.SetErrorResponse(bEnumerate ? iFindingId.ToString() : null, sErrorHandler, '$');
	} // Page_Load

	#endregion
}
