using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;


public partial class AJAX_Attachment_Rotate: System.Web.UI.Page
{
	private Operator                             _Operator = null;




	//***************************************************************************
	// Private methods
	//***************************************************************************
	#region Private methods

	/// <summary>
	///   Rotates an image 90 degrees.
	/// </summary>
	///
	/// <param name="oInput">
	///   The image data.
	/// </param>
	/// <param name="bIsClockWise">
	///   True to rotate clockwise (left to right); false to rotate
	///   counter-clockwise (right to left).
	/// </param>
	///
	/// <returns>
	///   The rotated image data.
	/// </returns>
	private byte[] _RotateImage(byte[] oInput,
			bool                bIsClockWise)
	{
		// Quality is 80 on the 0-100 JPEG scale. Every rotation decodes and re-encodes the image,
		// so each turn loses a little more detail.
		int iQuality = 80; // Compress attachment for faster load times and less bandwidth.

		try
		{
		// Any failure here, including null input or bytes that are not an image, lands in the
		// empty catch and the method returns null. The caller treats null as a failed rotation.
		using (System.IO.MemoryStream oInputStream = new System.IO.MemoryStream(oInput))
		using (System.Drawing.Bitmap oInputBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(oInputStream))
		{
			// Rotate270FlipNone is the same as turning 90 degrees counter-clockwise. Width and
			// height swap, so an 800x600 image becomes 600x800.
			oInputBitmap.RotateFlip(
				bIsClockWise
				? System.Drawing.RotateFlipType.Rotate90FlipNone
				: System.Drawing.RotateFlipType.Rotate270FlipNone);

			using (System.IO.MemoryStream oOutputStream = new System.IO.MemoryStream())
			{
				// If no JPEG codec is found, the image is saved with the default JPEG encoder, and
				// iQuality is not applied.
				System.Drawing.Imaging.ImageCodecInfo       oInfo    = Attachment.GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
				System.Drawing.Imaging.Encoder              oQualityEncoder = System.Drawing.Imaging.Encoder.Quality;
				System.Drawing.Imaging.EncoderParameters    oParams  = new System.Drawing.Imaging.EncoderParameters(1);
				byte[]                                      aOutput;

				oParams.Param[0] = new System.Drawing.Imaging.EncoderParameter(oQualityEncoder, iQuality);

				if (ObjectHelper.IsNull(oInfo))
				{
					// Encoder not found. Attempt default operation.
					oInputBitmap.Save(oOutputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
				}
				else
				{
					// The result is always JPEG bytes, whatever format the input was stored in.
					oInputBitmap.Save(oOutputStream, oInfo, oParams);
				}

				// ToArray copies the buffer out, so the returned array stays valid after the
				// stream is disposed.
				aOutput = oOutputStream.ToArray();
				oOutputStream.Close();

				// ... and clean up image object.
				oInputBitmap.Dispose();

				// Return rotated image.
				return aOutput;
			}
		}
		}
		catch
		{
		}

		return null;
	} // _RotateImage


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

		// Stops when the request fails the privilege check. Nothing further is done for it here.
		if (!_Operator.IsValidRequest(true, null, Privileges.Logon))
		{
			return;
		}

		int                                         iProjectId   = Request.GetFormInteger("ProjectId", -1);
		int                                         iAttachmentId= Request.GetFormInteger("AttachmentId", -1);
		// The turn direction comes from the form field "IsInline". A value of "1" rotates
		// clockwise, and any other value rotates counter-clockwise.
		bool                                        bClockwise   = Request.GetFormValue("IsInline").Equals("1");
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

			// When no row matches, aData and aThumb stay null; a null column leaves its array null.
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

		DataBase.CloseDataReader(oReader);

		// Check for error...
		if (StringHelper.IsEmpty(sResult))
		{
			// These checks run only when the read raised no error. They set a message naming
			// the empty part.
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

		// Rorate image data.
		aData = this._RotateImage(aData, bClockwise);

		if (aData.IsNull())
		{
			sResult = "Image rotation failed.";
			_Operator.SetErrorResponse(sError + sResult);
			return;
		}

		// Rotate thumbnail data.
		aThumb = this._RotateImage(aThumb, bClockwise);

		if (aThumb.IsNull())
		{
			sResult = "Image thumbnail rotation failed.";
			_Operator.SetErrorResponse(sError + sResult);
			return;
		}

		// Write data.
		oProps = new Dictionary<String, Object>();

		oProps.Add("@project_id",    iProjectId);
		oProps.Add("@user_id",       _Operator.UserId);
		oProps.Add("@attachment_id", iAttachmentId);
		oProps.Add("@data",          aData);
		oProps.Add("@data_thumbnail",aThumb);

		// The image and thumbnail are written back together in a single call.
		FennoTia.WebApps.IO.SetDatabase(_Operator, sError, "set_project_attachment_data", oProps);
	} // Page_Load

	#endregion
}
