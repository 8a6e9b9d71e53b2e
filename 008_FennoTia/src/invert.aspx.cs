/*
 * Inverts the colours of a stored image attachment and its thumbnail, then saves both back.
 * Page_Load checks the logon privilege and the ProjectId and AttachmentId form values, reads the
 * image and thumbnail bytes with get_project_attachment_data, and requires both to be present.
 * _InvertImage then processes the image first and the thumbnail second. If either call returns
 * null, the request ends with an error before anything is written. Both results are stored
 * together through IO.SetDatabase with set_project_attachment_data.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;


public partial class AJAX_Attachment_Invert: System.Web.UI.Page
{
	/// <summary>
	/// Operator for the current request; set at the start of Page_Load and used for the connection,
	/// the user id and all responses.
	/// </summary>
	private Operator                             _Operator = null;




	//***************************************************************************
	// Private methods
	//***************************************************************************
	#region Private methods

	/// <summary>
	///   Inverts an image.
	/// </summary>
	///
	/// <param name="oInput">
	///   The image data.
	/// </param>
	///
	/// <returns>
	///   The inverted image data.
	/// </returns>
	private byte[] _InvertImage(byte[] oInput)
	{
		// JPEG quality given to the encoder; it only takes effect when a JPEG codec is found
		// below.
		int iQuality = 80; // Compress attachment for faster load times and less bandwidth.

		try
		{
		// Image.FromStream needs its source stream open while the bitmap is in use, so the bitmap
		// is nested inside the input stream's using block. A null or non-image input throws here
		// and ends in the empty catch.
		using (System.IO.MemoryStream oInputStream = new System.IO.MemoryStream(oInput))
		using (System.Drawing.Bitmap oInputBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(oInputStream))
		{
			// Process inversion...
			int                                         iY, iX;
			System.Drawing.Color                        oPixel;

			for (iY = 0; iY < oInputBitmap.Height; iY++)
			{
				for (iX = 0; iX < oInputBitmap.Width; iX++)
				{
					oPixel = oInputBitmap.GetPixel(iX, iY);
					// Each colour channel becomes 255 minus its value and alpha is forced to 255,
					// so any transparency is lost; for example (R10, G200, B255) becomes (245, 55,
					// 0).
					oInputBitmap.SetPixel(iX, iY, System.Drawing.Color.FromArgb(255, 255 - oPixel.R, 255 - oPixel.G, 255 - oPixel.B));
				}
			}

			using (System.IO.MemoryStream oOutputStream = new System.IO.MemoryStream())
			{
				// The result is always encoded as JPEG, whatever format the stored image had.
				System.Drawing.Imaging.ImageCodecInfo       oInfo    = Attachment.GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
				System.Drawing.Imaging.Encoder              oQualityEncoder = System.Drawing.Imaging.Encoder.Quality;
				System.Drawing.Imaging.EncoderParameters    oParams  = new System.Drawing.Imaging.EncoderParameters(1);
				byte[]                                      aOutput;

				oParams.Param[0] = new System.Drawing.Imaging.EncoderParameter(oQualityEncoder, iQuality);

				// Without the codec, the default JPEG encoder is used and iQuality is ignored.
				if (ObjectHelper.IsNull(oInfo))
				{
					// Encoder not found. Attempt default operation.
					oInputBitmap.Save(oOutputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
				}
				else
				{
					oInputBitmap.Save(oOutputStream, oInfo, oParams);
				}

				aOutput = oOutputStream.ToArray();
				oOutputStream.Close();

				// ... and clean up image object.
				oInputBitmap.Dispose();

				// Return inverted image.
				return aOutput;
			}
		}
		}
		catch
		{
		}

		// Reached only when a step above threw; callers treat null as failure.
		return null;
	} // _InvertImage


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
		_Operator = Operator.Load(this.Page);
		_Operator.OpenConnection();

		if (!_Operator.IsValidRequest(true, null, Privileges.Logon))
		{
			return;
		}

		int                                         iProjectId   = Request.GetFormInteger("ProjectId", -1);
		int                                         iAttachmentId= Request.GetFormInteger("AttachmentId", -1);
		string                                      sError       = "An error occurred when attempting to rotate the image attachment.\n\nThe error is as follows:\n\n";

		// Validate.
		if (iProjectId < 0 || iAttachmentId < 0)
		{
			_Operator.SetErrorResponse(sError + "An improper request was detected.");
			return;
		}

		// Load attachment data.
		Dictionary<String, Object>                  oProps       = new Dictionary<String, Object>();

		oProps.Add("@project_id",    iProjectId);
		oProps.Add("@attachment_id", iAttachmentId);

		String                                      sBase        = "get_project_attachment_data";
		String                                      sQuery       = DataBase.GetQuery(sBase, oProps);
		DbDataReader                                oReader      = null;
		String                                      sResult      = "";
		byte[]										aData		 = null;
		byte[]										aThumb		 = null;

		try
		{
			oReader = DataBase.OpenDataReader(_Operator.Connection, sQuery, oProps);

			// When no row matches, both arrays stay null; a null column leaves its array null.
			if (oReader.Read())
			{
				aData = oReader["data"] as byte[];
				aThumb= oReader["data_thumbnail"] as byte[];
			}
		}
		catch (Exception oError)
		{
			sResult = Operator.GetErrorMessage(oError);
		}

		// Runs after the try/catch so the reader is closed on both the success and the exception
		// path.
		DataBase.CloseDataReader(oReader);

		// Check for error...
		if (StringHelper.IsEmpty(sResult))
		{
			// These checks run only when the read raised no error; both arrays must exist because
			// both are inverted and written together.
			if (aData.IsNull() && aThumb.IsNull())
			{
				sResult = "Image and thumbnail contained no data.";
			}
			else if (aThumb.IsNull())
			{
				sResult = "Image thumbnail contained no data.";
			}
			else if (aData.IsNull())
			{
				sResult = "Image contained no data.";
			}
		}

		if (!StringHelper.IsEmpty(sResult))
		{
			_Operator.SetErrorResponse(sError + sResult);
			return;
		}

		// Invert image data.
		aData = this._InvertImage(aData);

		// The thumbnail is processed only after the main image succeeds; on either failure nothing
		// has been written yet.
		if (aData.IsNull())
		{
			sResult = "Image inversion failed.";
			_Operator.SetErrorResponse(sError + sResult);
			return;
		}

		// Invert thumbnail data.
		aThumb = this._InvertImage(aThumb);

		if (aThumb.IsNull())
		{
			sResult = "Image thumbnail inversion failed.";
			_Operator.SetErrorResponse(sError + sResult);
			return;
		}

		// Write data.
		oProps = new Dictionary<String, Object>();

		// The same project and attachment keys as the read, plus the user id and both inverted
		// arrays, go to the database in a single call.
		oProps.Add("@project_id",    iProjectId);
		oProps.Add("@user_id",       _Operator.UserId);
		oProps.Add("@attachment_id", iAttachmentId);
		oProps.Add("@data",          aData);
		oProps.Add("@data_thumbnail",aThumb);

		FennoTia.WebApps.IO.SetDatabase(_Operator, sError, "set_project_attachment_data", oProps);
	} // Page_Load

	#endregion
}
