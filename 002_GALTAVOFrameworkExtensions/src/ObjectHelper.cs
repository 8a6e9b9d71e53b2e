/*
 * Extension methods that read a value held as object, returning it when it already has the
 * requested type and a caller-supplied fallback otherwise. Nothing is converted, because the type
 * tests are exact: a boxed int passed to AsLong or AsDouble yields the fallback. AsString and
 * IsNull are the shared null checks. StringHelper builds its string fallbacks on AsString, and
 * ToDBNull in turn relies on StringHelper.IsEmpty.
 */
using System;

namespace GALTAVO.Framework.Extensions
{
    public static class ObjectHelper
    {
        public static string AsString(this object oInput, string sReplacementValue = "")
        {
            if (!IsNull(oInput))
            {
                return oInput.ToString();
            }
            return sReplacementValue;
        }

        public static bool AsBoolean(this object oInput, bool bDefaultValue = false)
        {
            return (oInput is bool) ? ((bool)oInput) : bDefaultValue;
        }

        public static int AsInteger(this object oInput, int iDefaulValue)
        {
            return (oInput is int) ? ((int)oInput) : iDefaulValue;
        }

        public static long AsLong(this object oInput, long iDefaulValue)
        {
            return (oInput is long) ? ((long)oInput) : iDefaulValue;
        }

        public static double AsDouble(this object oInput, double fDefaulValue)
        {
            return (oInput is double) ? ((double)oInput) : fDefaulValue;
        }

        public static DateTime AsDate(this object oInput, DateTime dDefaulValue)
        {
            return (oInput is DateTime) ? ((DateTime)oInput) : dDefaulValue;
        }

        public static bool IsNull(this object oInput)
        {
            return oInput == null;
        }

        public static object IfNull(this object oInput, object oReplacementValue)
        {
            return IsNull(oInput) ? oReplacementValue : oInput;
        }

        public static object ToDBNull(this object oInput)
        {
            // Null and any value whose text is "" become DBNull.Value. Anything else, including
            // whitespace, is returned unchanged.
            return !oInput.AsString("").IsEmpty() ? oInput : DBNull.Value;
        }

        public static DateTime? ToNullableDate(this object oInput)
        {
            bool bIsDate = (oInput is DateTime);
            // A boxed DateTime also passes this test, since a nullable is boxed as its underlying
            // value. So any DateTime returns here, and null or any other type falls through to
            // null.
            bool bIsNullableDate = (oInput is DateTime?);

            if (bIsNullableDate)
            {
                return (DateTime?)oInput;
            }

            return !IsNull(oInput) && bIsDate ? (DateTime?)oInput : null;
        }

        public static DateTimeOffset? ToNullableDateOffset(this object oInput)
        {
            bool bIsDate = (oInput is DateTimeOffset);
            bool bIsNullableDate = (oInput is DateTimeOffset?);

            if (bIsNullableDate)
            {
                return (DateTimeOffset?)oInput;
            }

            return !IsNull(oInput) && bIsDate ? (DateTimeOffset?)oInput : null;
        }
    }
}
