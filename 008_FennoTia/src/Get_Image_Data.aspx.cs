/*
 * Accepts an image uploaded in the Settings:Image:Import field, checks that it decodes as a
 * bitmap, and hands its base64 bytes, MIME type and extension to the parent window by writing a
 * small HTML page whose script calls parent.SettingsImageSetData. The raw bytes are read before
 * decoding and the stream is then rewound. GIF, JPEG and PNG uploads are therefore returned byte
 * for byte, while any other decodable format is replaced by Attachment.ResizeImage output labeled
 * as JPEG.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.IO;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Settings_Get_Image_Data : System.Web.UI.Page
{

	protected void Page_Load( object oSender, EventArgs oArguments )
	{
		Operator operatorData = Operator.Load( Page );
		string strErrorResponse = "CommonError";


		//Open the connection.

		operatorData.OpenConnection();


		//Check that the request is valid.

		if ( !operatorData.IsValidRequest( true, strErrorResponse ) )
			return;


		//Get the image file data.

		System.Web.HttpPostedFile oUploadFile = Request.Files["Settings:Image:Import"];
		string strError = "An error occurred when attempting to open the selected file.\n\nThe error is as follows:\n\n";

		//1) Check that the file exists.

		string strValidate = null;

		// A missing field gives null, and an entry with no file name and zero length counts as
		// nothing uploaded.
		if ( oUploadFile.IsNull()
			|| ( oUploadFile.FileName.IsEmpty() && oUploadFile.ContentLength == 0 ) )
		{
			strValidate = "The selected file contains no data.";
			operatorData.SetErrorResponse( strError + strValidate, strErrorResponse, '!' );
			return;
		}


		//3) Get the binary data.

		BinaryReader oReader = new BinaryReader( oUploadFile.InputStream );
		byte[] abBinaryData = oReader.ReadBytes( oUploadFile.ContentLength );
		string strBinaryData = Cryptography.BytesToBase64String( abBinaryData );

		// ReadBytes left the stream at its end, so without this rewind Image.FromStream would find
		// no data.
		oUploadFile.InputStream.Position = 0;


		//2) check that the file is valid.

		Bitmap oBitmap = null;

		// Any decode failure leaves oBitmap null for the check below, as does a decoded image that
		// is not a Bitmap and so fails the cast.
		try
		{
			oBitmap = (Bitmap)Image.FromStream( oUploadFile.InputStream );
		}
		catch
		{
			oBitmap = null;
		}

		if ( oBitmap.IsNull() )
		{
			strValidate = "The selected file is not a valid bitmap image file.";
			operatorData.SetErrorResponse( strError + strValidate, strErrorResponse, '!' );
			return;
		}

		//4) Check the file type.

		string strMimeType;
		string strExtension;

		if ( oBitmap.RawFormat.Equals( ImageFormat.Gif ) )
		{
			strMimeType = "image/gif";
			strExtension = "gif";
		}
		else if ( oBitmap.RawFormat.Equals( ImageFormat.Jpeg ) )
		{
			strMimeType = "image/jpeg";
			strExtension = "jpg";
		}
		else if ( oBitmap.RawFormat.Equals( ImageFormat.Png ) )
		{
			strMimeType = "image/png";
			strExtension = "png";
		}
		else //Get the default content type and convert image to JPEG
		{
			strBinaryData = Cryptography.BytesToBase64String( Attachment.ResizeImage( oBitmap, 0, 0, 100, false ) );

			strMimeType = "image/jpeg";
			strExtension = "jpg";
		}


		oBitmap.Dispose();
		oReader.Close();

		//Write the image data back to the page.

		Response.Write( "<html>\n" );
		Response.Write( "<body>\n" );
		Response.Write( "<script>\n\n" );

		Response.Write( "function StreamData()\n" );
		Response.Write( "{" );
		// The extension and MIME type are fixed literals and base64 text contains no quote
		// characters, so all three values fit inside single-quoted script strings.
		Response.Write( "\tparent.SettingsImageSetData( '" );
		Response.Write( strExtension );
		Response.Write( "', '" );
		Response.Write( strMimeType );
		Response.Write( "', '" );
		Response.Write( strBinaryData );
		Response.Write( "' );\n" );
		Response.Write( "}\n\n" );

		Response.Write( "StreamData();\n\n" );

		Response.Write( "</script>\n" );
		Response.Write( "</body>\n" );
		Response.Write( "</html>" );

	}
}
