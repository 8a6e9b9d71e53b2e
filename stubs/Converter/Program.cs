// Converter: a stand-in for the report converter that PdfFile (009) runs as ~/bin/Converter.exe,
// handing on to Debian's wkhtmltopdf. It takes wkhtmltopdf's arguments as PdfFile builds them,
//     [option]... [cover <file>]... <body file> <output file, "-" for standard output>
// Debian's build renders one document per run and ignores header/footer HTML, so each cover and
// the body are rendered on their own and joined in that order with qpdf into the output. The
// header (with a draft's watermark) is rendered for each body page on its own, with the page
// numbers in its query as wkhtmltopdf hands them, and laid over the page (qpdf --overlay); the
// footer is left out (nothing here places it at the foot of the page).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Converter
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            List<string> oOptions = new List<string>();
            List<string> oInputs = new List<string>();

            for (int i = 0; i < args.Length - 2; i++)
            {
                if (args[i] == "cover") oInputs.Add(args[++i]);
                else oOptions.Add(args[i]);
            }
            oInputs.Add(args[args.Length - 2]);

            // As with wkhtmltopdf, covers get no header or footer.
            List<string> oCoverOptions = new List<string>();
            for (int i = 0; i < oOptions.Count; i++)
            {
                if (oOptions[i].StartsWith("--header-") || oOptions[i].StartsWith("--footer-")) i++;
                else oCoverOptions.Add(oOptions[i]);
            }

            string sFolder = Path.Combine(Path.GetTempPath(), "Converter_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            try
            {
                List<string> oParts = new List<string>();
                int iExit = 0;

                for (int i = 0; i < oInputs.Count; i++)
                {
                    string sPart = Path.Combine(sFolder, "Part_" + i + ".pdf");
                    List<string> oArguments = new List<string>(i < oInputs.Count - 1 ? oCoverOptions : oOptions) { oInputs[i], sPart };

                    // wkhtmltopdf may fail on a missing resource and still write the document.
                    iExit = Math.Max(iExit, _Run("wkhtmltopdf", oArguments));
                    if (!File.Exists(sPart)) return Math.Max(iExit, 1);
                    oParts.Add(sPart);
                }

                int iHeader = oOptions.IndexOf("--header-html");
                if (iHeader >= 0)
                {
                    string sBody = oParts[oParts.Count - 1];
                    int iOffset = oParts.Take(oParts.Count - 1).Sum(_Pages);
                    int iPages = _Pages(sBody);
                    string sUrl = new Uri(Path.GetFullPath(oOptions[iHeader + 1])).AbsoluteUri;
                    List<string> oHeaders = new List<string> { "--empty", "--pages" };

                    for (int i = 1; i <= iPages; i++)
                    {
                        string sHeader = Path.Combine(sFolder, "Header_" + i + ".pdf");
                        string sQuery = "?page=" + (iOffset + i) + "&frompage=1&topage=" + (iOffset + iPages) + "&webpage=&section=&subsection=&subsubsection=";
                        List<string> oArguments = new List<string>(oCoverOptions) { "-T", "5", "--no-background", sUrl + sQuery, sHeader };

                        iExit = Math.Max(iExit, _Run("wkhtmltopdf", oArguments));
                        if (!File.Exists(sHeader)) return Math.Max(iExit, 1);
                        oHeaders.AddRange(new[] { sHeader, "1" });
                    }
                    oHeaders.AddRange(new[] { "--", Path.Combine(sFolder, "Headers.pdf") });
                    iExit = Math.Max(iExit, _Run("qpdf", oHeaders));
                    iExit = Math.Max(iExit, _Run("qpdf", new List<string> { sBody, "--overlay", Path.Combine(sFolder, "Headers.pdf"), "--", sBody + ".pdf" }));
                    oParts[oParts.Count - 1] = sBody + ".pdf";
                }

                List<string> oJoin = new List<string> { "--empty", "--pages" };
                oJoin.AddRange(oParts);
                oJoin.Add("--");
                oJoin.Add(args[args.Length - 1]);

                return Math.Max(iExit, _Run("qpdf", oJoin));
            }
            finally
            {
                try { Directory.Delete(sFolder, true); }
                catch { }
            }
        }

        /// <summary>The number of pages of a PDF (qpdf --show-npages).</summary>
        private static int _Pages(string sFile)
        {
            ProcessStartInfo oInfo = new ProcessStartInfo("qpdf", "--show-npages \"" + sFile + "\"");
            oInfo.UseShellExecute = false;
            oInfo.RedirectStandardOutput = true;

            using (Process oProcess = Process.Start(oInfo))
            {
                string sPages = oProcess.StandardOutput.ReadToEnd();
                oProcess.WaitForExit();
                return int.Parse(sPages.Trim());
            }
        }

        /// <summary>
        /// Runs a program with this process's standard output and error, so qpdf writes "-" here.
        /// </summary>
        private static int _Run(string sProgram, List<string> oArguments)
        {
            ProcessStartInfo oInfo = new ProcessStartInfo(sProgram, string.Join(" ", oArguments.Select(s => "\"" + s.Replace("\"", "\\\"") + "\"")));
            oInfo.UseShellExecute = false;
            oInfo.EnvironmentVariables["QT_QPA_PLATFORM"] = "offscreen";

            using (Process oProcess = Process.Start(oInfo))
            {
                oProcess.WaitForExit();
                return oProcess.ExitCode;
            }
        }
    }
}
