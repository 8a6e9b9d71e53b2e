using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace GALTAVO.Framework.Extensions
{
    public static class StringHelper
    {
        /// <summary>
        /// Only the exact empty string counts; null gives false, and whitespace such as " " is not
        /// empty.
        /// </summary>
        public static bool IsEmpty(this string sInput)
        {
            return (sInput != null && sInput.Equals(""));
        }

        /// <summary>
        /// Sends the input through IfNull("") first, so that IsEmpty runs on a string rather than
        /// on null.
        /// </summary>
        public static bool IsNullOrEmpty(this string sInput)
        {
            return (sInput.IfNull("").IsEmpty());
        }

        public static string IfNull(this string sInput, string sReplacementValue = "")
        {
            return sInput.AsString(sReplacementValue);
        }

        /// <summary>
        /// Because IsEmpty is false for null, a null input is returned unchanged here;
        /// IfNullOrEmpty also covers that case.
        /// </summary>
        public static string IfEmpty(this string sInput, string sReplacementValue)
        {
            return (!sInput.IsEmpty()) ? sInput : sReplacementValue;
        }

        public static string IfNullOrEmpty(this string sInput, string sReplacementValue)
        {
            return (sInput.IfNull("").IfEmpty(sReplacementValue));
        }

        /// <summary>
        /// Only the first character is tested against the five vowels, in either case: "apple"
        /// gives "an", and "Banana" with bCapitalize gives "A".
        /// </summary>
        public static string GetDeterminer(this string sInput, bool bCapitalize = false)
        {
            string sDeterminer = (bCapitalize) ? "A" : "a"; // determiner

            // vowel "check" | add postfix for vowel, "n"
            sDeterminer += (Regex.IsMatch(sInput, "^[aeiouAEIOU]", RegexOptions.Compiled)) ? "n" : "";

            return sDeterminer;
        }

        public static string Capitalize(this string sInput)
        {
            // Each run of word characters is rewritten on its own, so "hELLO wORLD" becomes "Hello
            // World" and "o'neil" becomes "O'Neil".
            return Regex.Replace(sInput.IfNull(""), @"\w+", _Capitalize, RegexOptions.Compiled);
        }

        /// <summary>
        /// A space goes before any capital that follows a lowercase letter, and before any capital
        /// that is followed by one. Example: "XMLParser" becomes "XML Parser". With the flag set,
        /// digits count as capitals, so "Page2Title" becomes "Page 2 Title".
        /// </summary>
        public static string SeparateWords(this string sInput, bool bTreatNumbersAsCapitals = false)
        {
            string sNumbers = (bTreatNumbersAsCapitals) ? "0-9" : "";

            // add spaces between words:
            // - break word when followed by capital and when captial or capital followed by lower case
            string sPattern = @"((?<=[a-z])[A-Z"+ sNumbers + @"]|[A-Z"+ sNumbers + @"](?=[a-z]))";

            // TrimStart removes the space that a leading capital would otherwise get, as in " My
            // Name".
            return Regex.Replace(sInput, sPattern, " $1", RegexOptions.Compiled).TrimStart();
        }

        public static string ToScript(this string sInput)
        {
            if (sInput.IsNullOrEmpty())
                return "";

            // Backslashes must be doubled first; otherwise the backslashes added by the later
            // replacements would be doubled as well.
            sInput = sInput.Replace(@"\", @"\\");
            sInput = sInput.Replace("\r\n", @"\r\n");
            sInput = sInput.Replace("\r", @"\r");
            sInput = sInput.Replace("\n", @"\n");
            sInput = sInput.Replace("\t", @"\t");
            // Only single quotes are escaped, so the result fits inside a single-quoted literal;
            // double quotes are left as they are.
            sInput = sInput.Replace("'", @"\'");

            return sInput;
        }

        public static string ToHtml(this string sInput, bool bBlockFormat = false, bool bMakeNonBreakSpaceWhenEmpty = false)
        {
            if (sInput.IsNullOrEmpty())
                return "";

            // Encoding happens before the line breaks are turned into <br>, so those tags are not
            // escaped.
            sInput = System.Web.HttpUtility.HtmlEncode(sInput);

            sInput = (bMakeNonBreakSpaceWhenEmpty) ? sInput.IfEmpty("&nbsp;") : sInput;

            if (!bBlockFormat)
                return sInput;

            sInput = sInput.Replace("\r\n", "<br>");
            sInput = sInput.Replace("\r", "<br>");
            sInput = sInput.Replace("\n", "<br>");
            // A tab becomes five spaces. The next replacement then turns these into " &nbsp;
            // &nbsp; ".
            sInput = sInput.Replace("\t", "     ");
            // Example: four spaces become " &nbsp; &nbsp;", which keeps the run of spaces visible
            // in HTML.
            sInput = sInput.Replace("  ", " &nbsp;");

            return sInput;
        }

        public static string AsUrl(this string sInput)
        {
            return System.Web.HttpUtility.UrlEncode(sInput);
        }

        public static string ToUrl(this string sPath, string sQuery = null)
        {
            // sanitize querystring
            sQuery = sQuery.IfNull("").TrimStart('?').TrimStart('&');

            // add ampersand to querystring
            sQuery = (sQuery.IsEmpty()) ? "" : ("&" + sQuery);

            // The s parameter is the current time formatted without padding, so the URL changes
            // from call to call. Example: ToUrl("page", "?a=1") gives "page?s=<time>&a=1".
            return $"{sPath.IfNull("")}?s={DateTime.Now.ToString("MdHmsf")}{sQuery}";
        }

        /// <summary>
        /// A leading "?" is optional. Matching on the name ignores case.
        /// </summary>
        public static string RemoveParameter(this string sQuery, string sParameter)
        {
            sQuery = sQuery.IfNull("").Trim();
            sParameter = sParameter.IfNull("").Trim();

            if (sQuery.IsEmpty() || sParameter.IsEmpty())
                return sQuery;

            sQuery = sQuery.StartsWith("?") ? sQuery.Substring(1) : sQuery;
            string sHash = "";

            int iHashLocation = sQuery.IndexOf("#");
            // A "#" at index 0 is not split off and stays part of the query.
            if (iHashLocation > 0)
            {
                sHash = sQuery.Substring(iHashLocation);
                sQuery = sQuery.Substring(0, iHashLocation);
            }

            StringBuilder oQueryResults = new StringBuilder();

            // Every pair whose name matches is dropped, including duplicates. The first pair that
            // is kept gets "?" and the rest get "&". Example: "?a=1&b=2#top" without "A" gives
            // "?b=2#top". If every pair is dropped, only the hash is returned.
            foreach (string sParameters in sQuery.Split('&'))
            {
                string[] oparameterParts = sParameters.Split('=');

                if (!oparameterParts[0].Equals(sParameter, StringComparison.OrdinalIgnoreCase))
                {
                    oQueryResults.Append((oQueryResults.Length == 0) ? "?" : "&");
                    oQueryResults.Append(sParameters);
                }
            }

            return oQueryResults.Append(sHash).ToString();
        }

        /// <summary>
        /// Example: " //a//b/ " with both flags set becomes "/a/b/".
        /// </summary>
        public static string ToPath(this string sInput, bool bIncludeLeadingSlash = false, bool bIncludeTrailingSlash = false, char cSeparator = '/')
        {
            // get value if it's not null
            sInput = sInput.IfNull("").Trim().Trim(cSeparator).Trim();

            // Input made only of whitespace and separators ends up empty, and an empty result gets
            // no leading or trailing separator.
            if (sInput.IsEmpty())
                return sInput;

            string sSeparator = cSeparator.ToString();

            // Escaping lets separators such as '.' or '\\' be matched literally; the "+" collapses
            // any run of them into a single separator.
            string sPattern = Regex.Escape(sSeparator) + "+";

            // leading and trailing characters
            string sLeading = (bIncludeLeadingSlash) ? sSeparator : "";
            string sTraling = (bIncludeTrailingSlash) ? sSeparator : "";

            string sFullPath = sLeading + sInput + sTraling;

            // don't allow double forwards slashes
            return Regex.Replace(sFullPath, sPattern, sSeparator, RegexOptions.Compiled);
        }

        public static string ToPhoneNumber(this string sInput)
        {
            string[] sPhoneParts = sInput.ToPhoneNumberArray();

            string sPhoneNumber = sInput;

            // The first part is non-empty only when the input is exactly ten characters long, as
            // in "5551234567" becoming "(555) 123-4567". Any other input is returned as given, and
            // characters are not checked to be digits.
            if (!sPhoneParts[0].IsEmpty())
            {
                sPhoneNumber = "(" + sPhoneParts[0] + ") " + sPhoneParts[1] + "-" + sPhoneParts[2];
            }

            return sPhoneNumber;
        }

        public static string[] ToPhoneNumberArray(this string sInput)
        {
            string[] oPhoneParts = new string[] { "", "", "" };

            sInput = sInput.IfNull("");

            if (sInput.Length == 10)
            {
                oPhoneParts[0] = sInput.Substring(0, 3);
                oPhoneParts[1] = sInput.Substring(3, 3);
                oPhoneParts[2] = sInput.Substring(6);
            }

            return oPhoneParts;
        }

        public static string ToZipCode(this string sInput)
        {
            string[] sZipParts = sInput.ToZipCodeArray();

            string sZipCode = sInput;

            // The second part is set only for nine-character input, as in "123456789" becoming
            // "12345-6789"; other input is returned as given.
            if (!sZipParts[1].IsEmpty())
            {
                sZipCode = sZipParts[0] + "-" + sZipParts[1];
            }

            return sZipCode;
        }

        public static string[] ToZipCodeArray(this string sInput)
        {
            sInput = sInput.IfNull("");

            string[] oZipParts = new string[] { sInput, "" };

            if (sInput.Length == 9)
            {
                oZipParts[0] = sInput.Substring(0, 5);
                oZipParts[1] = sInput.Substring(5, 4);
            }

            return oZipParts;
        }

        public static bool IsNumeric(this string sInput)
        {
            double fNumber;
            return double.TryParse(sInput.IfNull(""), out fNumber);
        }

        public static double ToDouble(this string sInput, double fReplacementValue = double.NaN)
        {
            double fResult;
            // The parse uses the current culture. NaN is the default fallback, so the caller can
            // test for failure with double.IsNaN.
            fResult = double.TryParse(sInput.IfNull(""), out fResult) ? fResult : fReplacementValue;

            return fResult;
        }

        public static long ToLong(this string sInput, long iReplacementValue)
        {
            // The cast truncates toward zero, so "3.9" gives 3 and "-2.5" gives -2; the
            // replacement value also passes through double.
            return (long)sInput.ToDouble(iReplacementValue);
        }
        public static int ToInteger(this string sInput, int iReplacementValue = -1)
        {
            return (int)sInput.ToDouble(iReplacementValue);
        }

        public static bool ToBoolean(this string sInput, bool bDefaultValue = false)
        {
            // Trimming and lowercasing first make " YES " match "yes". Text outside the six listed
            // values returns bDefaultValue.
            sInput = sInput.IfNull("").Trim().ToLower();

            switch (sInput)
            {
                case "1":
                case "yes":
                case "true":
                    return true;

                case "0":
                case "no":
                case "false":
                    return false;
            };

            return bDefaultValue;
        }

        public static bool IsDate(this string sInput)
        {
            DateTime dTempDate;
            // Parsing follows the current culture, so the same text may pass or fail depending on
            // the culture.
            return DateTime.TryParse(sInput.IfNull(""), out dTempDate);
        }

        public static DateTime ToDate(this string sInput, DateTime dReplacementValue)
        {
            DateTime dResult;
            return DateTime.TryParse(sInput.IfNull(""), out dResult) ? dResult : dReplacementValue;
        }

        /// <summary>
        /// Serves as the MatchEvaluator for Capitalize, passing each matched word to the string
        /// overload.
        /// </summary>
        private static string _Capitalize(Match oResult)
        {
            return _Capitalize(oResult.ToString());
        }

        private static string _Capitalize(string sInput)
        {
            sInput = sInput.IfNull("").ToLower();

            // The whole word has already been lowercased, so only its first character ends up in
            // upper case.
            return (sInput.IsEmpty()) ? "" : (char.ToUpper(sInput[0]) + sInput.Substring(1, sInput.Length - 1));
        }
    }
}
