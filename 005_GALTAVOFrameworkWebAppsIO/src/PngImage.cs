/*
 * Serves an image file from inside the web application as PNG after shifting its hue and
 * saturation. The query-string overload reads path, file, hue and saturation and passes them to
 * the main overload. That overload clamps the values and maps the path, rejecting files that lie
 * outside the application root or do not exist. It then applies ColorAdjust.Shift and writes the
 * re-encoded image to the response.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Web;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.Utilities;

namespace GALTAVO.Framework.WebApps.IO
{
    public static class PngImage
    {
        public static void Stream(HttpContext Context, string sPath, string sFile, int iHue, int iSaturation)
        {
            // Hue is clamped to -180..180. Saturation is clamped to -100..100 and then scaled to a
            // fraction, so 250 becomes 1.0 and -40 becomes -0.4.
            float fHue = iHue;
            fHue = fHue < -180 ? -180 : fHue;
            fHue = fHue > 180 ? 180 : fHue;

            float fSaturation = iSaturation;
            fSaturation = fSaturation < -100 ? -100 : fSaturation;
            fSaturation = fSaturation > 100 ? 100 : fSaturation;
            fSaturation = fSaturation / 100F;
                        
            string sFullPath = Context.Server.MapPath("~/" + Path.Combine(sPath, sFile));            

            // Requests outside the application root, or for missing files, end silently with
            // nothing written.
            if (!IsInsideApplication(Context, sFullPath) || !File.Exists(sFullPath))
            {
                return;
            }

            Bitmap oImage = (Bitmap)Bitmap.FromFile(sFullPath);
            try
            {
                ColorAdjust.Shift(oImage, fHue, fSaturation);

                Context.Response.ClearHeaders();
                Context.Response.BufferOutput = false;
                Context.Response.ContentType = "image/png";

                // The PNG encoder needs a seekable stream, so the image is encoded into memory and
                // then copied to the response stream.
                using (MemoryStream oBuffer = new MemoryStream())
                {
                    oImage.Save(oBuffer, ImageFormat.Png);
                    oBuffer.WriteTo(Context.Response.OutputStream);
                }
            }
            finally
            {
                // Dispose runs even if Shift or Save throws.
                oImage.Dispose();
            }
        }

        /// <summary>
        /// Compares fully resolved paths case-insensitively, so "..\" segments in the request
        /// cannot climb above the application root.
        /// </summary>
        private static bool IsInsideApplication(HttpContext Context, string sFullPath)
        {
            string sRoot = Path.GetFullPath(Context.Request.PhysicalApplicationPath);
            string sSeparator = Path.DirectorySeparatorChar.ToString();

            // The trailing separator stops a sibling folder such as C:\App2 from matching a root
            // of C:\App.
            if (!sRoot.EndsWith(sSeparator))
            {
                sRoot += sSeparator;
            }

            return Path.GetFullPath(sFullPath).StartsWith(sRoot, StringComparison.OrdinalIgnoreCase);
        }

        public static void Stream(HttpContext Context)
        {
            string sPath = Context.Request.GetQueryValue("path");
            string sFile = Context.Request.GetQueryValue("file");

            // Missing or non-numeric hue and saturation values default to 0.
            int iHue = Context.Request.GetQueryValue("hue").ToInteger(0);
            int iSaturation = Context.Request.GetQueryValue("saturation").ToInteger(0);
            
            Stream(Context, sPath, sFile, iHue, iSaturation);
        }
    }
}
