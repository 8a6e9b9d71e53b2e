/*
 * Converts colors between System.Drawing RGB and a hue/saturation/brightness form, and shifts the
 * hue and saturation of every pixel of a bitmap in place. It also moves bitmaps to and from Base64
 * PNG text. Shift reads each pixel into HSB, then adjusts and clamps it, then rebuilds the color
 * through GetColor, keeping alpha.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace GALTAVO.Framework.Utilities
{
	public static class ColorAdjust
	{
		/// <summary>
		/// Holds alpha 0–255, hue in degrees, and saturation and brightness in 0–1, as read from
		/// Color.
		/// </summary>
		public struct HSB
		{
			public Int32 Alpha;
			public Single Hue;
			public Single Saturation;
			public Single Brightness;

			public HSB(Color oColor)
			{
				Alpha = oColor.A;
				Hue = oColor.GetHue();
				Saturation = oColor.GetSaturation();
				Brightness = oColor.GetBrightness();
			}
		}

		/// <summary>
		/// Treats Brightness as HSL lightness. fL and fM become the largest and smallest channels,
		/// the 60-degree sector iH picks which channel gets each, and fX is the middle channel
		/// interpolated within that sector.
		/// </summary>
		public static Color GetColor(HSB oHSB)
		{
			Single fMax = oHSB.Brightness * 255;
			Int32 iMax = Convert.ToInt32(fMax);

			if (oHSB.Saturation == 0)
			{
				return Color.FromArgb(oHSB.Alpha, iMax, iMax, iMax);
			}

			Single fH = oHSB.Hue / 60.0f;
			Int32 iH = (Int32)Math.Floor(fH);
			Single fL, fX, fM;

			if (oHSB.Brightness > 0.5)
			{
				fL = oHSB.Brightness - (oHSB.Brightness * oHSB.Saturation) + oHSB.Saturation;
				fM = oHSB.Brightness + (oHSB.Brightness * oHSB.Saturation) - oHSB.Saturation;
			}
			else
			{
				fL = oHSB.Brightness + (oHSB.Brightness * oHSB.Saturation);
				fM = oHSB.Brightness - (oHSB.Brightness * oHSB.Saturation);
			}

			// Example: hue 330 gives iH 5. Hue becomes -30, then -0.5, with no further offset
			// because (5+1)%6 is 0. So fX = fM + 0.5(fL - fM), and case 5 yields red high, green
			// low and blue halfway.
			if (oHSB.Hue >= 300.0f)
			{
				oHSB.Hue = oHSB.Hue - 360.0f;
			}

			oHSB.Hue = oHSB.Hue / 60.0f;
			oHSB.Hue = oHSB.Hue - 2.0f * (Single)Math.Floor((iH + 1.0f) % 6 / 2.0f);

			if (iH % 2 == 0)
			{
				fX = (oHSB.Hue * (fL - fM)) + fM;
			}
			else
			{
				fX = fM - (oHSB.Hue * (fL - fM));
			}

			Int32 iL = Convert.ToInt32(fL * 255);
			Int32 iX = Convert.ToInt32(fX * 255);
			Int32 iM = Convert.ToInt32(fM * 255);

			switch (iH)
			{
				case 1:
					return Color.FromArgb(oHSB.Alpha, iX, iL, iM);

				case 2:
					return Color.FromArgb(oHSB.Alpha, iM, iL, iX);

				case 3:
					return Color.FromArgb(oHSB.Alpha, iM, iX, iL);

				case 4:
					return Color.FromArgb(oHSB.Alpha, iX, iM, iL);

				case 5:
					return Color.FromArgb(oHSB.Alpha, iL, iM, iX);

				// Sector 0 lands here, and so does hue exactly 360, which Shift can produce and
				// which gives iH 6; both come out red-dominant.
				default:
					return Color.FromArgb(oHSB.Alpha, iL, iX, iM);
			}
		}

		public static String ImageToBase64(Bitmap oImage)
		{
			MemoryStream oStream = new MemoryStream();
			oImage.Save(oStream, ImageFormat.Png);

			Byte[] bImage = oStream.ToArray();
			oStream.Close();

			return Convert.ToBase64String(bImage);
		}

		public static Bitmap Base64ToImage(String sBase64String)
		{
			Byte[] bImage = Convert.FromBase64String(sBase64String);
			MemoryStream oStream = new MemoryStream(bImage, 0, bImage.Length);
			// Bitmap.FromStream keeps reading from its stream after loading, so the bitmap is
			// copied before the stream is closed.
			Bitmap oSource = (Bitmap)Bitmap.FromStream(oStream);
			Bitmap oImage = new Bitmap(oSource);
			oImage.SetResolution(oSource.HorizontalResolution, oSource.VerticalResolution);
			oSource.Dispose();
			oStream.Close();

			return oImage;
		}

		public static void Shift(Bitmap oImage, Single fHue, Single fSaturation)
		{
			// When both shifts are zero, the method returns without touching any pixel.
			if (fHue == 0 && fSaturation == 0)
			{
				return;
			}

			for (Int32 i = 0; i < oImage.Height; i++)
			{
				for (Int32 j = 0; j < oImage.Width; j++)
				{
					Color oCurrent = oImage.GetPixel(j, i);
					HSB oColor = new HSB(oCurrent);

					oColor.Hue = oColor.Hue + fHue;
					// Hue wraps by one turn only, so a shift of +50 on hue 340 gives 30.
					// Saturation is then clamped to 0–1.
					oColor.Hue = oColor.Hue < 0 ? 360 + oColor.Hue : oColor.Hue;
					oColor.Hue = oColor.Hue > 360 ? oColor.Hue - 360 : oColor.Hue;

					oColor.Saturation = oColor.Saturation + fSaturation;
					oColor.Saturation = oColor.Saturation < 0 ? 0 : oColor.Saturation;
					oColor.Saturation = oColor.Saturation > 1 ? 1 : oColor.Saturation;

					oImage.SetPixel(j, i, GetColor(oColor));
				}
			}
		}
	}
}
