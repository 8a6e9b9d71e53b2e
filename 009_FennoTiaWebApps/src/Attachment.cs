/*
 * Turns an uploaded file into stored bytes plus a preview. The constructor first tries to decode
 * the upload as a bitmap. When that works, ResizeImage re-encodes it twice as JPEG: once fitted
 * within the target box, and once as a centre-cropped thumbnail. When decoding fails, the raw
 * bytes are kept with a MIME type and extension taken from the upload. GetEncoder supplies the
 * JPEG codec that carries the quality setting, and GetThumbnail maps a stored MIME type and
 * extension to the name of a file-type icon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

using GALTAVO.Framework.Extensions;

namespace FennoTia.WebApps
{
	public class Attachment {
		private string		_MimeType;
		private string		_Extension;
		private byte[]		_Data;
		private byte[]		_Thumbnail;

		public string		MimeType				{ get { return _MimeType; } }
		public string		Extension				{ get { return _Extension; } }
		public byte[]		Data					{ get { return _Data; } }
		public byte[]		Thumbnail				{ get { return _Thumbnail; } }
		/// <summary>
		/// True when the stored extension is exactly "jpg", which the decoded branch of the
		/// constructor always sets.
		/// </summary>
		public bool			IsImage					{ get { return _Extension.Equals( "jpg" ); } }

		/// <summary>
		/// A target width or height of 0 leaves that side unconstrained for the main image (see
		/// ResizeImage); the thumbnail defaults to 80 by 80 and both encodings use quality 80. The
		/// upload's input stream is closed on both paths, so it cannot be read again afterwards.
		/// </summary>
		public Attachment( HttpPostedFile oFile, int iTargetWidth, int iTargetHeight, int iThumbnailWidth = 80, int iThumbnailHeight = 80, long iQuality = 80 ) {
			Bitmap			oSourceBmp;

			// Any decode failure is swallowed and treated as "not an image", which selects the
			// raw-bytes branch below.
			try											{ oSourceBmp = (Bitmap) Bitmap.FromStream( oFile.InputStream ); }
			catch										{ oSourceBmp = null; }

			if ( ObjectHelper.IsNull( oSourceBmp ) ) {
				_MimeType		= oFile.ContentType.IfNullOrEmpty( "application/octet-stream" ).ToLower();
				_Extension		= Path.GetExtension( oFile.FileName ).IfNull( "" ).ToLower();
				_Extension		= _Extension.StartsWith( "." ) ? _Extension.Substring( 1 ) : _Extension;
				// Drops a leading dot and blanks extensions longer than ten characters, so
				// "Report.PDF" gives "pdf" and a name with no extension gives "".
				_Extension		= _Extension.Length > 10 ? "" : _Extension;

				using ( MemoryStream oNewMemoryStream = new MemoryStream() ) {
					// The failed decode attempt has already read from the stream, so it is rewound
					// before all of the bytes are copied.
					oFile.InputStream.Position		= 0;
					oFile.InputStream.CopyTo( oNewMemoryStream );

					_Data			= oNewMemoryStream.ToArray();
					_Thumbnail		= new byte[ 0 ];

					oNewMemoryStream.Close();
					oFile.InputStream.Close();
					oFile.InputStream.Dispose();
				}
			} else {
				_MimeType		= "image/jpeg";
				_Extension		= "jpg";

				// Both encodings read the same decoded bitmap, which is disposed only after the
				// thumbnail is made.
				_Data			= ResizeImage( oSourceBmp, iTargetWidth, iTargetHeight, iQuality, false );
				_Thumbnail		= ResizeImage( oSourceBmp, iThumbnailWidth, iThumbnailHeight, iQuality, true );
				oSourceBmp.Dispose();

				oFile.InputStream.Close();
				oFile.InputStream.Dispose();
			}
		}

		/// <summary>
		/// Scales oSource and returns it JPEG-encoded at 72 dpi. For a normal image (bIsIcon false)
		/// the target box is turned to match the source's orientation, then the smaller ratio is
		/// used and capped at 1, so the image fits inside the box and is never enlarged. For
		/// example, a 3000x4000 portrait with target 1024x768 is fitted to 768x1024: ratio 0.256,
		/// output 768x1024.
		/// </summary>
		public static byte[ ] ResizeImage( Bitmap oSource, int iTargetWidth, int iTargetHeight, long iQuality, bool bIsIcon ) {
			bool				bIsLandscape	= oSource.Width >= oSource.Height;
			double				dWidth			= ( bIsLandscape || bIsIcon ) ? iTargetWidth : iTargetHeight;
			double				dHeight			= ( bIsLandscape || bIsIcon ) ? iTargetHeight : iTargetWidth;
			double				dSourceW		= oSource.Width;
			double				dSourceH		= oSource.Height;
			double				dRatioW			= dWidth / dSourceW;
				// A zero target side leaves that side free: its ratio becomes 1, so only the other
				// side limits the size, and with both sides zero the image keeps its original
				// size.
				dRatioW			= ( !bIsIcon && dWidth == 0.00 ) ? 1.00 : dRatioW;
			double				dRatioH			= dHeight / dSourceH;
				dRatioH			= ( !bIsIcon && dHeight == 0.00 ) ? 1.00 : dRatioH;
			// An icon takes the larger ratio so the scaled image covers the whole box and may be
			// enlarged; the overflow is cropped below.
			double				dRatio			= bIsIcon ? Math.Max( dRatioW, dRatioH ) : Math.Min( dRatioW, dRatioH );
				dRatio			= bIsIcon ? dRatio : Math.Min( 1.00, dRatio );
			int					iTargetW		= (int) Math.Round( dSourceW * dRatio );
			int					iTargetH		= (int) Math.Round( dSourceH * dRatio );

			int					iCropX			= 0;
			int					iCropY			= 0;
			int					iOutputW		= bIsIcon ? iTargetWidth : iTargetW;
			int					iOutputH		= bIsIcon ? iTargetHeight : iTargetH;

			if ( bIsIcon ) {
				// Centres the crop: a 400x300 source for an 80x80 icon scales by 80/300 to 107x80,
				// so iCropX = ceil(27/2) = 14 and iCropY = 0. Drawing at (-14, 0) onto the 80x80
				// bitmap then cuts equal margins left and right.
				iCropX			= (int) Math.Ceiling( ( iTargetW - iTargetWidth ) / 2.00 );
				iCropY			= (int) Math.Ceiling( ( iTargetH - iTargetHeight ) / 2.00 );
			}

			ImageCodecInfo		oJPEGCodec		= Attachment.GetEncoder( ImageFormat.Jpeg );
			System.Drawing.Imaging.Encoder oEncoder = System.Drawing.Imaging.Encoder.Quality;
			EncoderParameters	oEncoderParams	= new EncoderParameters( 1 );
			oEncoderParams.Param[0]				= new EncoderParameter( oEncoder, iQuality );

			Rectangle			oTargetRect		= new Rectangle( -iCropX, -iCropY, iTargetW, iTargetH );
			// JPEG stores no alpha channel, so the output bitmap is 24-bit RGB.
			Bitmap				oTargetBmp		= new Bitmap( iOutputW, iOutputH, System.Drawing.Imaging.PixelFormat.Format24bppRgb );
			oTargetBmp.SetResolution( 72, 72 );

			Graphics			oOutputGraph	= Graphics.FromImage( oTargetBmp );
			MemoryStream		oMemoryStream	= new MemoryStream();

			oOutputGraph.SmoothingMode			= SmoothingMode.AntiAlias;
			oOutputGraph.InterpolationMode		= InterpolationMode.HighQualityBicubic;
			oOutputGraph.PixelOffsetMode		= PixelOffsetMode.HighQuality;
			oOutputGraph.DrawImage( oSource, oTargetRect );

			// Without a codec the quality parameter cannot be passed, so the image is saved with
			// the default JPEG settings.
			if ( ObjectHelper.IsNull( oJPEGCodec ) )	oTargetBmp.Save( oMemoryStream, ImageFormat.Jpeg );
			else										oTargetBmp.Save( oMemoryStream, oJPEGCodec, oEncoderParams );

			byte[ ]				oOutputData		= oMemoryStream.ToArray();
			oMemoryStream.Close();
			oOutputGraph.Dispose();
			oTargetBmp.Dispose();

			return oOutputData;
		}

		/// <summary>
		/// Scans the codecs GDI+ lists as decoders and returns the first whose FormatID equals the
		/// format's Guid.
		/// </summary>
		public static ImageCodecInfo GetEncoder( ImageFormat oFormat ) {
			ImageCodecInfo[ ]	oEncoders		= ImageCodecInfo.GetImageDecoders();

			foreach ( ImageCodecInfo oEncoder in oEncoders ) {
				if ( oEncoder.FormatID == oFormat.Guid )
					return oEncoder;
			}

			return null; // This will cause the default encoder (JPEG) to be used
		}

		/// <summary>
		/// Returns an icon name for a stored file. A PNG named after the extension passed through
		/// Capitalize, found in the thumbnails folder, wins. Otherwise the groups below are tried
		/// in order and the first match by extension or MIME type is returned, so an "svg" file
		/// sent as "image/svg+xml" yields "Image", not "Vector". The lists hold lowercase entries
		/// and List.Contains compares exactly, matching the lowercased extensions the constructor
		/// stores.
		/// </summary>
		public static string GetThumbnail( HttpRequest Request, string sMimeType, string sExtension ) {
			string					sFileType		= sExtension.Capitalize();
			string					sThumbnailPath	= "~/Images/Application/Thumbnails/" + sFileType + ".png";
			string					sPhysicalPath	= Request.MapPath( sThumbnailPath );

			if ( File.Exists( sPhysicalPath ) )
				return sFileType;

			string[ ]				oExtensions;

			// https://file-extension.net/seeker/group/archive_file
			oExtensions		= new string[ ] { "7z", "apk", "bz2", "gz", "gzip", "jar", "rar", "tar", "tgz", "zip" };
			if ( new List<string>( oExtensions ).Contains( sExtension ) || sMimeType.Contains( "/x-compress" ) )
				return "Archive";

			// https://file-extension.net/seeker/group/audio_file
			oExtensions		= new string[ ] { "3ga", "aac", "aif", "aiff", "amr", "au", "aup", "caf", "flac", "gsm", "kar", "m4a", "m4p", "m4r", "mid", "midi", "mmf", "mp2", "mp3", "mpga", "ogg", "oma", "opus", "qcp", "ra", "ram", "wav", "wma", "xspf" };
			if ( new List<string>( oExtensions ).Contains( sExtension ) || sMimeType.StartsWith( "audio/" ) )
				return "Audio";

			// https://file-extension.net/seeker/group/image_file
			oExtensions		= new string[ ] { "arw", "bmp", "cr2", "crw", "dcm", "djvu", "dmg", "dng", "fpx", "gif", "ico", "jp2", "jpeg", "jpg", "nef", "orf", "pcd", "pcx", "pict", "png", "psd", "sfw", "tga", "tif", "tiff", "webp", "xcf" };
			if ( new List<string>( oExtensions ).Contains( sExtension ) || sMimeType.StartsWith( "image/" ) )
				return "Image";

			// https://file-extension.net/seeker/group/text_file
			oExtensions		= new string[ ] { "csv", "htm", "html", "log", "msg", "txt", "xml" };
			if ( new List<string>( oExtensions ).Contains( sExtension ) || sMimeType.StartsWith( "text/" ) )
				return "Text";

			// https://file-extension.net/seeker/group/vector_file
			oExtensions		= new string[ ] { "ai", "cdr", "emz", "odg", "svg", "vsd", "wmf", "wpg" };
			if ( new List<string>( oExtensions ).Contains( sExtension ) || sMimeType.EndsWith( "/postscript" ) )
				return "Vector";

			// https://file-extension.net/seeker/group/video_file
			oExtensions		= new string[ ] { "3g2", "3gp", "3gpp", "asf", "avi", "divx", "f4v", "flv", "h264", "ifo", "m2ts", "m4v", "mkv", "mod", "mov", "mp4", "mpeg", "mpg", "mswmm", "mts", "mxf", "ogv", "rm", "swf", "ts", "vep", "vob", "webm", "wlmp", "wmv" };
			if ( new List<string>( oExtensions ).Contains( sExtension ) || sMimeType.StartsWith( "video/" ) )
				return "Video";

			// Reached when neither an icon file nor any group matches, including an empty
			// extension with an unrecognised MIME type.
			return "Unknown";
		}
	}
}
