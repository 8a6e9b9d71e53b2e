/*
 * Opens SQL Server connections, describes a reader's columns as SqlDbType metadata, and builds
 * text fragments for WHERE clauses. GetFullTextSearchCondition passes a user search string to the
 * nested _FullTextSearch. That class tokenizes the string with a regex into _SearchItem values,
 * then walks them once, joining terms with and/or, tracking parentheses on a stack, and collecting
 * exclusions to append at the end. GetSimpleSearchClause instead splits the string on separators
 * and emits LIKE comparisons joined by or. Both double single quotes in user text before placing
 * it inside SQL literals.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using GALTAVO.Framework.Extensions;

namespace GALTAVO.Framework.DataAccess
{
    public sealed class SqlServer : DataBase
    {
        #region Constructor
        /// <summary>
        /// Private so the static-only class cannot be instantiated.
        /// </summary>
        private SqlServer() { }
        #endregion

        #region Opening Connections
        /// <summary>
        /// The returned connection is already open and belongs to the caller.
        /// </summary>
        public static DbConnection OpenConnection(string sConnection)
        {
            DbConnection oConnection = new SqlConnection(sConnection);
            oConnection.Open();
            return oConnection;
        }

        public static DbConnection OpenConnection(ConnectionStringSettings oConnection)
        { return OpenConnection(oConnection.ConnectionString); }
        #endregion

        #region GetMetaDataTable
        /// <summary>
        /// Column filtering: null oColumns keeps all columns, bIncludeColumns true keeps only the
        /// listed names, and false drops them, with names compared case-insensitively.
        /// </summary>
        public static DataTable GetMetaDataTable(DbDataReader oReader, string sSchemaTableName, string[] oColumns = null, bool bIncludeColumns = false)
        {
            DataTable oSchemaTable  = oReader.GetSchemaTable();
            DataTable oMetaData     = new DataTable(sSchemaTableName);
            oMetaData.Columns.Add("Column",     typeof (string));
            oMetaData.Columns.Add("DataType",   typeof (Type));
            oMetaData.Columns.Add("SqlType",    typeof (SqlDbType));
            oMetaData.Columns.Add("Size",       typeof (int));
            oMetaData.Columns.Add("Precision",  typeof (byte));
            oMetaData.Columns.Add("Scale",      typeof (byte));
            foreach (DataRow oColumn in oSchemaTable.Rows)
            {
                string sColumn = oColumn["ColumnName"].AsString();
                if (sColumn.IsEmpty()) { continue; }

                bool bMatch = false;
                if (oColumns != null)
                {
                    foreach (string sDboField in oColumns)
                    { bMatch = sDboField.Equals(sColumn, StringComparison.OrdinalIgnoreCase); if (bMatch) { break; } }
                    if (bIncludeColumns && !bMatch || !bIncludeColumns && bMatch) { continue; }
                }

                string      sSqlType;
                // DataTypeName is parsed case-insensitively into SqlDbType, e.g. nvarchar gives
                // NVarChar. numeric has no enum member of that name, so it maps to Decimal, and
                // any other unknown name falls back to Variant.
                SqlDbType   eSqlType    = Enum.TryParse((sSqlType = oColumn["DataTypeName"].AsString()), true, out eSqlType)
                                            ? eSqlType : sSqlType.Equals("numeric", StringComparison.OrdinalIgnoreCase) ? SqlDbType.Decimal : SqlDbType.Variant;

                DataRow     oRow        = oMetaData.NewRow();
                oRow["Column"]          = sColumn;
                oRow["DataType"]        = (Type)oColumn["DataType"];
                oRow["SqlType"]         = eSqlType;
                oRow["Size"]            = Convert.ToInt32(oColumn["ColumnSize"]);
                oRow["Precision"]       = Convert.ToByte(oColumn["NumericPrecision"]);
                oRow["Scale"]           = Convert.ToByte(oColumn["NumericScale"]);
                oMetaData.Rows.Add(oRow);
            }
            return oMetaData;
        }
        #endregion

        #region Simple Search Conditions
        /// <summary>
        /// Parses a free-text search string once, in the constructor, and exposes the resulting
        /// full-text condition through Query; the parse state lives in fields, so each instance
        /// serves a single string.
        /// </summary>
        private class _FullTextSearch
        {
            #region Fields
            public string Query { get { return _Query; } }
            /// Main variables
            private string _SearchString    = "";
            private string _Query           = "";
            #endregion

            #region Construction
            public _FullTextSearch(string sSearchString, bool bUseInflection, bool bUseThesaurus)
            {
                _SearchString           = sSearchString;
                _UseInflection          = bUseInflection;
                _UseThesaurus           = bUseThesaurus;
                _ParseSearchString();
                _GenerateSqlQuery();
            }
            #endregion

            #region Parse Search String
            /// <summary>
            /// _OpenGroups counts '(' not yet closed while tokenizing. _HasTerm, _HasGlue and
            /// _AddOr steer the generator: whether an included term has been written, whether a
            /// joiner is already in place after it, and whether the next joiner should be or.
            /// </summary>
            private List<_SearchItem>   _Tokens;
            private int                 _OpenGroups;
            private bool                _HasGlue;
            private bool                _HasTerm;
            private bool                _AddOr;
            private bool                _UseInflection;
            private bool                _UseThesaurus;

            private void _ParseSearchString()
            {
                /// "mi"*-randi? or (never and special *) +sweet "hmm"
                ///        - Exclude result
                ///          + Exact match result
                ///            "hmm" - Exact match phrase
                ///          (or) - Group bound
               _Tokens      = new List<_SearchItem>();
               _OpenGroups  = 0;
               _HasGlue     = false;
               _HasTerm     = false;
               _AddOr       = false;

               /// Tokens
               string sThesaurusPrefix = _UseThesaurus ? @"\~" : "";
               // A token is a parenthesis, or an optional -, + (and ~ when the thesaurus is on)
               // prefix followed by a quoted phrase or by a run free of prefixes, *, spaces and
               // parentheses, optionally ending in one *. Trailing spaces are matched and trimmed
               // later. Characters fitting none of these, such as a lone *, fall between matches
               // and are dropped; "mi*-randi" yields "mi*" and "-randi".
               string sPattern  = @"([\(\)]|[\-\+" + sThesaurusPrefix + @"]?(""[^""]+""|[^\-\+" + sThesaurusPrefix + @"\*\s\)\(]+[\*]?))\s*";
               MatchCollection oMatches
                               = Regex.Matches(_SearchString, sPattern, RegexOptions.Compiled);
               // Matches are classified in order. Afterwards one synthetic ')' is added per
               // unclosed '('; each is accepted and decrements _OpenGroups, so the loop ends with
               // every group balanced.
               foreach (Match oMatch in oMatches)
               { _Tokens.Add(_GetSearchItem(oMatch.Groups[0].Value)); }
               /// Close any groups left open
               while (_OpenGroups > 0)
               { _Tokens.Add(_GetSearchItem(")")); }
            }

            /// <summary>
            /// Walks the tokens once. Included terms go to oQuery, with an and/or joiner before
            /// every term after the first. Excluded terms go to oExcludes as " and not ..." and are
            /// appended after everything, outside any group. Example with inflection off: cat or
            /// dog -bird gives "cat" or "dog" and not "bird".
            /// </summary>
            private void _GenerateSqlQuery()
            {
                StringBuilder   oQuery = new StringBuilder();
                StringBuilder   oExcludes = new StringBuilder();
                // Each open group saves the builder length and the _HasGlue and _AddOr flags, so
                // an empty group can be rolled back.
                Stack<Tuple<int, bool, bool>> oGroups = new Stack<Tuple<int, bool, bool>>();
                foreach (_SearchItem oToken in _Tokens)
                {
                    if (oToken.Ignore)      { continue; }
                    // An or before any included term has nothing to join to and is dropped.
                    if (oToken.IsOr && !_HasTerm) { continue; }
                    // The joiner is written before the parenthesis, so a (b c) gives "a" and ( "b"
                    // and "c" ).
                    if (oToken.IsGroupStart)
                    { oGroups.Push(Tuple.Create(oQuery.Length, _HasGlue, _AddOr)); _AddGlue(oQuery); oQuery.Append(" ("); }
                    else if (oToken.IsGroupEnd)
                    {
                        Tuple<int, bool, bool> oGroup = oGroups.Pop();
                        // A group with nothing written inside, because all its tokens were ignored
                        // or excluded, is removed together with the joiner written before it, and
                        // the saved flags are restored.
                        if (oQuery.ToString().EndsWith(" ("))
                        { oQuery.Length = oGroup.Item1; _HasGlue = oGroup.Item2; _AddOr = oGroup.Item3; }
                        else { oQuery.Append(" )"); }
                    }
                    else if (oToken.IsOr)
                    { _AddOr = true; }
                    else
                    {
                        // Double quotes are doubled for the quoted full-text term, and single
                        // quotes are doubled for the SQL literal text.
                        string sTerm = oToken.Term.Replace(@"""", @"""""");
                        sTerm = sTerm.Replace(@"'", @"''");
                        // Exact tokens (+, - and phrases) become a quoted term, and so do plain
                        // terms when inflection is off. Otherwise the term goes into formsof, as
                        // inflectional for plain terms and thesaurus for ~ terms, with each *
                        // written as [*].
                        string sCondition   = oToken.UseExact || oToken.UseInflectional && !_UseInflection
                                                ? " " + @"""" + sTerm + @""""
                                                : " formsof( "
                                                        + (oToken.UseInflectional ? "inflectional" : "thesaurus")
                                                        + @", """ + sTerm.Replace("*", "[*]") + @""" )";
                        if (oToken.Exclude) 
                        { oExcludes.Append(" and not"); oExcludes.Append(sCondition); }
                        else
                        {
                            _AddGlue(oQuery);
                            oQuery.Append(sCondition);
                            // Clearing _HasGlue after a term makes the next included term or group
                            // add a joiner.
                            _HasTerm = true; _HasGlue = false;
                        }
                        // A pending or is consumed by the next term even if it is excluded, so a
                        // or -b c gives "a" and "c" plus the exclusion.
                        _AddOr = false;
                    }
                }
                // With no included term the condition is empty, even if exclusions were collected.
                _Query = !_HasTerm ? "" : oQuery.ToString() + oExcludes.ToString();
            }

            /// <summary>
            /// Flags describing one token as built by _GetSearchItem; a default instance has every
            /// flag false and a null Term.
            /// </summary>
            private struct _SearchItem
            {
                public string   Term;
                public bool     IsPhrase;   public bool IsGroupStart;  public bool IsGroupEnd;
                public bool     IsOperator; public bool IsAnd;          public bool IsOr;
                public bool     UseInflectional;    public bool UseThesaurus;
                public bool     UseExact;           public bool Exclude;
                public bool     Ignore;
            }

            /// <summary>
            /// Classifies one token and updates _OpenGroups. Prefix - means exclude and implies
            /// exact, + means exact, and ~ means thesaurus only when that option is on. A quoted
            /// phrase is exact, with its quotes stripped.
            /// </summary>
            private _SearchItem _GetSearchItem(string sTerm)
            {
                _SearchItem oItem = default(_SearchItem);

                sTerm                   = sTerm.Trim();
                oItem.IsGroupStart      = sTerm.Equals("(");
                oItem.IsGroupEnd        = sTerm.Equals(")");
                if (oItem.IsGroupStart || oItem.IsGroupEnd)
                {
                    oItem.IsOperator    = true;
                    // A ')' with no open group is marked ignored and leaves the count unchanged,
                    // so stray closers cannot drive it negative.
                    oItem.Ignore        = oItem.IsGroupEnd && _OpenGroups <= 0;
                    _OpenGroups        += oItem.IsGroupStart ? 1 : 0;
                    _OpenGroups        -= oItem.IsGroupEnd && !oItem.Ignore ? 1 : 0;
                    return  oItem;
                }

                oItem.Exclude           = sTerm.StartsWith("-");
                oItem.UseExact          = sTerm.StartsWith("+") || oItem.Exclude;
                oItem.UseThesaurus      = _UseThesaurus && sTerm.StartsWith("~");
                bool    bRequirement    = oItem.Exclude || oItem.UseExact || oItem.UseThesaurus;
                // Only one prefix character is removed, matching the regex, which allows at most
                // one.
                if (bRequirement)       { sTerm = sTerm.Substring(1); }
                if (sTerm.Length > 1 && sTerm.StartsWith("\"") && sTerm.EndsWith("\""))
                {
                    oItem.IsPhrase      = true;
                    oItem.UseExact      = true;
                    sTerm               = sTerm.Substring(1, sTerm.Length - 2);
                }

                if (!oItem.IsPhrase)
                {
                    oItem.IsOr          = sTerm.Equals("or",  StringComparison.OrdinalIgnoreCase);
                    oItem.IsAnd         = sTerm.Equals("and", StringComparison.OrdinalIgnoreCase);
                    oItem.IsOperator    = oItem.IsOr || oItem.IsAnd;
                    // and is always ignored because the generator joins with and by default; or is
                    // ignored only when it carries a prefix, e.g. +or. A quoted "or" is a phrase,
                    // not an operator.
                    oItem.Ignore        = bRequirement && oItem.IsOr ||  oItem.IsAnd;
                }

                oItem.Term              = sTerm;
                // Only unprefixed, unquoted, non-operator terms are inflectional.
                oItem.UseInflectional   = !oItem.UseExact && !oItem.UseThesaurus && !oItem.IsOperator;
                // Terms shorter than two characters are dropped, e.g. x, +x or the phrase "a".
                oItem.Ignore            = oItem.Ignore || oItem.Term.Length < 2;

                return oItem;
            }
            #endregion

            #region Generating Query String
            /// <summary>
            /// Writes an and/or joiner only after some included term and only once per gap between
            /// terms; choosing or uses up the pending or.
            /// </summary>
            private void _AddGlue(StringBuilder oQuery)
            {
                if (!_HasTerm || _HasGlue) { return; }

                oQuery.Append(_AddOr ? " or" : " and");
                _HasGlue = true; _AddOr = false;
            }
            #endregion
        }

        /// <summary>
        /// Returns the condition with a leading space, or an empty string when no included term
        /// survives parsing.
        /// </summary>
        public static string GetFullTextSearchCondition(string sSearchString, bool bUseInflection = false, bool bUseThesaurus = false)
        { return new _FullTextSearch(sSearchString.IfNull(""), bUseInflection, bUseThesaurus).Query; }

        /// <summary>
        /// Splits on comma, semicolon and pipe, escapes each part for LIKE, and joins the
        /// comparisons with or inside " and ( ... )", ready to append to an existing WHERE clause.
        /// Example with column Name: "ab_c, x" gives " and ( Name like '%ab[_]c%' or Name like
        /// '%x%' )".
        /// </summary>
        public static string GetSimpleSearchClause(string sSearchString, string sColumnName = @"*", bool bAutoContains = true)
        {
            string[]        sSubStrings = sSearchString.IfNull("").Split(new char[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder   oBuilder    = new StringBuilder();
            // Each part is trimmed and escaped: single quotes are doubled, and [ is bracketed
            // before _ and % are, so the brackets added for those are not escaped again. With
            // bAutoContains the part is then wrapped in *, and every run of * becomes one %.
            foreach (string sSub in sSubStrings)
            {
                // Trimmed substring
                string sCheckedStr  = sSub.Trim().Replace("'", "''").Replace("[", "[[]").Replace("_", "[_]").Replace("%", "[%]");
                // Starts and ends with the wildcard '*'?
                sCheckedStr         = bAutoContains ? "*" + sCheckedStr + "*" : sCheckedStr;
                // Replace occurrences of '*' with '%' and merge consecutive occurrences
                sCheckedStr         = Regex.Replace(sCheckedStr, @"[*]+", @"%");
                // A part that is empty or reduces to a lone %, such as a blank entry, is skipped,
                // since LIKE '%' would match every non-null value.
                if (!sCheckedStr.IsEmpty() && !sCheckedStr.Equals("%"))
                {
                    if (oBuilder.Length > 0) { oBuilder.Append(" or "); }
                    oBuilder.Append(sColumnName);
                    oBuilder.Append(" like '");
                    oBuilder.Append(sCheckedStr);
                    oBuilder.Append("'");
                }
            }
            // No usable parts gives an empty string rather than an empty parenthesis.
            return oBuilder.Length == 0 ? "" : " and ( " + oBuilder.ToString() + " )";
        }
        #endregion
    }
}
