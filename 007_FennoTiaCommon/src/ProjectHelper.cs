/*
 * Builds project names from property values in a chosen order. GetNamingOrder turns a
 * pipe-delimited list of tile ids into Properties, and GetNamingOrderDefault substitutes a fixed
 * order when that list is null or empty. GetName walks the order, looks each property up in a
 * value dictionary and joins the non-empty values. The name type decides which properties are
 * hidden, quoted or reformatted, and GetPropertyArray splits multi-value text such as several
 * client names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALTAVO.Framework.Extensions;

namespace FennoTia.Common
{
    public static class ProjectHelper
    {
        #region Enum Types

        public enum NameTypes
        {
            FileName = 0,
            ScreenTitle = 1,
            PublishTitle = 2
        }

        #endregion

        #region Instance & Construct Methods

        /// <summary>
        /// Returned by GetName when nothing is appended. It is public and writable, so changing it
        /// affects every later call.
        /// </summary>
        public static string DefaultProjectName = "Untitled Project";
        /// <summary>
        /// Applied to inspection dates that parse; under a US culture "3/15/2021" becomes "Mar 15,
        /// 2021".
        /// </summary>
        private static string _DefaultDateFormat = "MMM dd, yyyy";

        #endregion

        #region Properties

        #endregion

        #region Public Methods

        /// <summary>
        /// Converts the specified pipe delimited property ids to a list of properties.
        /// </summary>
        public static List<Properties> GetNamingOrder(string sPipeDelimitedPropertyIds)
        {
            List<Properties> oPropertyList = new List<Properties>();
            // For "100| 106||abc|999" the split gives "100", " 106", "abc" and "999". int.Parse
            // accepts the surrounding space and "abc" is skipped, while 999 is kept although no
            // member has that value. Duplicates are kept too.
            string[] oArray = (sPipeDelimitedPropertyIds ?? "").Trim().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            int iTileId;
            Properties eProperty;

            foreach (string sTileId in oArray)
            {
                //Convert tile id number into property enum type.
                try
                {
                    iTileId = int.Parse(sTileId);
                    eProperty = (Properties)Enum.ToObject(typeof(Properties), iTileId);
                }
                catch
                {
                    continue;
                }

                //Add to collection.
                oPropertyList.Add(eProperty);
            }

            return oPropertyList;
        }

        /// <summary>
        /// Ensures that a default property listing is used if the specified
        /// property list is null or empty.
        /// </summary>
        public static List<Properties> GetNamingOrderDefault(List<Properties> oPropertyList)
        {
            // A non-empty list is returned as the same instance, not a copy.
            if (!oPropertyList.IsNull() && oPropertyList.Count > 0)
            {
                return oPropertyList;
            }

            oPropertyList = new List<Properties>();
            oPropertyList.Add(Properties.ClientName);
            oPropertyList.Add(Properties.ProductYear);
            oPropertyList.Add(Properties.ProductManufacturer);
            oPropertyList.Add(Properties.ProductModel);
            oPropertyList.Add(Properties.ProductStyle);
            oPropertyList.Add(Properties.ProductDesignation);

            return oPropertyList;
        }

        public static string GetName(Dictionary<Properties, string> oPropertyValues, List<Properties> oPropertyList, NameTypes oNameType)
        {
            StringBuilder oNameValue = new StringBuilder();
            string[] oCollection;
            string sValue;
            string sDelimiter = " ";
            // Set after a client name or inspection date is handled, so the value after it is also
            // joined with " - ".
            bool bDoubleDelimiter = false;

            foreach (Properties eProperty in oPropertyList)
            {
                sValue = (oPropertyValues.ContainsKey(eProperty) ? oPropertyValues[eProperty] : "").IfNull("").Trim();
                // The " - " carries over only into the next property. If that property has no
                // value, the flag is cleared anyway and later values go back to a single space.
                sDelimiter = bDoubleDelimiter ? sDelimiter : " ";
                bDoubleDelimiter = false;

                if (!sValue.IsEmpty())
                {
                    // process overrides
                    if (eProperty == Properties.ClientName)
                    {
                        // hide client name from titles
                        if (oNameType != NameTypes.FileName)
                        {
                            // In ScreenTitle and PublishTitle the client is skipped before any
                            // delimiter changes, so it leaves no trace in the name.
                            continue;
                        }

                        // get primary client
                        oCollection = ProjectHelper.GetPropertyArray(sValue);
                        sValue = oCollection.Length < 1 ? "" : oCollection[0].Trim();
                        // "Acme" stays "Acme", while "Acme|Beta" or two lines of names becomes
                        // "Multiple Clients".
                        sValue = oCollection.Length > 1 ? "Multiple Clients" : sValue;

                        // name file for primary client
                        sDelimiter = " - ";
                        bDoubleDelimiter = true;
                    }
                    else if (eProperty == Properties.InspectionDate)
                    {
                        // hide inspection date from titles
                        if (oNameType != NameTypes.FileName)
                        {
                            continue;
                        }

                        // standardize date format
                        try
                        {
                            // DateTime.Parse uses the current culture. A value it rejects keeps
                            // its text, with each "/" turned into "-".
                            sValue = DateTime.Parse(sValue).ToString(_DefaultDateFormat);
                        }
                        catch
                        {
                            sValue = sValue.Replace("/", "-");
                        }

                        sDelimiter = " - ";
                        bDoubleDelimiter = true;
                    }
                    else if (eProperty == Properties.ProductDesignation)
                    {
                        // hide product designation from publish title
                        if (oNameType == ProjectHelper.NameTypes.PublishTitle)
                        {
                            continue;
                        }

                        // quote product designation in report screen title
                        if (oNameType == NameTypes.ScreenTitle)
                        {
                            // Only ScreenTitle quotes the designation; FileName keeps the plain
                            // value.
                            sValue = GetQuotedDesignation(sValue);
                        }
                    }

                    //append the next value
                    if (oNameValue.Length > 0)
                    {
                        oNameValue.Append(sDelimiter);
                    }
                    oNameValue.Append(sValue);
                }
            }

            //return result or a default
            if (oNameValue.Length == 0)
            {
                return DefaultProjectName;
            }
            else
            {
                return oNameValue.ToString();
            }
        }

        /// <summary>
        /// Gets the specified designation enclosed by quotation marks.
        /// </summary>
        public static string GetQuotedDesignation(string sDesignation)
        {
            // Null or whitespace gives an empty string, while " X1 " gives X1 wrapped in double
            // quotes.
            sDesignation = (sDesignation ?? "").Trim();
            if (!sDesignation.IsEmpty())
            {
                return "\"" + sDesignation + "\"";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns a string array of the specified multi-line text property.
        /// </summary>
        public static string[] GetPropertyArray(string sInput)
        {
            // Carriage returns become line feeds, so "Acme\r\nBeta; Gamma|" splits on newline,
            // pipe and semicolon into Acme, Beta and Gamma. Empty and space-only pieces are
            // dropped.
            string sData = (sInput.IfNull("")).Trim().Replace("\r", "\n");
            string[] oCollection = sData.Split(new char[] { '\n', '|', ';' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> oResult = new List<string>();
            string sValue;

            for (int iIndex = 0; iIndex < oCollection.Length; iIndex++)
            {
                sValue = (oCollection[iIndex]).Trim();
                if (!sValue.IsEmpty())
                {
                    oResult.Add(sValue);
                }
            }
            return oResult.ToArray();
        }

        #endregion

        #region Private Methods

        #endregion
    }
}
