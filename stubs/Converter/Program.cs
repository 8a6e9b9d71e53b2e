// Converter: a stand-in for the report converter that PdfFile (009) runs as ~/bin/Converter.exe,
// handing on to Debian's wkhtmltopdf. It takes wkhtmltopdf's arguments as PdfFile builds them,
//     [option]... [cover <file>]... <body file> <output file, "-" for standard output>
// Debian's build renders one document per run and ignores header/footer HTML, so each cover and
// the body are rendered on their own and joined in that order with qpdf into the output.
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
