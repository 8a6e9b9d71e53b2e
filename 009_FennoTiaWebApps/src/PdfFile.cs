/*
 * Builds a PDF from HTML fragments by writing them into a temporary folder, running an external
 * converter executable with command-line switches built from this object's settings, and capturing
 * the PDF from the converter's standard output. Callers set properties, add cover pages and body
 * HTML, then call Stream or GetBytes. Each render rebuilds the argument list, rewrites the files,
 * runs the process and deletes the folder. With a password set, the captured bytes are re-written
 * through iTextSharp's encryptor; otherwise they are copied unchanged to the output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Web.UI;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.IO;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.IO;

using iTextSharp.text.pdf;

namespace FennoTia.WebApps
{
    public sealed class PdfFile : PdfFileBase
    {
		/// <summary>
		/// The member names are the exact text passed after the "-s" switch through the enum's
		/// ToString, so renaming a member changes the argument the converter receives.
		/// </summary>
		public enum PageSizes
		{
			A0,
			A1,
			A2,
			A3,
			A4,
			A5,
			A6,
			A7,
			A8,
			A9,
			B0,
			B1,
			B10,
			B2,
			B3,
			B4,
			B5,
			B6,
			B7,
			B8,
			B9,
			C5E,
			Comm10E,
			DLE,
			Executive,
			Folio,
			Ledger,
			Legal,
			Letter,
			Tabloid
		}


		/// <summary>
		/// Supplies the session ID for the folder name, Server.MapPath for the executable path, and
		/// the response stream used when Stream gets no output stream.
		/// </summary>
		private Page _Page;
		private string _HtmlWatermark;
		private string _HtmlHeader;
		private string _HtmlFooter;
		private string _HtmlBody;
		/// <summary>
		/// Cover pages, passed to the converter in the order they were added and ahead of the body.
		/// </summary>
		private List<string> _HtmlCovers;
		/// <summary>
		/// Used as the owner password when encrypting; null means the PDF is streamed unencrypted.
		/// </summary>
		private byte[] _Password;

		// Created on render
		internal byte[] _RawBytes;
		/// <summary>
		/// Set once in the constructor, so every render from the same instance reuses this folder
		/// name; it is deleted after each render.
		/// </summary>
		private string _PathWorkingFolder;
		private string _PathExecutable;
		/// <summary>
		/// Rebuilt from scratch by _CreateArguments on each render, then extended by
		/// _CreateTempFiles.
		/// </summary>
		private StringBuilder _Arguments;


		// These are just the defaults
		private PageSizes _PageSize		= PageSizes.Letter;
		private bool _IsPortait			= true;
		private bool _IsGrayScale;
		private bool _IsLowQualityDraft;
		private bool _UseImageCompression	= true;
		private bool _UseSmartShrinking		= true;
		/// <summary>
		/// _CreateArguments leaves out the resolution, quality and outline switches when values
		/// equal 600, 94 and 4, so those defaults are never sent explicitly.
		/// </summary>
		private int _ImageResolution		= 600;
		private int _ImageQuality			= 94;
		private int _OutlineDepth			= 4;
		private int _PageNumberOffset;
		/// <summary>
		/// A margin is only passed when greater than zero; zero or a negative value omits its
		/// switch entirely.
		/// </summary>
		private int _MarginTop				= 20;
		private int _MarginBottom			= 20;
		private int _MarginLeft				= 20;
		private int _MarginRight			= 20;
		private int _HeaderSpacing			= 3;
		private int _FooterSpacing			= 3;
		private double _ZoomFactor			= 1;
		private string _CustomArguments;


		public PageSizes PageSize
		{
			get { return _PageSize; }
			set { _PageSize = value; }
		}
		public bool IsPortait
		{
			get { return _IsPortait; }
			set { _IsPortait = value; }
		}
		public bool IsGrayScale
		{
			get { return _IsGrayScale; }
			set { _IsGrayScale = value; }
		}
		public bool IsLowQualityDraft
		{
			get { return _IsLowQualityDraft; }
			set { _IsLowQualityDraft = value; }
		}
		public bool UseImageCompression
		{
			get { return _UseImageCompression; }
			set { _UseImageCompression = value; }
		}
		public bool UseSmartShrinking
		{
			get { return _UseSmartShrinking; }
			set { _UseSmartShrinking = value; }
		}
		public int ImageResolution
		{
			get { return _ImageResolution; }
			set { _ImageResolution = value; }
		}
		public int ImageQuality
		{
			get { return _ImageQuality; }
			set { _ImageQuality = value; }
		}
		public int OutlineDepth
		{
			get { return _OutlineDepth; }
			set { _OutlineDepth = value; }
		}
		public int PageNumberOffset
		{
			get { return _PageNumberOffset; }
			set { _PageNumberOffset = value; }
		}
		public int MarginTop
		{
			get { return _MarginTop; }
			set { _MarginTop = value; }
		}
		public int MarginBottom
		{
			get { return _MarginBottom; }
			set { _MarginBottom = value; }
		}
		public int MarginLeft
		{
			get { return _MarginLeft; }
			set { _MarginLeft = value; }
		}
		public int MarginRight
		{
			get { return _MarginRight; }
			set { _MarginRight = value; }
		}
		public int HeaderSpacing
		{
			get { return _HeaderSpacing; }
			set { _HeaderSpacing = value; }
		}
		public int FooterSpacing
		{
			get { return _FooterSpacing; }
			set { _FooterSpacing = value; }
		}
		public double ZoomFactor
		{
			get { return _ZoomFactor; }
			set { _ZoomFactor = value; }
		}
		public string CustomArguments
		{
			get { return _CustomArguments; }
			// Null becomes empty and the text is trimmed; it is appended verbatim after a space,
			// so any switches in it reach the converter unchanged.
			set { _CustomArguments = value.IfNull("").Trim(); }
		}
		public string HtmlWatermark
		{
			get { return _HtmlWatermark; }
			set { _HtmlWatermark = value.IfNull("").Trim(); }
		}
		public string HtmlHeader
		{
			get { return _HtmlHeader; }
			set { _HtmlHeader = value.IfNull("").Trim(); }
		}
		public string HtmlFooter
		{
			get { return _HtmlFooter; }
			set { _HtmlFooter = value.IfNull("").Trim(); }
		}
		public string HtmlBody
		{
			get { return _HtmlBody; }
			set { _HtmlBody = value.IfNull("").Trim(); }
		}
		/// <summary>
		/// Returns the live list, so items added here skip the trimming and blank-check done by
		/// AppendCoverHtml.
		/// </summary>
		public List<string> HtmlCoverPages
		{
			get { return _HtmlCovers; }
		}



		/// <summary>
		/// The working folder is the system temp path plus "PDF_", the session ID and a timestamp
		/// to the millisecond; the executable is resolved under the application's ~/bin folder.
		/// </summary>
		public PdfFile(Page oPage, byte[] oPassword = null, string sExecutableName = "Converter.exe")
		{
			_Page = oPage;

			_HtmlCovers = new List<string>();

			SetPassword(oPassword);

			// Create the folder name
			string sTempFolder = Path.GetTempPath();
			string sFolderName = "PDF_" + _Page.Session.SessionID + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");

			_PathWorkingFolder = Path.Combine(sTempFolder, sFolderName);
			_PathExecutable = _Page.Server.MapPath("~/bin/" + sExecutableName);
		}

		/// <summary>
		/// Chains with a null byte password and then applies the string; a null or empty string
		/// leaves no password.
		/// </summary>
		public PdfFile(Page oPage, string sPassword, string sExecutableName = "Converter.exe")
			: this(oPage, (byte[])null, sExecutableName)
		{
			SetPassword(sPassword);
		}

		public void SetPassword(string sPassword)
		{
			_Password = sPassword.IsNullOrEmpty() ? null : Cryptography.StringToBytes(sPassword);
		}
		public void SetPassword(byte[] oPassword)
		{
			_Password = oPassword;
		}

		public void AppendCoverHtml(string sHtml)
		{
			// Null and whitespace-only input is ignored; kept text is stored trimmed.
			if (!sHtml.IfNull("").Trim().IsEmpty()) _HtmlCovers.Add(sHtml.IfNull("").Trim());
		}
		public void AppendCoverHtml(StringBuilder oHtml)
		{
			AppendCoverHtml(oHtml.ToString());
		}


		/// <summary>
		/// Runs the converter on every call, so repeated calls repeat the whole render; a null
		/// stream falls back to the page's response stream.
		/// </summary>
		public override void Stream(Stream oOutputStream = null)
		{
			_GeneratePdfBytes();

			oOutputStream = oOutputStream.IsNull() ? _Page.Response.OutputStream : oOutputStream;

			// Do we need to encrypt it?
			if (_Password.IsNull())
			{
				MemoryStream oStream = new MemoryStream(_RawBytes);
				oStream.WriteTo(oOutputStream);
				oStream.Close();
			}
			else
			{
				PdfReader oReader = new PdfReader(_RawBytes);

				// No user password is given, _Password is the owner password, only printing is
				// permitted, and true selects 128-bit strength.
				PdfEncryptor.Encrypt(oReader, oOutputStream, null, _Password, PdfWriter.ALLOW_PRINTING, true);

				oReader.Close();
			}
		}
		/// <summary>
		/// Goes through Stream, so the returned bytes are encrypted whenever a password is set.
		/// </summary>
		public byte[] GetBytes()
		{
			MemoryStream oStream = new MemoryStream();
			Stream(oStream);

			byte[] oBytes = oStream.ToArray();

			oStream.Close();
			return oBytes;
		}

		/// <summary>
		/// With all defaults and CustomArguments empty this yields "-q -s Letter -T 20 -B 20 -L 20
		/// -R 20"; setting IsPortait false and IsGrayScale true inserts " -O Landscape -g" after
		/// the page size.
		/// </summary>
		private void _CreateArguments()
		{
			// ------------------------------------------------------------------
			// Some things need to be defaulted
			// ------------------------------------------------------------------
			_Arguments = new StringBuilder("-q");

			_Arguments.Append(" -s " + _PageSize);
			_Arguments.Append(!_IsPortait ? " -O Landscape" : "");
			_Arguments.Append(_IsGrayScale ? " -g" : "");
			_Arguments.Append(_IsLowQualityDraft ? " -l" : "");
			_Arguments.Append(_MarginTop > 0 ? " -T " + _MarginTop : "");
			_Arguments.Append(_MarginBottom > 0 ? " -B " + _MarginBottom : "");
			_Arguments.Append(_MarginLeft > 0 ? " -L " + _MarginLeft : "");
			_Arguments.Append(_MarginRight > 0 ? " -R " + _MarginRight : "");


			// Outline
			if (_OutlineDepth <= 0) _Arguments.Append(" --no-outline");
			else if (_OutlineDepth != 4) _Arguments.Append(" --outline-depth " + _OutlineDepth);
			// Compression can either be on or off
			_Arguments.Append(!_UseImageCompression ? " --no-pdf-compression" : "");
			// Shrinking can either be on or off
			_Arguments.Append(!_UseSmartShrinking ? " --disable-smart-shrinking" : "");
			// Page Number
			_Arguments.Append(_PageNumberOffset > 0 ? " --page-offset " + _PageNumberOffset : "");
			// Resolution can be 0 or over
			_Arguments.Append(_ImageResolution >= 0 && _ImageResolution != 600 ? " --image-dpi " + _ImageResolution : "");
			// Quality can be anything between [0, 100]
			_Arguments.Append(_ImageQuality >= 0 && _ImageQuality <= 100 && _ImageQuality != 94 ? " --image-quality " + _ImageQuality : "");
			// Zoom
			_Arguments.Append(_ZoomFactor > 0 && _ZoomFactor != 1.0D ? " --zoom " + _ZoomFactor.ToString(System.Globalization.CultureInfo.InvariantCulture) : "");

			// Append any custom arguments
			_Arguments.Append(_CustomArguments.IsEmpty() ? "" : " " + _CustomArguments);
		}
		/// <summary>
		/// Must run after _CreateArguments because it appends to _Arguments; file names are
		/// relative and quoted, and resolve against the working directory set in _GeneratePdfBytes.
		/// </summary>
		private void _CreateTempFiles()
		{
			// Create the working folder
			Directory.CreateDirectory(_PathWorkingFolder);

			// Write the Watermark and Header html if it exists
			if (!_HtmlWatermark.IsEmpty() || !_HtmlHeader.IsEmpty())
			{
				// Watermark and header share one file, watermark markup first, so either one alone
				// still triggers the header switches.
				File.WriteAllText(Path.Combine(_PathWorkingFolder, "Header.html"), _GetFileHtml(_HtmlWatermark, _HtmlHeader));
				_Arguments.Append(_HeaderSpacing > 0 ? " --header-spacing " + _HeaderSpacing : "");
				_Arguments.Append(" --header-html \"Header.html\"");
			}

			// Write the Footer html if it exists
			if (!_HtmlFooter.IsEmpty())
			{
				File.WriteAllText(Path.Combine(_PathWorkingFolder, "Footer.html"), _GetFileHtml(_HtmlFooter));
				_Arguments.Append(_FooterSpacing > 0 ? " --footer-spacing " + _FooterSpacing : "");
				_Arguments.Append(" --footer-html \"Footer.html\"");
			}

			int iPage = 0;
			string sPage;

			foreach (string sCover in _HtmlCovers)
			{
				// Post-increment names the files Cover_0.html, Cover_1.html and so on in list
				// order.
				File.WriteAllText(Path.Combine(_PathWorkingFolder, (sPage = "Cover_" + iPage++ + ".html")), sCover);
				_Arguments.Append(" cover \"" + sPage + "\"");
			}

			File.WriteAllText(Path.Combine(_PathWorkingFolder, "Body.html"), _HtmlBody);
			// The body is written even when empty; the trailing "-" is the output target, matching
			// the code below that reads the PDF from standard output.
			_Arguments.Append(" \"Body.html\" -");
		}

		/// <summary>
		/// Order matters: arguments first, then files (which add their own switches), then the
		/// process launch.
		/// </summary>
		private void _GeneratePdfBytes()
		{
			_CreateArguments();
			_CreateTempFiles();


			// Spawn a new process that runs the converter executable
			ProcessStartInfo oInfo = new ProcessStartInfo();
			oInfo.UseShellExecute = false;
			oInfo.CreateNoWindow = true;
			oInfo.RedirectStandardError = true;
			oInfo.RedirectStandardInput = true;
			oInfo.RedirectStandardOutput = true;
			oInfo.WorkingDirectory = _PathWorkingFolder;
			oInfo.FileName = _PathExecutable;
			oInfo.Arguments = _Arguments.ToString();

			MemoryStream oStream = new MemoryStream();
			Process oProcess = Process.Start(oInfo);
			// Standard error is drained on its own thread and discarded, so a full error pipe
			// cannot stall the converter while standard output is being copied.
			System.Threading.Thread oErrorReader = new System.Threading.Thread(() => oProcess.StandardError.ReadToEnd());
			oErrorReader.Start();

			// Read the Stream and copy it to a generic Memory Stream
			oProcess.StandardOutput.BaseStream.CopyTo(oStream);
			// Waits until standard error reaches its end before the pipes are closed.
			oErrorReader.Join();

			oProcess.StandardError.Close();
			oProcess.StandardInput.Close();
			oProcess.StandardOutput.Close();

			oStream.Position = 0;
			_RawBytes = oStream.ToArray();
			oStream.Close();

			// Output is already fully read here; the wait allows up to 300000 ms, five minutes,
			// for the process to exit.
			oProcess.WaitForExit(300000);
			oProcess.Close();
			oProcess.Dispose();

			// Do a safe delete folder
			try { Directory.Delete(_PathWorkingFolder, true); }
			catch { }
		}

		/// <summary>
		/// The script splits the page's query string into name=value pairs and writes each value
		/// into elements with the matching class; with "?page=3&amp;topage=10", an element of class
		/// "page" shows 3 and one of class "topage" shows 10.
		/// </summary>
		private string _GetFileHtml(string sHtml1, string sHtml2 = "")
		{
			StringBuilder oHtml = new StringBuilder();

			oHtml.AppendLine("<!DOCTYPE html>");
			oHtml.AppendLine("<html>");
			oHtml.AppendLine("<head>");
			oHtml.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">");
			oHtml.AppendLine("<script>");
			oHtml.AppendLine("function Substitute()");
			oHtml.AppendLine("{");
			oHtml.AppendLine("\tvar v\t= [];");
			oHtml.AppendLine("\tvar x\t= document.location.search.substring(1).split( '&' );");
			oHtml.AppendLine("\tvar y;");
			oHtml.AppendLine("\tvar z;");
			oHtml.AppendLine("\tfor( var i in x )");
			oHtml.AppendLine("\t{");
			oHtml.AppendLine("\t\tz\t\t= x[ i ].split( '=', 2 );");
			oHtml.AppendLine("\t\tv[ z[ 0 ] ]\t= unescape( z[ 1 ] );");
			oHtml.AppendLine("\t}");
			oHtml.AppendLine("\tx\t= [ 'frompage', 'topage', 'page', 'webpage', 'section', 'subsection', 'subsubsection' ];");
			oHtml.AppendLine("\tfor( var i in x )");
			oHtml.AppendLine("\t{");
			oHtml.AppendLine("\t\ty\t= document.getElementsByClassName( x[ i ] );");
			oHtml.AppendLine("\t\tfor ( var j = 0; j < y.length; ++j )");
			oHtml.AppendLine("\t\t{");
			oHtml.AppendLine("\t\t\ty[ j ].textContent\t= v[ x[ i ] ];");
			oHtml.AppendLine("\t\t}");
			oHtml.AppendLine("\t}");
			oHtml.AppendLine("}");
			oHtml.AppendLine("</script>");
			oHtml.AppendLine("</head>");
			oHtml.AppendLine("<body style=\"border: 0px; margin: 0px; padding: 0px;\" onload=\"Substitute();\">");
			oHtml.AppendLine(sHtml1);
			oHtml.AppendLine(sHtml2);
			oHtml.AppendLine("</body>");
			oHtml.AppendLine("</html>");

			return oHtml.ToString();
		}
	}
}
