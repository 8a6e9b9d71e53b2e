/*
 * Renders one project's report as trees of HTML controls, either for on-screen editing or for PDF
 * export, and can stream the export as a PDF. All rendering happens in the constructor, which
 * opens the operator's connection and then appends, in order, the cover page, title page, main
 * report, optional findings appendix, optional summary and photo appendix, before closing the
 * connection. Each pass walks rows from a stored procedure as PublishNode objects. Three stacks of
 * Div elements (cover, title, body) hold the element being filled: _ContainerStart pushes,
 * _ContainerEnd pops and attaches to the parent, and _OpenContainers counts what is open under
 * each key. Values pass through placeholder substitution before they are added. PDF renders each
 * finished tree to an HTML document with stylesheet links, hands the parts to PdfFile and streams
 * the result through Export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
//
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.IO;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.Extensions;

namespace FennoTia.WebApps
{
    /// <summary>
    /// One instance renders one project; once construction finishes, Body, Cover and Title hold the
    /// finished trees, and PDF reads them through _GetCoverHtml, _GetTitleHtml and _GetBodyHtml.
    /// </summary>
    public class Publisher
    {
        private Operator _Operator;
        /// <summary>
        /// Rows of the current pass; each _OpenNodeReader call replaces it, and the pass that
        /// opened it closes it through DataBase.CloseDataReader.
        /// </summary>
        private DbDataReader _NodeReader;
        /// <summary>
        /// Root Div elements, one per output part; each sits at the bottom of its matching stack
        /// and is never popped.
        /// </summary>
        private Div _Cover;
        private Div _Title;
        private Div _Body;

        /// <summary>
        /// Previous row of the current pass, reset to null when a pass starts, exposed through
        /// LastNode, and rebuilt or cleared when _AppendRemoveEmptyNodes discards empty headings.
        /// </summary>
        private PublishNode _LastNode;
        /// <summary>
        /// Most recent topic row; set when a topic heading is appended and cleared when its
        /// container is closed.
        /// </summary>
        private PublishNode _LastTopic;
        private RenderModes _RenderMode;

        /// <summary>
        /// Open container count per key. _ContainerStart increments the key it is given and
        /// _ContainerEnd decrements it, so _ContainerEndAll can pop exactly the containers opened
        /// under one key, such as a tile wrapper together with its inner tile container.
        /// </summary>
        private Dictionary<string, int> _OpenContainers;
        /// <summary>
        /// Expanded flag per node number, taken from the operator; a node number missing here
        /// renders collapsed on screen.
        /// </summary>
        private Dictionary<int, bool> _NodeExpandStates;
        /// <summary>
        /// Next-number counters per finding code; only keys A, B and C exist, and
        /// _ClearFindingCounts recreates them at the start of each node pass.
        /// </summary>
        private Dictionary<string, int> _FindingCounts;
        /// <summary>
        /// Snapshot of the counters taken after the main report pass and put back once the findings
        /// appendix pass has renumbered from zero.
        /// </summary>
        private Dictionary<string, int> _FindingCache;

        /// <summary>
        /// Element stacks for the three output parts; the top element is where content is appended,
        /// and _NodeStack picks the stack in use.
        /// </summary>
        private Stack<Div> _CoverContainer;
        private Stack<Div> _TitleContainer;
        private Stack<Div> _BodyContainer;

        /// <summary>
        /// Running number of node containers across all passes. It is the suffix of heading IDs,
        /// forms the node_ IDs on screen and indexes _NodeExpandStates, so saved expand states only
        /// line up if nodes are built in the same order each time.
        /// </summary>
        private int _NodeCount;
        /// <summary>
        /// Category headings added in export during the current pass; each _AppendNodes call resets
        /// it, and CategoryCount exposes it.
        /// </summary>
        private int _CategoryCount;
        /// <summary>
        /// Findings met in the current pass; when it is still zero after the main pass, the
        /// findings appendix is not rendered.
        /// </summary>
        private int _FindingCount;
        /// <summary>
        /// Counter behind the screen IDs of title page elements; it only grows when a screen
        /// element with a property is built.
        /// </summary>
        private int _TitleCount;
        private string _FocusNode;
        /// <summary>
        /// True while the findings appendix pass runs; layout, IDs and what is skipped all switch
        /// on it.
        /// </summary>
        private bool _RenderingAppendix;
        /// <summary>
        /// Part being rendered; in export it decides which stack _NodeStack returns.
        /// </summary>
        private _RenderSections _RenderSection;

        #region Static members

        /// <summary>
        /// Opens the operator's connection, validates the request with validation privileges
        /// skipped, loads the project, and accepts only a publish-mode request with a project
        /// present and selected. If IsValidRequest fails, false is returned and nothing more is
        /// written here; the later rejection sets an error response with the given prefix.
        /// </summary>
        public static bool IsRequestValid( Operator oOperator, string sErrorPrefix, string sErrorHandler = null )
        {
            oOperator.OpenConnection();

            if( !oOperator.IsValidRequest( true, sErrorHandler, Privileges.SkipValidation ) )
            {
                return false;
            }

            oOperator.LoadProject();

            // All four conditions must hold: not configuration mode, publish mode set, a project
            // present and a project selected.
            if( oOperator.IsConfigurationMode || !oOperator.IsPublishMode || !oOperator.HasProject || !oOperator.IsProjectSelected )
            {
                oOperator.SetErrorResponse( sErrorPrefix + "An improper request was detected.", sErrorHandler );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the report by constructing a Publisher, converts the rendered parts to a PDF and
        /// streams it. Errors found while rendering go out through SetErrorResponse before any
        /// conversion; failures during conversion or streaming are written straight into the
        /// response as preformatted text.
        /// </summary>
        public static void PDF( Operator oOperator, string sErrorPrefix, string sErrorHandler, bool bIsAppendixOnly, bool bIsFinal )
        {
            // Appendix-only output renders the cover page and findings appendix; the full report
            // renders every part.
            RenderModes oMode = bIsAppendixOnly ? RenderModes.ExportAppendixOnly : RenderModes.ExportFullReport;
            Publisher oPublisher = null;

            try
            {
                oPublisher = new Publisher( oOperator, oMode );
            }
            catch( Exception e )
            {
                // Rendering steps catch their own exceptions and store a message in ErrorMessage,
                // so an exception reaching here only fills an empty message and keeps one already
                // stored.
                if( oOperator.ErrorMessage.IsEmpty() )
                {
                    oOperator.ErrorMessage = sErrorPrefix + Operator.GetErrorMessage( e );
                }
            }

            // Any stored error stops here, before any PDF work, so an error response is sent
            // instead of a file.
            if( oOperator.HasError )
            {
                oOperator.SetErrorResponse( oOperator.ErrorMessage, sErrorHandler );
                return;
            }

            PdfFile oFile = null;

            try
            {
                var sDbPass = FennoTia.Common.Security.DecryptToBytes( AppConfiguration.GetValue( "Database:Password" ) );
                var sFilePass = FennoTia.Common.Security.DecryptToBytes( oOperator.Settings.PublishReportPassword );
                // Draft exports hand PdfFile the decrypted database password setting, and final
                // exports hand it the decrypted publish report password; PdfFile also gets the
                // page and the converter executable name.
                var sUseFinal = bIsFinal ? sFilePass : sDbPass;

                oFile = new PdfFile( oOperator.Page, sUseFinal, "Converter.exe" );
                oFile.MarginTop = 25;
                // The watermark is an empty string for final output, so only drafts carry the
                // overlay; header, footer and body come from the rendered trees.
                oFile.HtmlWatermark = oPublisher._GetWatermarkHtml( bIsFinal );
                oFile.HtmlHeader = oPublisher._GetHeaderHtml();
                oFile.HtmlFooter = oPublisher._GetFooterHtml();
                oFile.HtmlBody = oPublisher._GetBodyHtml();

                // Cover and title are added as separate cover documents in that order; either can
                // be an empty string when its setting or the mode excludes it.
                oFile.AppendCoverHtml( oPublisher._GetCoverHtml() );
                oFile.AppendCoverHtml( oPublisher._GetTitleHtml( bIsAppendixOnly ) );

                // Example: a full report titled Site Report for a project whose screen title is
                // Lot "B" is named Site Report - Lot B, because double quotes are stripped.
                var sMain = bIsAppendixOnly ? "Findings & Recommendations" : oOperator.Project.ReportTitle;
                var sName = sMain + " - " + oOperator.Project.ScreenTitle.Replace( "\"", "" );
                var sUserAgent = oOperator.Page.Request.UserAgent.ToLower();
                // Only user agents containing "edge/" get the file as an attachment; every other
                // browser leaves IsAttachment false.
                var bIsEdge = sUserAgent.Contains( "edge/" );

                GALTAVO.Framework.WebApps.IO.Export oExport = new GALTAVO.Framework.WebApps.IO.Export( oOperator.Page );
                oExport.IsAttachment = bIsEdge;
                oExport.PdfContent = oFile;
                oExport.BaseFileName = sName;

                oExport.Stream();
            }
            // Export.Stream ends the response (Response.End aborts the thread): that is no error.
            catch( System.Exception e ) when( !( e is System.Threading.ThreadAbortException ) )
            {
                string sExtra;

                // ClearHeaders drops headers already on the response, and the message is wrapped
                // in pre tags so its line breaks show.
                oOperator.Page.Response.ClearHeaders();
                oOperator.Page.Response.Write( "<pre>" );
                oOperator.Page.Response.Write( sErrorPrefix + Operator.GetErrorMessage( e ) );
                oOperator.Page.Response.Write( "\n\n" );

                // oFile is still null when the failure came before or inside the PdfFile
                // constructor, for instance while decrypting the passwords.
                if( oFile.IsNull() )
                {
                    oOperator.Page.Response.Write( "PdfFile object is null." );
                }
                else
                {
                    // When the file holds at least 8 bytes, those first 8 are written in the text
                    // form produced by Cryptography.BytesToString; a shorter file reports only its
                    // length, so 5 bytes writes "PdfFile object length: 5.".
                    int iSig = 8;
                    int iTotal = oFile._RawBytes.Length;

                    if( iTotal < iSig )
                    {
                        oOperator.Page.Response.Write( "PdfFile object length: " + iTotal + "." );
                    }
                    else
                    {
                        byte[] oSignature = new byte[ iSig ];

                        Array.Copy( oFile._RawBytes, 0, oSignature, 0, iSig );
                        sExtra = "PdfFile header signature: " + Cryptography.BytesToString( oSignature ) + ".";
                        oOperator.Page.Response.Write( sExtra );
                    }
                }

                oOperator.Page.Response.Write( "</pre>" );
            }
        }

        #endregion

        #region Rendering PDF

        /// <summary>
        /// Returns an empty string for final output; drafts get one fixed-position block of large
        /// translucent red text with the draft lines repeated twice, the second set pushed further
        /// down by its larger top padding.
        /// </summary>
        private string _GetWatermarkHtml( bool bIsFinal )
        {
            if( bIsFinal )
            {
                return "";
            }

            string sHtml;

            StringBuilder sb = new StringBuilder();

            sb.AppendLine( "<div style=\"position: fixed; width: 100%; font-family: Calibri; font-size: 72px; font-weight: bold; color: rgba( 255, 0, 0, .2 );\">" );
            sb.AppendLine( "<div style=\"padding-top: 80px; text-align: center;\">FennoTia &nbsp;Draft &nbsp;Report</div>" );
            sb.AppendLine( "<div style=\"padding-top: 80px; text-align: center;\">For &nbsp;Review &nbsp;Only</div>" );
            sb.AppendLine( "<div style=\"padding-top: 80px; text-align: center;\">Distribution &nbsp;Prohibited</div>" );
            sb.AppendLine( "<div style=\"padding-top: 200px; text-align: center;\">FennoTia &nbsp;Draft &nbsp;Report</div>" );
            sb.AppendLine( "<div style=\"padding-top: 80px; text-align: center;\">For &nbsp;Review &nbsp;Only</div>" );
            sb.AppendLine( "<div style=\"padding-top: 80px; text-align: center;\">Distribution &nbsp;Prohibited</div>" );
            sb.AppendLine( "</div>" );
            sHtml = sb.ToString();

            return sHtml;
        }

        /// <summary>
        /// Header is a two-cell table-style row: the first cell has class section and no content
        /// here, and a right-aligned italic cell with class subsection is added only when
        /// categories break pages and the category placement is not the enum's default value.
        /// </summary>
        private string _GetHeaderHtml()
        {
            string sHtml;

            StringBuilder sb = new StringBuilder();

            sb.AppendLine( "<div style=\"display: table; width: 100%; font-family: Calibri; font-size: 24px; font-weight: bold; border-bottom: 4px double #000000; padding-bottom: 5px;\">" );
            sb.AppendLine( "<div style=\"display: table-cell;\" class=\"section\"></div>" );

            if( _Operator.Settings.PublishCategoryBreakBefore && _Operator.Settings.PublishCategoryPlacement != default( Settings.CategoryPositions ) )
            {
                sb.AppendLine( "<div style=\"display: table-cell; text-align: right; font-style: italic; font-size: 20px;\" class=\"subsection\"></div>" );
            }

            sb.AppendLine( "</div>" );
            sHtml = sb.ToString();

            return sHtml;
        }

        /// <summary>
        /// Footer text is the quoted designation, the lowercased inspected-by label and the company
        /// name; a right-aligned cell holds empty page and topage spans beside the words Page and
        /// of.
        /// </summary>
        private string _GetFooterHtml()
        {
            string sHtml;

            StringBuilder sb = new StringBuilder();

            sb.AppendLine( "<div style=\"display: table; width: 100%; font-family: Calibri; font-size: 14px; font-weight: bold; border-top: 4px double #000000; padding-top: 5px;\">" );
            sb.Append( "<div style=\"display: table-cell;\">" );
            sb.Append( _Operator.Project.QuotedDesignation.ToHtml( false, false ) );
            sb.Append( " <span style=\"font-weight: normal;\">" );
            // ToLower runs before ToHtml, so a label of Inspected By appears as inspected by
            // between the designation and the company name.
            sb.Append( _Operator.Project.LabelValues[ Labels.InspectedBy ].ToLower().ToHtml( false, false ) );
            sb.Append( " " );
            sb.Append( _Operator.Settings.CompanyName.ToHtml( false, false ) );
            sb.Append( "</span>" );
            sb.AppendLine( "</div>" );
            sb.AppendLine( "<div style=\"display: table-cell; text-align: right; font-weight: normal;\">Page <span class=\"page\"></span> of <span class=\"topage\"></span></div>" );
            sb.AppendLine( "</div>" );
            sHtml = sb.ToString();

            return sHtml;
        }

        /// <summary>
        /// Returns an empty string when the cover page setting is off; otherwise the Cover tree is
        /// wrapped in a full HTML document linked to the base and cover stylesheets.
        /// </summary>
        private string _GetCoverHtml()
        {
            string sHtml;

            if( !_Operator.Settings.PublishIncludeCoverPage )
            {
                return "";
            }

            // GetHtmlOpen returns a builder already holding the document opening, and the
            // HtmlTextWriter writes into that same builder, so the rendered Div lands between the
            // opening and the markup AppendHtmlClose adds.
            StringBuilder sb = GALTAVO.Framework.WebApps.IO.Export.GetHtmlOpen( _Operator.Page.Request, _GetStyles( true ), true );
            StringWriter oWriter = new StringWriter( sb );
            HtmlTextWriter oHtml = new HtmlTextWriter( oWriter );

            Cover.RenderControl( oHtml );
            oHtml.Close();
            GALTAVO.Framework.WebApps.IO.Export.AppendHtmlClose( sb );
            sHtml = sb.ToString();

            return sHtml;
        }

        /// <summary>
        /// Empty for appendix-only exports or when the title page is off; the constructor likewise
        /// never renders a title page in appendix-only mode.
        /// </summary>
        private string _GetTitleHtml( bool bIsAppendixOnly )
        {
            string sHtml;

            if( !_Operator.Settings.PublishIncludeTitlePage || bIsAppendixOnly )
            {
                return "";
            }

            StringBuilder sb = GALTAVO.Framework.WebApps.IO.Export.GetHtmlOpen( _Operator.Page.Request, _GetStyles( true ), true );
            StringWriter oWriter = new StringWriter( sb );
            HtmlTextWriter oHtml = new HtmlTextWriter( oWriter );

            Title.RenderControl( oHtml );
            oHtml.Close();
            GALTAVO.Framework.WebApps.IO.Export.AppendHtmlClose( sb );
            sHtml = sb.ToString();

            return sHtml;
        }

        /// <summary>
        /// The body always renders, even with no content, and links the template stylesheet in
        /// place of the cover one.
        /// </summary>
        private string _GetBodyHtml()
        {
            string sHtml;

            StringBuilder sb = GALTAVO.Framework.WebApps.IO.Export.GetHtmlOpen( _Operator.Page.Request, _GetStyles( false ), true );
            StringWriter oWriter = new StringWriter( sb );
            HtmlTextWriter oHtml = new HtmlTextWriter( oWriter );

            Body.RenderControl( oHtml );
            oHtml.Close();
            GALTAVO.Framework.WebApps.IO.Export.AppendHtmlClose( sb );
            sHtml = sb.ToString();

            return sHtml;
        }

        /// <summary>
        /// Links are absolute, built from the request's domain path plus the app folder, with
        /// Publish_Base.css always first and then either the cover stylesheet or the configured
        /// template.
        /// </summary>
        private string _GetStyles( bool bIsCover = true )
        {
            string sPath = _Operator.Page.Request.GetDomainPath() + _Operator.Page.Request.GetAppFolderPath() + "Styles/";
            string sBase = 
                "<link href=\"" + sPath + "Compiled/Publish_Base.css\" rel=\"stylesheet\" type=\"text/css\">\n"
                ;
    
            if( bIsCover )
            {
                return sBase + "<link href=\"" + sPath + "Compiled/Publish_Cover.css\" rel=\"stylesheet\" type=\"text/css\">";
            }

            string sGaltavo = "Templates/" + _Operator.Settings.PublishTemplate + ".css";

            return sBase + "<link href=\"" + sPath + sGaltavo + "\" rel=\"stylesheet\" type=\"text/css\">";
        }

        #endregion
        #region Substitute methods

        /// <summary>
        /// Static so it can run without a publisher instance; it rewrites the string passed by
        /// reference, replacing every occurrence of each inspector's name and title placeholders.
        /// </summary>
        public static void SubstituteInspectors( ref string sValue, Settings oSettings )
        {
            if( oSettings.IsNull() )
            {
                return;
            }

            // Placeholders are keyed by the inspector's name, for example "[:Name :: Title:]". When
            // settings are null, the text is returned unchanged.
            foreach( string sKey in oSettings.InspectorIds.Values )
            {
                string sHolder;
                // Both placeholders are built from Name, so if two inspectors share a name, the
                // first one processed replaces every occurrence and the second finds nothing left
                // to replace.
                string sName = oSettings.Inspectors[ sKey ].Name;

                sHolder = "[:" + sName + " :: Name:]";
                sValue = sValue.Replace( sHolder, sName );

                string sTitle = oSettings.Inspectors[ sKey ].Title;

                sHolder = "[:" + sName + " :: Title:]";
                sValue = sValue.Replace( sHolder, sTitle );
            }
        }

        /// <summary>
        /// Replaces each "[:Name :: Signature:]" placeholder with an img tag of class
        /// publish-signature that points at the signature handler for that inspector's Id.
        /// </summary>
        private void _SubstituteInspectorSignatures( ref string sValue )
        {
            // Export prefixes the domain path so the image URL carries the host; on screen the
            // path starts at the app folder.
            string sDomain = _IsExport ? _Operator.Page.Request.GetDomainPath() : "";
            string sApp = _Operator.Page.Request.GetAppFolderPath();
            string sAction = "AJAX/Settings/Signature.ashx";
            string sQueryString = "";
            string sPath = sDomain + sApp + sAction;
            string sFormat = "<img src=\"{0}\" class=\"publish-signature\" />";

            foreach( string sKey in _Operator.Settings.InspectorIds.Values )
            {
                string sHolder;
                string sName = _Operator.Settings.Inspectors[ sKey ].Name;

                sHolder = "[:" + sName + " :: Signature:]";
                sQueryString = "&i=" + _Operator.Settings.Inspectors[ sKey ].Id;

                // sName is reused to hold the img markup, and ToUrl builds the link from the
                // handler path and the &i= query for this inspector.
                sName = string.Format( sFormat, sPath.ToUrl( sQueryString ) );
                sValue = sValue.Replace( sHolder, sName );
            }
        }

        /// <summary>
        /// Replaces "[:LabelText:]" for every project label that is not excluded and that has a
        /// matching property value; callers exclude the labels that receive their own formatted
        /// substitutions afterwards.
        /// </summary>
        private void _SubstituteSimple( ref string sValue, List<Labels> oExcludeList )
        {
            foreach( Labels oLabel in _Operator.Project.LabelValues.Keys )
            {
                if( oExcludeList.Contains( oLabel ) )
                {
                    continue;
                }

                // Labels and Properties are matched by numeric value, so a label only substitutes
                // when PropertyValues holds a property with the same integer.
                FennoTia.Common.Properties oProp = (FennoTia.Common.Properties)Enum.ToObject( typeof( FennoTia.Common.Properties ), (int)oLabel );

                if ( !_Operator.Project.PropertyValues.ContainsKey( oProp ) )
                {
                    continue;
                }

                string sHolder;
                string sRepl;

                sHolder = "[:" + _Operator.Project.LabelValues[ oLabel ] + ":]";
                // ProductDesignation takes QuotedDesignation instead of its raw property value;
                // example: a label whose text is Client Name turns [:Client Name:] into the client
                // property value.
                sRepl = oLabel == Labels.ProductDesignation ? _Operator.Project.QuotedDesignation : _Operator.Project.PropertyValues[ oProp ];
                sValue = sValue.Replace( sHolder, sRepl );
            }
        }

        /// <summary>
        /// The placeholder is matched in its converted form, with &amp;#171; and &amp;#187;
        /// entities, so this step must run after ToHtml. Export emits an empty break div, while the
        /// screen version shows the marker text inside it.
        /// </summary>
        private void _SubstitutePageBreak( ref string sValue )
        {
            string sHolder = "[:&#171;Page Break&#187;:]";
            string sRepl = _IsExport
                ? "<div class=\"publish-page-break\"></div>"
                : "<div class=\"publish-page-break\">&laquo;Page Break&raquo;</div>";

            sValue = sValue.Replace( sHolder, sRepl );
        }

        /// <summary>
        /// Each listed label becomes a div whose class is publish-format- plus the label's enum
        /// name run through SeparateWords, with spaces turned into dashes and the whole lowercased;
        /// the value is passed through ToHtml before wrapping.
        /// </summary>
        private void _SubstituteCustom( ref string sValue, Labels[] oCustomLabels )
        {
            foreach( Labels oLabel in oCustomLabels )
            {
                FennoTia.Common.Properties oProp = (FennoTia.Common.Properties)Enum.ToObject( typeof( FennoTia.Common.Properties ), (int)oLabel );

                if( !_Operator.Project.PropertyValues.ContainsKey( oProp ) )
                {
                    continue;
                }

                string sStyle = oLabel.ToString().SeparateWords( false ).Replace( " ", "-" ).ToLower();
                string sTag = "[:" + _Operator.Project.LabelValues[ oLabel ] + ":]";
                string sRepl = "<div class=\"publish-format-" + sStyle + "\">" + _Operator.Project.PropertyValues[ oProp ].ToHtml( true, false ) + "</div>";

                sValue = sValue.Replace( sTag, sRepl );
            }
        }

        /// <summary>
        /// Each currency label offers two placeholders, "[:Label :: Currency:]" for the formatted
        /// amount and "[:Label :: Text:]" for the amount in words, both wrapped in their own
        /// publish-format divs.
        /// </summary>
        private void _SubstituteCurrency( ref string sValue, Labels[] oCurrencyLabels )
        {
            foreach( Labels oLabel in oCurrencyLabels )
            {
                FennoTia.Common.Properties oProp = (FennoTia.Common.Properties)Enum.ToObject( typeof( FennoTia.Common.Properties ), (int)oLabel );

                if( !_Operator.Project.PropertyValues.ContainsKey( oProp ) )
                {
                    continue;
                }

                string sRepl, sHolder;
                string sAmount = _Operator.Project.PropertyValues[ oProp ];
                long lNumAmount = _SubstituteGetCurrency( sAmount );
                // An amount that parses and is not negative is shown in the current culture's
                // currency format without decimals, so 1250.60 shows as 1,251 with the culture's
                // currency symbol; otherwise the stored text is shown as it was entered.
                string sAmtAmount = ( lNumAmount < 0 ) ? sAmount : lNumAmount.ToString( "c0" );

                sHolder = "[:" + _Operator.Project.LabelValues[ oLabel ] + " :: Currency:]";
                sRepl = "<div class=\"publish-format-currency\">" + sAmtAmount.ToHtml( true, false ) + "</div>";
                sValue = sValue.Replace( sHolder, sRepl );

                // No Text substitution happens when the amount failed to parse, is negative or
                // reaches a quadrillion, so [:Label :: Text:] then stays in the output unchanged.
                string sAmtText = _SubstituteGetCurrencyText( lNumAmount );

                if( !sAmtText.IsNull() )
                {
                    sRepl = "<div class=\"publish-format-currency-text\">" + sAmtText.ToHtml( true, false ) + "</div>";
                    sHolder = "[:" + _Operator.Project.LabelValues[ oLabel ] + " :: Text:]";
                    sValue = sValue.Replace( sHolder, sRepl );
                }
            }
        }

        /// <summary>
        /// Returns the amount rounded to a whole number, or -1 on any failure, so a failed parse
        /// and a genuinely negative amount are handled alike by callers.
        /// </summary>
        private long _SubstituteGetCurrency( string sAmount )
        {
            long lNumAmount = -1;

            try
            {
                // Parsing uses the current culture's currency style, and Math.Round on a decimal
                // rounds halves to even: 1250.50 gives 1250 while 1251.50 gives 1252.
                lNumAmount = (long)Math.Round( decimal.Parse( sAmount, System.Globalization.NumberStyles.Currency ) );
            }
            catch
            {
                // Any parse failure, including a null or non-numeric value, yields -1.
                return -1;
            }

            return lNumAmount;
        }

        /// <summary>
        /// Spells a whole amount in English words followed by the current region's English currency
        /// name, adding an s for any amount other than 1.
        /// </summary>
        private string _SubstituteGetCurrencyText( long iAmount )
        {
            // Accepts 0 through 999,999,999,999,999; anything else returns null so the Text
            // placeholder is left alone.
            if( iAmount < 0 || iAmount >= 1000000000000000 )
            {
                return null;
            }

            string sNumToText = ( iAmount == 0 ) ? "Zero" : _NumberToText( iAmount );
            string sCurrencyName = System.Globalization.RegionInfo.CurrentRegion.CurrencyEnglishName;
            // Only exactly 1 is singular, so zero reads as Zero followed by the plural currency
            // name.
            string sPlural = ( iAmount == 1 ) ? "" : "s";
            string sText = sNumToText + " " + sCurrencyName + sPlural;

            return sText;
        }

        /// <summary>
        /// Builds English words recursively; zero returns an empty string so callers can drop an
        /// empty remainder together with its separator.
        /// </summary>
        private string _NumberToText( long iNumber )
        {
            if( iNumber == 0 )
            {
                return "";
            }

            string[] oSingles = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
                                  "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
            string[] oTens = { "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };
            string sText;

            if( iNumber < 20 )
            {
                // 1 to 19 index straight into oSingles, so 13 gives Thirteen.
                return oSingles[ iNumber - 1 ];
            }

            if( iNumber < 100 )
            {
                // Tens join their units with a dash only when the units are not zero: 47 gives
                // Forty-Seven and 40 gives Forty.
                string sUnits = _NumberToText( iNumber % 10 );
                string sDash = sUnits.IsEmpty() ? "" : "-";

                return oTens[ ( iNumber / 10 ) - 2 ] + sDash + sUnits;
            }

            // Each helper call tries the next larger scale and returns null once the number
            // reaches that scale's maximum, so the first non-null result uses the largest unit
            // that fits. Trace for 1251: the Hundred step returns null because 1251 is at least
            // 1000, and the Thousand step returns One Thousand, Two Hundred Fifty-One.
            sText = _NumberToTextHelper( iNumber, 1000L, 100L, "Hundred", false );

            if( !sText.IsNull() )
            {
                return sText;
            }

            sText = _NumberToTextHelper( iNumber, 1000000L, 1000L, "Thousand" );

            if( !sText.IsNull() )
            {
                return sText;
            }

            sText = _NumberToTextHelper( iNumber, 1000000000L, 1000000L, "Million" );

            if( !sText.IsNull() )
            {
                return sText;
            }

            sText = _NumberToTextHelper( iNumber, 1000000000000L, 1000000000L, "Billion" );

            if( !sText.IsNull() )
            {
                return sText;
            }

            // Trillion is the last scale; the range check in _SubstituteGetCurrencyText keeps
            // inputs below its maximum.
            return _NumberToTextHelper( iNumber, 1000000000000000L, 1000000000000L, "Trillion" );
        }

        /// <summary>
        /// Splits iNumber into iNumber / iUnit and iNumber % iUnit, names the quotient with sLabel
        /// and appends the remainder after a comma, or after a space for hundreds; an empty
        /// remainder drops the separator, so 100 gives One Hundred and 251 gives Two Hundred
        /// Fifty-One.
        /// </summary>
        private string _NumberToTextHelper( long iNumber, long iMaximum, long iUnit, string sLabel, bool bIncludeComma = true )
        {
            if( iNumber >= iMaximum )
            {
                return null;
            }

            string sUnits = _NumberToText( iNumber % iUnit );
            string sComma = bIncludeComma ? ", " : " ";
            string sText = sUnits.IsEmpty() ? "" : sComma;

            return _NumberToText( iNumber / iUnit ) + " " + sLabel + sText + sUnits;
        }

        #endregion
        #region Title Page methods

        /// <summary>
        /// Skipped on error or when the title page setting is off; on screen the content is wrapped
        /// in a non-expanding Title Page section and a cover-screen container keyed section.
        /// </summary>
        private void _AppendTitlePage()
        {
            if( _Operator.HasError || !_Operator.Settings.PublishIncludeTitlePage )
            {
                return;
            }

            // Must be set before anything is appended, so that in export _NodeStack sends the
            // title content to the title stack.
            _RenderSection = _RenderSections.TitlePage;

            if( !_IsExport )
            {
                _AppendSection( "Title Page", false );
                _ContainerStart( "cover-screen", false, "section" );
            }

            _AppendTitleData();

            if( !_IsExport )
            {
                // Closes the cover-screen and section containers, and anything else still open,
                // back down to the root.
                _ContainerEndOrphaned();
            }
        }

        /// <summary>
        /// Lays out the title page as a fixed sequence of blocks: title, subtitle, designation with
        /// description, an optional photo, conducted by, prepared for and a custom footer, each
        /// appended to the current node.
        /// </summary>
        private void _AppendTitleData()
        {
            Div oContainer;
            string sClassType;
            string sIMG;
            string sNum = "x:0:" + (int)FennoTia.Common.Properties.CoverPage + ":";

            // The title page shows the first cover photo only when there is no cover page, because
            // _AppendCoverProduct already shows that photo on the cover.
            bool bIncludeTitlePic = _Operator.Settings.PublishIncludeTitlePage && !_Operator.Settings.PublishIncludeCoverPage;
            List<int> oPhotos = null;
            bool bUseFilm = false;

            if( bIncludeTitlePic )
            {
                oPhotos = _GetPhotoIdList( (int)FennoTia.Common.Properties.CoverPage, -1 );
                bUseFilm = ( !oPhotos.IsNull() && oPhotos.Count > 0 );
            }

            // The -image suffix changes the class names of the title, designation and conducted
            // containers whenever a photo is shown.
            string sImage = ( bUseFilm ) ? "-image" : "";

            // Title

            sClassType = "title";
            oContainer = _AppendTitleGetTable( sClassType + sImage );
            _AppendTitleElement( oContainer, FennoTia.Common.Properties.ReportTitle, sClassType, _Operator.Project.ReportTitle, _Operator.Project.DisplayReportTitle );
            _AppendTitleToContainer( oContainer, sClassType + sImage );

            // Sub-Title

            sClassType = "subtitle";
            // The subtitle reads the raw ReportTitle property, whereas the title uses
            // Project.ReportTitle; it is wrapped in a container only, with no table div.
            oContainer = _AppendTitleGetElement( FennoTia.Common.Properties.ReportTitle, sClassType, _Operator.Project.PropertyValues[ FennoTia.Common.Properties.ReportTitle ], _Operator.Project.DisplayReportTitle );
            _AppendTitleToContainer( oContainer, sClassType );

            // Subject Address

            sClassType = "designation";
            oContainer = _AppendTitleGetContainer( sClassType + sImage );
            _AppendTitleElement( oContainer, FennoTia.Common.Properties.ProductDesignation, sClassType, _Operator.Project.QuotedDesignation, _Operator.Project.PropertyDisplay[ FennoTia.Common.Properties.ProductDesignation ] );
            // The description overload takes no property, so it never receives an ID or a context
            // menu.
            _AppendTitleElement( oContainer, "description", _Operator.Project.PublishTitle );
            _AppendInCurrentNode( oContainer );

            // Sample image

            if( bUseFilm )
            {
                HtmlImage oIMG = new HtmlImage();
                string sDomain = _IsExport ? _Operator.Page.Request.GetDomainPath() : "";
                string sApp = _Operator.Page.Request.GetAppFolderPath();
                string sAction = "AJAX/Attachment/View.ashx";
                string sURL = sDomain + sApp + sAction;
                string sPrms = "&p=" + _Operator.ProjectId + "&i=" + oPhotos[ 0 ];

                Div oDiv = new Div( true );

                oDiv.Attributes[ "class" ] = "publish-cover-project-image-container";
                sIMG = sURL.ToUrl( sPrms );
                oIMG.Src = sIMG;
                oIMG.Attributes[ "class" ] = "publish-cover-project-image";
                oIMG.Attributes[ "oncontextmenu" ] = "PublishContextMenu( event, this );";
                // The photo container's ID is x:0: plus the CoverPage property number plus :0, in
                // the same format as the screen title element IDs.
                oDiv.ID = sNum + "0";
                oDiv.Controls.Add( oIMG );
                _AppendInCurrentNode( oDiv );
                _AppendInCurrentNode( _AppendTitleGetContainer( "spacer-image" ) );
            }

            // Conducted by

            sClassType = "conducted";
            oContainer = _AppendTitleGetContainer( sClassType + sImage );
            _AppendTitleElement( oContainer, FennoTia.Common.Properties.InspectedBy, sClassType, _Operator.Project.ConductedBy, _Operator.Project.DisplayConductedBy );
            // Inspectors, clients and dates read multi-valued properties joined by newlines, each
            // under its own class suffix and with the configuration flag left false.
            _AppendTitleElement( oContainer, FennoTia.Common.Properties.InspectedBy, "inspectors", _Operator.Project.GetProperty( FennoTia.Common.Properties.InspectedBy, "\n" ), _Operator.Project.DisplayConductedBy, false );
            _AppendTitleElement( oContainer, "company", _Operator.Settings.CompanyName, _Operator.Project.DisplayConductedBy );
            _AppendInCurrentNode( oContainer );

            // Prepared for

            sClassType = "prepared";
            oContainer = _AppendTitleGetContainer( sClassType + sImage );
            _AppendTitleElement( oContainer, FennoTia.Common.Properties.ClientName, sClassType, _Operator.Project.PreparedFor, _Operator.Project.DisplayPreparedFor );
            _AppendTitleElement( oContainer, FennoTia.Common.Properties.ClientName, "clients", _Operator.Project.GetProperty( FennoTia.Common.Properties.ClientName, "\n" ), _Operator.Project.DisplayPreparedFor, false );
            _AppendTitleElement( oContainer, FennoTia.Common.Properties.InspectionDate, "dates", _Operator.Project.GetProperty( FennoTia.Common.Properties.InspectionDate, "\n" ), _Operator.Project.DisplayPreparedFor, false );
            _AppendInCurrentNode( oContainer );

            // Custom footer

            sClassType = "footer";
            oContainer = _AppendTitleGetContainer( sClassType );
            _AppendTitleElement( oContainer, FennoTia.Common.Properties.TitleFooter, sClassType, _Operator.Project.PropertyValues[ FennoTia.Common.Properties.TitleFooter ], true, false );
            _AppendInCurrentNode( oContainer );
        }

        /// <summary>
        /// Plain container whose class is publish-title-container- plus the suffix; it is not
        /// appended here.
        /// </summary>
        private Div _AppendTitleGetContainer( string sClassSuffix )
        {
            Div oDiv = new Div( true );

            oDiv.Attributes[ "class" ] = "publish-title-container-" + sClassSuffix;

            return oDiv;
        }

        /// <summary>
        /// Wraps an element in a publish-title-container- div and appends that wrapper to the
        /// current node.
        /// </summary>
        private void _AppendTitleToContainer( Div oTable, string sClassSuffix )
        {
            Div oDiv = _AppendTitleGetContainer( sClassSuffix );

            oDiv.Controls.Add( oTable );
            _AppendInCurrentNode( oDiv );
        }

        /// <summary>
        /// Table-style div whose class is publish-title-table- plus the suffix, used as the title's
        /// inner wrapper.
        /// </summary>
        private Div _AppendTitleGetTable( string sClassSuffix )
        {
            Div oDiv = new Div( true );

            oDiv.Attributes[ "class" ] = "publish-title-table-" + sClassSuffix;

            return oDiv;
        }

        /// <summary>
        /// On screen, each element gets an ID built from the title counter, the property number and
        /// a configuration flag of 1 or 0, plus a clickable span with a context menu; export hands
        /// off to the plain overload with no ID. A value that is not displayed renders an empty
        /// span.
        /// </summary>
        private Div _AppendTitleGetElement( FennoTia.Common.Properties oProperty, string sClassSuffix, string sValue, bool bIsDisplayed = true, bool bIsConfiguration = false )
        {
            if( _IsExport )
            {
                return _AppendTitleGetElement( sClassSuffix, sValue, bIsDisplayed );
            }

            Div oDiv = new Div( true );
            Span oSpan = new Span( false );

            // Example: the third screen element for a property with configuration false gets
            // x:2:<property number>:0, and _TitleCount then becomes 3.
            oDiv.ID = "x:" + _TitleCount++ + ":" + (int)oProperty + ":" + ( bIsConfiguration ? "1" : "0" );
            oDiv.Attributes[ "class" ] = "publish-title-value-" + sClassSuffix;
            oSpan.InnerHtml = bIsDisplayed ? sValue.ToHtml( true, false ) : "";
            oSpan.Attributes[ "oncontextmenu" ] = "PublishContextMenu( event, this );";
            oSpan.Attributes[ "class" ] = "hand";
            oDiv.Controls.Add( oSpan );

            return oDiv;
        }

        /// <summary>
        /// Export-style element with no ID, no context menu and only the class and converted value.
        /// </summary>
        private Div _AppendTitleGetElement( string sClassSuffix, string sValue, bool bIsDisplayed = true )
        {
            Div oDiv = new Div( true );
            Span oSpan = new Span( false );

            oDiv.Attributes[ "class" ] = "publish-title-value-" + sClassSuffix;
            oSpan.InnerHtml = bIsDisplayed ? sValue.ToHtml( true, false ) : "";
            oDiv.Controls.Add( oSpan );

            return oDiv;
        }

        /// <summary>
        /// Adds one title element to the given container rather than to the current node.
        /// </summary>
        private void _AppendTitleElement( Div oContainer, FennoTia.Common.Properties oProperty, string sClassSuffix, string sValue, bool bIsDisplayed = true, bool bIsConfiguration = false )
        {
            oContainer.Controls.Add( _AppendTitleGetElement( oProperty, sClassSuffix, sValue, bIsDisplayed, bIsConfiguration ) );
        }

        private void _AppendTitleElement( Div oContainer, string sClassSuffix, string sValue, bool bIsDisplayed = true )
        {
            oContainer.Controls.Add( _AppendTitleGetElement( sClassSuffix, sValue, bIsDisplayed ) );
        }

        #endregion
        #region Main report methods

        /// <summary>
        /// Findings in table-layout categories are only counted and numbered in the main pass;
        /// other findings are drawn with the export or screen label and content.
        /// </summary>
        private void _AppendFinding( PublishNode oNode )
        {
            if( !_RenderingAppendix && !oNode.CategoryIsParagraph )
            {
                _GetFindingNumber( oNode.FindingCode ); // needed to ensure correct number in appendix
                _FindingCount++;
                return;
            }

            if( _IsExport )
            {
                _AppendFindingLabelPrint( oNode );
                _AppendFindingContentPrint( oNode );
                _FindingCount++;
            }
            else
            {
                _AppendFindingLabelScreen( oNode );
                _AppendFindingContentScreen( oNode );
                _FindingCount++;
            }
        }

        /// <summary>
        /// Screen finding heading: an h5 with a Finding label and the number styled by finding
        /// code. It is expandable only where the finding's body is shown, and it is linked to its
        /// appendix copy when findings use the appendix.
        /// </summary>
        private void _AppendFindingLabelScreen( PublishNode oNode )
        {
            HtmlGenericControl oHeader = new HtmlGenericControl( "h5" );
            Span oWrapper = new Span( false );
            Span oLabel = new Span( false );
            Span oNumber = new Span( false );
            string sID = "f:" + oNode.TileId + ":" + oNode.FindingId + ":" + _NodeCount;
            string sLink = "a:" + oNode.TileId + ":" + oNode.FindingId;
            string sNumber = _GetFindingNumber( oNode.FindingCode );
            // The body shows where the findings live: with the appendix on, the main pass gives
            // false == true, so false, and the appendix pass gives true; with the appendix off,
            // the main pass gives true.
            bool bShowFindingBody = _RenderingAppendix == _Operator.Settings.PublishFindingUseAppendix;

            oLabel.InnerHtml = "Finding ";
            oNumber.InnerHtml = sNumber;
            oNumber.Attributes[ "class" ] = "publish-finding-" + oNode.FindingCode.ToLower();

            if( bShowFindingBody )
            {
                oWrapper.Attributes[ "onclick" ] = "PublishNodeSwapState( this );";
                oWrapper.Attributes[ "oncontextmenu" ] = "PublishContextMenu( event, this );";
                oWrapper.Controls.Add( _GetIndicator() );
            }

            // The two copies of a finding share the a:<tile>:<finding> ID, and the main-report
            // copy adds a leading colon, so each ID stays distinct while pointing at the same
            // finding.
            if( _Operator.Settings.PublishFindingUseAppendix )
            {
                if( _RenderingAppendix )
                {
                    oWrapper.ID = sLink;
                    if( ! oNode.CategoryIsParagraph ) {
                      oWrapper.Attributes[ "type" ] = "label";
                    }
                }
                else
                {
                    // The main-report entry navigates to the appendix entry on click instead of
                    // expanding.
                    oWrapper.ID = ":" + sLink;
                    oWrapper.Attributes[ "onclick" ] = "PublishNodeFinding( this );";
                    oWrapper.Attributes[ "title" ] = "Navigate to detail in the findings appendix";
                }
            }

            oWrapper.Controls.Add( oLabel );
            oWrapper.Controls.Add( oNumber );

            // When tile text is excluded from the appendix, _AppendTile draws no tile there, so
            // the heading carries the category and tile label instead.
            if( _RenderingAppendix && !_Operator.Settings.PublishFindingIncludeTileText )
            {
                Span oTile = new Span( false );

                oTile.InnerText = " : " + oNode.Category + " :: " + oNode.TileLabel;
                oWrapper.Controls.Add( oTile );
            }

            oHeader.Controls.Add( oWrapper );
            _AppendInCurrentNode( oHeader );

            // The header ID and the finding node container share the current _NodeCount, which
            // _ContainerStart then advances.
            if( bShowFindingBody )
            {
                oHeader.ID = sID;
                _ContainerStart( "finding" );
            }
        }

        /// <summary>
        /// Skipped in the main pass when findings go to the appendix, matching where the label
        /// opened a container; it ends by closing every finding container the label opened.
        /// </summary>
        private void _AppendFindingContentScreen( PublishNode oNode )
        {
            if( !_RenderingAppendix && _Operator.Settings.PublishFindingUseAppendix )
            {
                return;
            }

            _AppendElementValue( oNode.FindingDescription, "publish-finding-value" );
            _AppendElement( "Recommendation", "publish-finding-recommendation", "div" );
            _AppendElementValue( oNode.FindingRecommendation, "publish-finding-value" );
            _AppendPhotos( _GetPhotoIdList( oNode.TileId, oNode.FindingId ) );
            _ContainerEndAll( "finding" );
        }

        /// <summary>
        /// Export finding heading. It is an anchor when findings use the appendix, so main and
        /// appendix copies link to each other, and a plain span otherwise.
        /// </summary>
        private void _AppendFindingLabelPrint( PublishNode oNode )
        {
            HtmlGenericControl oHeader = new HtmlGenericControl( "h5" );
            string sLabel = "Finding " + _GetFindingNumber( oNode.FindingCode );
            // True for every appendix row, and in the main pass only when the appendix is off;
            // these are the places where the finding's full content follows.
            bool bInFindingsAppendix = _RenderingAppendix || _RenderingAppendix == _Operator.Settings.PublishFindingUseAppendix;
            string sFinding = _Operator.Settings.PublishFindingIncludeTileText ? "finding-tile" : "finding-appendix";
            string sWrapper = _RenderingAppendix ? sFinding : "finding-wrapper";

            // Whether the finding is at a natural break or is within the appendix, the option to make the link 
            // inline must apply unless viewing the appendix. otherwise it defaults to true when appropriate.

            if( _Operator.Settings.PublishFindingInlineLinks && _Operator.Settings.PublishFindingUseAppendix && ! _RenderingAppendix ) {
              oHeader.Attributes[ "class" ] = "publish-finding-inline";
            }

            if( _Operator.Settings.PublishFindingUseAppendix )
            {
                // Example for tile 7, finding 3: the main copy has ID a:7:3 and links to #:a:7:3,
                // while the appendix copy has ID :a:7:3 and links to #a:7:3.
                string sOwnPrefix = _RenderingAppendix ? ":" : "";
                string sTargetPrefix = _RenderingAppendix ? "" : ":";
                string sLinkOwn = sOwnPrefix + "a:" + oNode.TileId + ":" + oNode.FindingId;
                string sLinkTar = sTargetPrefix + "a:" + oNode.TileId + ":" + oNode.FindingId;
                HtmlAnchor oNumber = new HtmlAnchor();

                oNumber.Attributes[ "href" ] = "#" + sLinkTar;
                oNumber.ID = sLinkOwn;
                oNumber.InnerText = sLabel;
                oHeader.Controls.Add( oNumber );
            }
            else
            {
                Span oNumber = new Span( false );

                oNumber.InnerText = sLabel;
                oHeader.Controls.Add( oNumber );
            }

            if( _RenderingAppendix && !_Operator.Settings.PublishFindingIncludeTileText )
            {
                Span oTile = new Span( false );

                oTile.InnerText = " " + oNode.TileLabel;
                oHeader.Controls.Add( oTile );
            }

            // A finding shown in full opens a non-node wrapper and an inner finding node
            // container, both under key finding, so one _ContainerEndAll("finding") closes both; a
            // linked main-report finding just appends its header into whatever container the tile
            // left open.
            if( bInFindingsAppendix )
            {
                _ContainerStart( sWrapper, false, "finding" );
                _AppendInCurrentNode( oHeader );
                _ContainerStart( "finding" );
            }
            else
            {
                _AppendInCurrentNode( oHeader );
            }
        }

        /// <summary>
        /// Skipped in the main pass when findings go to the appendix. The description, the
        /// Recommendation title and the recommendation go inside the finding containers, which are
        /// then closed, and photos get a separate finding container after them.
        /// </summary>
        private void _AppendFindingContentPrint( PublishNode oNode )
        {
            if( !_RenderingAppendix && _Operator.Settings.PublishFindingUseAppendix )
            {
                return;
            }

            Div oRecom = new Div( true );
            Span oTitle = new Span( false );

            oRecom.Attributes[ "class" ] = "publish-finding-recommendation";
            oTitle.InnerText = "Recommendation";
            oRecom.Controls.Add( oTitle );
            _AppendElementValue( oNode.FindingDescription, "publish-finding-value" );
            _AppendInCurrentNode( oRecom );
            _AppendElementValue( oNode.FindingRecommendation, "publish-finding-value" );

            // The photo list is fetched before the containers close, but the photos are placed
            // after them.
            List<int> oList = _GetPhotoIdList( oNode.TileId, oNode.FindingId );

            _ContainerEndAll( "finding" );

            // An empty list returns early; a null list still reaches _AppendPhotos, which writes
            // an error element instead of images.
            if( !oList.IsNull() && oList.Count == 0 )
            {
                return;
            }

            _ContainerStart( "finding", false );
            _AppendPhotos( oList );
            _ContainerEndAll( "finding" );
        }

        /// <summary>
        /// Draws the tile heading and value for a row in export or screen form.
        /// </summary>
        private void _AppendTile( PublishNode oNode )
        {
            // With tile text excluded from the appendix the tile is not drawn there at all; the
            // finding heading shows the tile label instead.
            if( _RenderingAppendix && !_Operator.Settings.PublishFindingIncludeTileText )
            {
                return;
            }

            if( _IsExport )
            {
                _AppendTilePrint( oNode );
            }
            else
            {
                _AppendTileScreen( oNode );
            }
        }

        /// <summary>
        /// Screen tiles take one of three forms: an expandable tree node in the appendix, a label
        /// and value row in table-layout categories, and in paragraph categories a tree node
        /// followed by the tile's photos.
        /// </summary>
        private void _AppendTileScreen( PublishNode oNode )
        {
            string sColor = "edit-status-" + oNode.TileClassSuffix;
            string sNodeId;

            if( _RenderingAppendix )
            {
                sNodeId = "t:0:" + oNode.TileId + ":" + _NodeCount;
                _AppendControlScreenTree( "tile", "h4", sNodeId, oNode.TileLabel, sColor );
                _AppendElementValue( oNode.TileValue, "publish-tile-value" );
                return;
            }

            if( !oNode.CategoryIsParagraph )
            {
                // Table rows use an l: ID with 0 in place of the node count and open no node
                // container.
                sNodeId = "l:0:" + oNode.TileId + ":0";
                _AppendTableRow();
                _AppendControlScreenTable( sNodeId, oNode.TileLabel, sColor );
                _AppendElementValue( oNode.TileValue, "publish-tile-table-value" );
                return;
            }

            sNodeId = "t:0:" + oNode.TileId + ":" + _NodeCount;
            _AppendControlScreenTree( "tile", "h4", sNodeId, oNode.TileLabel, sColor );
            _AppendElementValue( oNode.TileValue, "publish-tile-value" );
            _AppendPhotos( _GetPhotoIdList( oNode.TileId, -1 ) );
        }

        private void _AppendTilePrint( PublishNode oNode )
        {
            string sWrapper;

            // In the appendix the wrapper and the tile node container are left open for the
            // finding that follows; the appendix loop closes them with _ContainerEndAll("tile").
            if( _RenderingAppendix )
            {
                sWrapper = _RenderingAppendix ? "tile-appendix" : "tile-wrapper";
                _ContainerStart( sWrapper, false, "tile" );
                _AppendElementPrint( "tile", "h4", oNode.TileLabel );
                _AppendElementValue( oNode.TileValue, "publish-tile-value" );
                return;
            }

            // Table layout: the label gets a trailing colon and a -right class when labels are
            // right-aligned, and the row div stays on the stack until tile containers are next
            // closed.
            if( !oNode.CategoryIsParagraph )
            {
                string sLabel = oNode.TileLabel + ":";
                string sRightText = _Operator.Settings.PublishCategoryTableLabelsRight ? "-right" : "";
                string sClass = "publish-tile-table-label" + sRightText;

                _AppendTableRow();
                _AppendElement( sLabel, sClass, "div" );
                _AppendElementValue( oNode.TileValue, "publish-tile-table-value" );
                return;
            }

            // Paragraph layout. A failed photo lookup counts as zero images here, so no photo
            // block is drawn for it.
            List<int> oList = _GetPhotoIdList( oNode.TileId, -1 );
            int iImageCount = oList.IsNull() ? 0 : oList.Count;
            // A break class is added to the wrapper when the row asks for a break before the tile.
            string sWrap = oNode.BreakBeforeTile ? "tile-wrapper break" : "tile-wrapper";

            _ContainerStart( sWrap, false, "tile" );
            _AppendElementPrint( "tile", "h4", oNode.TileLabel );
            _AppendElementValue( oNode.TileValue, "publish-tile-value" );

            // With photos, the text containers are closed first and the photos go into their own
            // tile container, so text and photos form separate blocks.
            if( iImageCount > 0 )
            {
                _ContainerEndAll( "tile" );
                _ContainerStart( "tile", false );
                _AppendPhotos( oList );
                _ContainerEndAll( "tile" );
            }

            // When the finding's details sit in the appendix, a tile-link container is opened to
            // hold the finding's link heading. Without photos, only the inner tile container is
            // ended, so tile-link sits inside the still-open wrapper; with photos it follows them.
            if( _Operator.Settings.PublishFindingUseAppendix && oNode.IsFinding )
            {
                if( iImageCount == 0 )
                {
                    _ContainerEnd( "tile" );
                }

                _ContainerStart( "tile-link", false, "tile" );

                return;
            }

            // Without photos the tile closes here; with photos the photo step already closed
            // everything.
            if( iImageCount == 0 )
            {
                _ContainerEndAll( "tile" );
            }

            // A finding gets a plain tile container to hold its inline content, left open until
            // tile containers are next closed.
            if( oNode.IsFinding )
            {
                _ContainerStart( "tile", false );
            }
        }

        /// <summary>
        /// Topics are headings only; in both modes the topic container stays open for the rows that
        /// follow.
        /// </summary>
        private void _AppendTopic( PublishNode oNode )
        {
            if( _IsExport )
            {
                _AppendTopicPrint( oNode );
            }
            else
            {
                _AppendTopicScreen( oNode );
            }
        }

        /// <summary>
        /// Screen topic heading with ID s:0:&lt;tile&gt;:&lt;node count&gt;, followed by an
        /// expandable topic container.
        /// </summary>
        private void _AppendTopicScreen( PublishNode oNode )
        {
            string sNodeId = "s:0:" + oNode.TileId + ":" + _NodeCount;

            _AppendControlScreenTree( "topic", "h3", sNodeId, oNode.TileLabel );
        }

        /// <summary>
        /// A topic row that asks for a break before the tile adds the break class to its h3.
        /// </summary>
        private void _AppendTopicPrint( PublishNode oNode )
        {
            string sClass = oNode.BreakBeforeTile ? "break" : null;

            _AppendElementPrint( "topic", "h3", oNode.TileLabel, sClass );
        }

        /// <summary>
        /// Dispatches to the export or screen category heading; bAllowPageBreak only matters in
        /// export.
        /// </summary>
        private void _AppendCategory( PublishNode oNode, bool bUseFinding = false, bool bAllowPageBreak = true )
        {
            if( _IsExport )
            {
                _AppendCategoryPrint( oNode, bUseFinding, bAllowPageBreak );
            }
            else
            {
                _AppendCategoryScreen( oNode, bUseFinding );
            }
        }

        /// <summary>
        /// Screen category heading. In the appendix the category is replaced by the finding code,
        /// its colour and its configured name.
        /// </summary>
        private void _AppendCategoryScreen( PublishNode oNode, bool bUseFinding )
        {
            int iFindingLayout = 0;
            int iCategoryId = oNode.CategoryId;
            string sColor = "edit-status-" + oNode.CategoryClassSuffix;
            string sLabel = oNode.Category;

            if( bUseFinding )
            {
                // Codes A, B and C map to category numbers 0, 1 and 2; any other code keeps the
                // row's CategoryId.
                switch( oNode.FindingCode )
                {
                    case "A":
                        iCategoryId = 0;
                        break;
                    case "B":
                        iCategoryId = 1;
                        break;
                    case "C":
                        iCategoryId = 2;
                        break;
                }

                // The layout number 2 marks appendices that include tile text and 1 those that do
                // not; main report categories use 0.
                iFindingLayout = _Operator.Settings.PublishFindingIncludeTileText ? 2 : 1;
                sColor = "publish-finding-" + oNode.FindingCode.ToLower();
                sLabel = oNode.FindingCode + ": " + _Operator.Settings.Findings[ oNode.FindingCode ];
            }

            // Example: finding code B with tile text excluded gives c:1:1:<node count>.
            string sNodeId = "c:" + iFindingLayout + ":" + iCategoryId + ":" + _NodeCount;

            _AppendControlScreenTree( "category", "h2", sNodeId, sLabel, sColor );
        }

        /// <summary>
        /// Export category heading labelled with the category, or in the appendix with the finding
        /// code and its configured name.
        /// </summary>
        private void _AppendCategoryPrint( PublishNode oNode, bool bUseFinding, bool bAllowPageBreak = true )
        {
            string sClass = null;
            string sLabel = bUseFinding ? oNode.FindingCode + ": " + _Operator.Settings.Findings[ oNode.FindingCode ] : oNode.Category;

            // The appendix passes whether a lead-in exists as bAllowPageBreak, so its category
            // breaks only happen then; otherwise appendix headings get class finding. A category
            // hidden from the body keeps its break with the hidden class added.
            if( oNode.BreakBeforeCategory && bAllowPageBreak != false )
            {
                sClass = oNode.ShowCategoryInBody ? "break" : "break hidden";
            }
            else if( bUseFinding )
            {
                sClass = "finding";
            }

            _AppendElementPrint( "category", "h2", sLabel, sClass );
            // Only export headings are counted; the screen path never touches _CategoryCount.
            _CategoryCount++;
        }

        /// <summary>
        /// bEnableExpanding is used only on screen, and bPageBreak only in export.
        /// </summary>
        private void _AppendSection( string sLabel, bool bEnableExpanding = true, bool bPageBreak = false )
        {
            if( _IsExport )
            {
                _AppendSectionPrint( sLabel, bPageBreak );
            }
            else
            {
                _AppendSectionScreen( sLabel, bEnableExpanding );
            }
        }

        /// <summary>
        /// Section heading ID is h:0:0:&lt;node count&gt;; only sections with expanding enabled get
        /// type="tree".
        /// </summary>
        private void _AppendSectionScreen( string sLabel, bool bEnableExpanding )
        {
            string sNodeId = "h:0:0:" + _NodeCount;

            _AppendControlScreenTree( "section", "h1", sNodeId, sLabel, null, bEnableExpanding );
        }

        /// <summary>
        /// An h1 heading with the break class when a page break is wanted, followed by an open
        /// section container.
        /// </summary>
        private void _AppendSectionPrint( string sLabel, bool bPageBreak )
        {
            string sClass = bPageBreak ? "break" : null;

            _AppendElementPrint( "section", "h1", sLabel, sClass );
        }

        /// <summary>
        /// Runs one pass over the node rows, either the main report body or the findings appendix,
        /// into the body stack.
        /// </summary>
        private void _AppendNodes( bool bAppendix = false )
        {
            if( _Operator.HasError )
            {
                return;
            }

            // Per-pass state is reset so the first row compares against no previous node or topic.
            _RenderSection = _RenderSections.MainReport;
            _LastNode = null;
            _LastTopic = null;
            _RenderingAppendix = bAppendix;
            _CategoryCount = 0;

            // Outside appendix-only mode the appendix is drawn only if the main pass met a
            // finding; appendix-only mode has no main pass, so it skips this check.
            if( !_IsExportAppendixOnly && _RenderingAppendix && _FindingCount == 0 )
            {
                return;
            }

            // Counters restart at zero, so each pass numbers findings from A-1, B-1 and C-1.
            _ClearFindingCounts();
            _OpenNodeReader( false );

            try
            {
                if( _RenderingAppendix )
                {
                    _AppendNodeFindings();
                }
                else
                {
                    _AppendNodeBody();
                }

                // Containers the rows left open are closed and attached, so nothing stays detached
                // on the stack.
                _ContainerEndOrphaned();
            }
            catch( Exception e )
            {
                string sWhichReport = _RenderingAppendix ? "finding appendix" : "main report";

                _Operator.ErrorMessage = "An error occurred when attempting to generate the project " + sWhichReport + "." +
                    "\n\nThe error is as follows:\n\n" + Operator.GetErrorMessage( e );
            }

            // The reader is closed whether the pass succeeded or its error was stored.
            DataBase.CloseDataReader( _NodeReader );
        }

        /// <summary>
        /// Walks the rows in order, closing the previous row's containers before adding category,
        /// topic, tile and finding output; it is used for both the main body and the summary.
        /// </summary>
        private void _AppendNodeBody( bool bIsSummary = false )
        {
            // The summary gets its own Report Summary section that breaks the page in export; the
            // main body uses the report title with no break.
            string sReport = bIsSummary ? "Report Summary" : _Operator.Project.ReportTitle;

            _AppendSection( sReport, true, bIsSummary );

            while( _NodeReader.Read() )
            {
                PublishNode oNode = new PublishNode( this, _NodeReader );

                // Containers of the previous row close first, by the node's flags, before any new
                // heading is added.
                _AppendCloseLastContainer( oNode );

                if( oNode.AppendNewCategory )
                {
                    _AppendCategory( oNode );
                }

                // A topic row adds only a heading and updates both _LastTopic and _LastNode; it
                // carries no tile or finding.
                if( oNode.AppendNewTopic )
                {
                    _AppendTopic( oNode );

                    _LastTopic = oNode;
                    _LastNode = oNode;
                }
                else
                {
                    // Tile and finding are independent checks, so one row can add a tile, a
                    // finding or both.
                    if( oNode.AppendNewTile )
                    {
                        _AppendTile( oNode );
                    }

                    if( oNode.IsFinding )
                    {
                        _AppendFinding( oNode );
                    }

                    _LastNode = oNode;
                }
            }

            // Drops a trailing topic or category heading whose container stayed empty.
            _AppendRemoveEmptyNodes();
        }

        /// <summary>
        /// Findings appendix: an optional lead-in, one heading per finding code with its tiles and
        /// findings, then an optional closing note.
        /// </summary>
        private void _AppendNodeFindings()
        {
            PublishNode oNode;
            // bShowTools is passed as the section's page-break flag, so appendix-only exports
            // start the section without a break.
            bool bShowTools = !_IsExportAppendixOnly;
            string sFindingsLeadIn = _Operator.Project.PropertyValues[ FennoTia.Common.Properties.FindingsLeadIn ];
            string sFindingsNote = _Operator.Project.PropertyValues[ FennoTia.Common.Properties.PostFindingsNote ];
            // A lead-in or note made only of whitespace counts as absent.
            bool bIncludeLeadIn = ! sFindingsLeadIn.Trim().IsEmpty();
            bool bIncludeNote = ! sFindingsNote.Trim().IsEmpty();
            bool bRenderedAFinding = false;
            string sNodeId;

            _AppendSection( "Findings & Recommendations", true, bShowTools );

            if( _IsExport )
            {
                // A hidden Appendix h2 is added unless categories force breaks and no lead-in
                // exists.
                if( !_Operator.Settings.PublishCategoryBreakBefore || bIncludeLeadIn )
                {
                    _AppendElement( "Appendix", "hidden", "h2" );
                }

                if( bIncludeLeadIn )
                {
                    _AppendElementValue( sFindingsLeadIn, "publish-container-avoid-break" );
                }
            }
            else
            {
                if( bIncludeLeadIn )
                {
                    sNodeId = "t:1:" + (int)FennoTia.Common.Properties.FindingsLeadIn + ":" + _NodeCount;
                    _AppendControlScreenTree( "tile", "h4", sNodeId, _Operator.Project.FindingsLeadInLabel );
                    _AppendElementValue( sFindingsLeadIn, "publish-tile-value" );
                    _ContainerEnd( "tile" );
                }
            }

            while( _NodeReader.Read() )
            {
                oNode = new PublishNode( this, _NodeReader );

                // A new code heading starts on the first row and whenever the code differs from
                // the previous row; the previous code's category container is closed first, and
                // only once one has been opened.
                if( _LastNode.IsNull() || !oNode.FindingCode.Equals( _LastNode.FindingCode ) )
                {
                    if( bRenderedAFinding )
                    {
                        _ContainerEnd( "category" );
                    }

                    // Every appendix category passes the lead-in flag as its page-break
                    // permission.
                    _AppendCategory( oNode, true, bIncludeLeadIn );
                    bRenderedAFinding = true;
                }

                _AppendTile( oNode );
                _AppendFinding( oNode );
                // Closes the tile wrapper and tile containers so each row starts again at the
                // category level.
                _ContainerEndAll( "tile" );

                _LastNode = oNode;
            }

            if( bRenderedAFinding )
            {
                _ContainerEnd( "category" );
            }

            if( !bIncludeNote )
            {
                return;
            }

            // In export the note gets its own container, with a hidden Note h4 and a break class
            // when categories force breaks; ending it with append attaches it to the section.
            if( _IsExport )
            {
                string sNoteClass = "finding-note";

                if( _Operator.Settings.PublishCategoryBreakBefore )
                {
                    _AppendElement( "Note", "break hidden", "h4" );
                    sNoteClass = "finding-note break";
                }

                _ContainerStart( sNoteClass, false, "finding-note" );
                _AppendElementValue( sFindingsNote, "publish-container-avoid-break" );
                _ContainerEnd( "finding-note", true );
            }
            else
            {
                // On screen the note is an expandable tile node using the note label, closed
                // straight after its value.
                sNodeId = "t:1:" + (int)FennoTia.Common.Properties.PostFindingsNote + ":" + _NodeCount;
                _AppendControlScreenTree( "tile", "h4", sNodeId, _Operator.Project.FindingsNoteLabel );
                _AppendElementValue( sFindingsNote, "publish-tile-value" );
                _ContainerEnd( "tile" );
            }
        }

        /// <summary>
        /// Renders the summary rows as a separate pass; finding numbers continue from the restored
        /// main-report counts because this pass does not clear them.
        /// </summary>
        private void _AppendSummary()
        {
            _LastNode = null;
            _LastTopic = null;
            _RenderingAppendix = false;
            // Opens only the summary rows; the Report Summary section then starts with a page
            // break in export.
            _OpenNodeReader( true );

            // A reader that failed to open, is closed or has no rows is skipped, and no summary
            // section appears.
            if( !_NodeReader.IsNull() && !_NodeReader.IsClosed && _NodeReader.HasRows )
            {
                try
                {
                    _AppendNodeBody( true );
                    _ContainerEndOrphaned();
                }
                catch( Exception e )
                {
                    _Operator.ErrorMessage = "An error occurred when attempting to generate the project summary." +
                                            "\n\nThe error is as follows:\n\n" + Operator.GetErrorMessage( e );
                }
            }

            DataBase.CloseDataReader( _NodeReader );
        }

        /// <summary>
        /// Closes containers in the order tile, topic, category, following the flags on the
        /// incoming node.
        /// </summary>
        private void _AppendCloseLastContainer( PublishNode oNode )
        {
            if( oNode.CloseLastTileContainer )
            {
                _ContainerEndAll( "tile" );
            }

            // An empty topic container is discarded together with its heading instead of being
            // appended; otherwise it is closed normally.
            if( oNode.CloseLastTopicContainer )
            {
                if( !_AppendRemoveEmptyNodes() )
                {
                    _ContainerEnd( "topic" );
                }

                _LastTopic = null;
            }

            if( oNode.CloseLastCategoryContainer )
            {
                _ContainerEnd( "category" );
            }
        }

        /// <summary>
        /// Removes the last child of the current container, which after an empty container is
        /// discarded is the heading that opened it, and reports whether that heading was a topic
        /// h3.
        /// </summary>
        private bool _AppendRemovingTopic()
        {
            Div oDiv = _NodeStack.Peek();
            int iCnt = oDiv.Controls.Count - 1;

            if( iCnt < 0 )
            {
                return false;
            }

            // The tag comparison ignores case, and a heading with no tag name counts as not a
            // topic.
            bool bIsTopic = ( oDiv.Controls[ iCnt ] as HtmlGenericControl ).TagName.IfNull( "" ).Equals( "h3", StringComparison.OrdinalIgnoreCase );

            oDiv.Controls.RemoveAt( iCnt );

            return bIsTopic;
        }

        /// <summary>
        /// Returns "category" or "topic" when the current container is empty and its class ends
        /// with one of those words, as the publish-container- classes from _ContainerStart do;
        /// otherwise null.
        /// </summary>
        private string _AppendRemoveNodeType()
        {
            Div oDiv = _NodeStack.Peek();

            if( oDiv.Controls.Count > 0 )
            {
                return null;
            }

            string sClass = oDiv.Attributes[ "class" ];

            if( sClass.EndsWith( "category" ) )
            {
                return "category";
            }

            if( sClass.EndsWith( "topic" ) )
            {
                return "topic";
            }

            return null;
        }

        /// <summary>
        /// Repeatedly discards empty topic or category containers along with their headings,
        /// climbing upward, and returns true when at least one was removed.
        /// </summary>
        private bool _AppendRemoveEmptyNodes()
        {
            string sType = _AppendRemoveNodeType();

            if( sType == null )
            {
                return false;
            }

            while( sType != null )
            {
                // The empty container is popped without being attached, so it vanishes from the
                // tree.
                _ContainerEnd( sType, false );
                // After a topic is removed, _LastNode becomes a node for the same category; after
                // a category is removed it becomes null. Example: an empty topic under a category
                // that still holds tiles removes the h3 and stops at the category.
                _LastNode = _AppendRemovingTopic() ? new PublishNode( this, _LastNode.CategoryId ) : null;
                sType = _AppendRemoveNodeType();
            }

            return true;
        }

        /// <summary>
        /// Screen tree node: a heading whose wrapper toggles expansion and opens the context menu,
        /// followed by an open content container of sType.
        /// </summary>
        private void _AppendControlScreenTree( string sType, string sTag, string sNodeId, string sLabel, string sColorClass = null, bool bEnableSectionExpand = false )
        {
            HtmlGenericControl oNode = new HtmlGenericControl( sTag );
            Span oWrapper = new Span( false );
            Span oLabel = new Span( false );

            oLabel.InnerHtml = sLabel.ToHtml( true, false );
            oWrapper.Attributes[ "onclick" ] = "PublishNodeSwapState( this );";
            oWrapper.Attributes[ "oncontextmenu" ] = "PublishContextMenu( event, this );";
            oWrapper.Attributes[ "class" ] = sColorClass;
            oWrapper.Controls.Add( _GetIndicator() );
            oWrapper.Controls.Add( oLabel );
            oNode.ID = sNodeId;

            if( bEnableSectionExpand )
            {
                oNode.Attributes[ "type" ] = "tree";
            }

            oNode.Controls.Add( oWrapper );
            _AppendInCurrentNode( oNode );
            // The content container opens after the heading with the same node number, so the
            // indicator, the heading ID and node_<n> agree.
            _ContainerStart( sType );
        }

        /// <summary>
        /// Screen table label: a div with the tile's colour class on its span and a trailing colon,
        /// appended to the current row.
        /// </summary>
        private void _AppendControlScreenTable( string sNodeId, string sLabel, string sColorClass = null )
        {
            Div oDiv = new Div( false );
            Span oSpan = new Span( false );
            string sRightText = _Operator.Settings.PublishCategoryTableLabelsRight ? "-right" : "";
            string sClass = "publish-tile-table-label" + sRightText;

            oSpan.InnerHtml = ( sLabel + ":" ).ToHtml( true, false );
            oSpan.Attributes[ "oncontextmenu" ] = "PublishContextMenu( event, this );";
            oSpan.Attributes[ "class" ] = sColorClass;
            oDiv.ID = sNodeId;
            oDiv.Attributes[ "class" ] = sClass;
            // The label type attribute sets these apart from tree headings, which get no type
            // unless they are expandable sections.
            oDiv.Attributes[ "type" ] = "label";
            oDiv.Controls.Add( oSpan );
            _AppendInCurrentNode( oDiv );
        }

        /// <summary>
        /// Starts a table row by pushing it as the current node and counting it under the tile key,
        /// so closing tile containers pops the row and attaches it to its parent.
        /// </summary>
        private void _AppendTableRow()
        {
            Div oDiv = new Div( false );

            oDiv.Attributes[ "class" ] = "publish-tile-table-row";
            // Pushing, not appending, is what makes later label and value elements land inside the
            // row.
            _AppendAdjacentToCurrentNode( oDiv );

            // The tile count is raised directly because this path bypasses _ContainerStart.
            if( _OpenContainers.ContainsKey( "tile" ) )
            {
                _OpenContainers[ "tile" ]++;
            }
            else
            {
                _OpenContainers[ "tile" ] = 1;
            }
        }

        /// <summary>
        /// Export heading: converts the text with ToHtml, appends it with the given tag and opens a
        /// node container of sType after it.
        /// </summary>
        private void _AppendElementPrint( string sType, string sTag, string sValue, string sClassName = null )
        {
            _AppendElement( sValue.ToHtml( true, false ), sClassName, sTag );
            _ContainerStart( sType );
        }

        /// <summary>
        /// Appends raw markup, so callers must pass already converted HTML; table values are always
        /// a div whatever tag is asked for.
        /// </summary>
        private void _AppendElement( string sValue, string sClassName = null, string sTag = "div" )
        {
            // A null class counts as not a table value.
            bool bIsTable = sClassName.IfNull( "" ).Equals( "publish-tile-table-value" );
            HtmlGenericControl oLabel = bIsTable ? (HtmlGenericControl)new Div( false ) : new HtmlGenericControl( sTag );

            oLabel.InnerHtml = sValue;
            oLabel.Attributes[ "class" ] = sClassName;
            _AppendInCurrentNode( oLabel );
        }

        /// <summary>
        /// Substitutes placeholders in a stored value and appends it; null or whitespace-only
        /// values show [ No Content ] instead.
        /// </summary>
        private void _AppendElementValue( string sValue, string sClassName = null )
        {
            if( sValue.IfNull( "" ).Trim().IsEmpty() )
            {
                _AppendElement( "[ No Content ]", sClassName );
                return;
            }

            // OverallRating gets its custom div format and the currency labels get their amount
            // formats, so the simple step skips both groups.
            Labels[] oExcludeLabels = { Labels.OverallRating };
            Labels[] oCurrencyLabels = { Labels.FairMarketValue, Labels.ReplacementCost };
            List<Labels> oSimpleList = new List<Labels>();

            oSimpleList.AddRange( oExcludeLabels );
            oSimpleList.AddRange( oCurrencyLabels );
            // Plain-text substitutions run before ToHtml; the steps that insert markup run after
            // it, so their tags are not converted along with the text.
            _SubstituteSimple( ref sValue, oSimpleList );
            SubstituteInspectors( ref sValue, _Operator.Settings );
            sValue = sValue.ToHtml( true, false );
            // The page-break placeholder is matched in its converted form, so this step runs after
            // ToHtml.
            _SubstitutePageBreak( ref sValue );
            _SubstituteCustom( ref sValue, oExcludeLabels );
            _SubstituteCurrency( ref sValue, oCurrencyLabels );
            _SubstituteInspectorSignatures( ref sValue );

            // Values not ending in a tag get a trailing line break, so text followed by [:Label:]
            // wrapped in a div is left as it is.
            if( !sValue.EndsWith( ">" ) )
            {
                sValue += "<br>";
            }

            _AppendElement( sValue, sClassName );
        }

        /// <summary>
        /// Adds a div that forces a page break after itself; on screen it does nothing.
        /// </summary>
        private void _AppendPageBreak()
        {
            if( !_IsExport )
            {
                return;
            }

            Div oDiv = new Div( true );

            oDiv.Attributes[ "style" ] = "page-break-after: always;";
            _AppendInCurrentNode( oDiv );
        }

        /// <summary>
        /// Adds a control inside the top element of the active stack without changing the stack.
        /// </summary>
        private void _AppendInCurrentNode( HtmlGenericControl oControl )
        {
            _NodeStack.Peek().Controls.Add( oControl );
        }

        /// <summary>
        /// Pushes the control so it becomes the current node; it reaches its parent only when
        /// _ContainerEnd pops it with bAppend set.
        /// </summary>
        private void _AppendAdjacentToCurrentNode( Div oControl )
        {
            _NodeStack.Push( oControl );
        }

        /// <summary>
        /// Appends a Photos section listing every attachment of the project, with a page break in
        /// export.
        /// </summary>
        private void _AppendPhotoAppendix()
        {
            if( _Operator.HasError )
            {
                return;
            }

            List<int> oList = _GetPhotoIdList( -1, -1 );

            // No photos, or a failed lookup, means no Photos section at all.
            if( oList.IsNull() || oList.Count == 0 )
            {
                return;
            }

            // Both the screen and export section paths open a section container, which
            // _ContainerEnd("section") closes after the photos.
            _AppendSection( "Photos", false, true );

            if( _IsExport )
            {
              _AppendElement( "Appendix", "hidden", "h2" );
            }

            _AppendPhotos( oList );
            _ContainerEnd( "section" );
        }

        /// <summary>
        /// Lays out attachment images two per row inside a non-node image container.
        /// </summary>
        private void _AppendPhotos( List<int> oList )
        {
            // A null list means the lookup failed, and an error element is shown in place of the
            // images.
            if( oList.IsNull() )
            {
              _AppendElement( "An error occurred during rendering attachments", "publish-image-error", "div" );
              return;
            }

            if( oList.Count == 0 )
            {
                return;
            }

            string sDomain = _IsExport ? _Operator.Page.Request.GetDomainPath() : "";
            string sApp = _Operator.Page.Request.GetAppFolderPath();
            string sAction = "AJAX/Attachment/View.ashx";
            string sPath = sDomain + sApp + sAction;
            string sQueryString = "&p=" + _Operator.ProjectId + "&i=";
            int iCnt = 0;
            string sPrms = "";
            Div oBlock = null;
            Div oDiv = null;
            HtmlImage oIMG = null;

            // The image container is opened with bIsNode false, so no node number is used and it
            // never renders collapsed.
            _ContainerStart( "image", false );

            foreach( int iAttachmentId in oList )
            {
                // Rows are appended only once full or after the loop. Trace for three images: the
                // first opens a row, the second fills it, the third appends that row and opens a
                // new one, and the final append adds the row holding one image.
                if( iCnt == 2 )
                {
                    _AppendInCurrentNode( oBlock );
                    iCnt = 0;
                }

                if( iCnt == 0 )
                {
                    oBlock = new Div( true );
                    oBlock.Attributes[ "class" ] = "publish-container-image-row";
                }

                sPrms = sQueryString + iAttachmentId;
                oDiv = new Div( false );
                oIMG = new HtmlImage();
                oIMG.Src = sPath.ToUrl( sPrms );
                oDiv.Controls.Add( oIMG );
                oBlock.Controls.Add( oDiv );
                iCnt++;
            }

            // oBlock is never null here, since an empty list returned earlier.
            _AppendInCurrentNode( oBlock );
            _ContainerEnd( "image" );
        }

        /// <summary>
        /// Returns attachment IDs for a project, tile and finding; callers pass -1 for a tile or
        /// finding they are not narrowing by, and the value reaches the stored procedure unchanged.
        /// </summary>
        private List<int> _GetPhotoIdList( int iTileId, int iFindingId )
        {
            Dictionary<string, object> oDic = new Dictionary<string, object>();

            oDic.Add( "@project_id", _Operator.ProjectId );
            oDic.Add( "@tile_id", iTileId );
            oDic.Add( "@finding_id", iFindingId );

            string sSpName = "get_publish_attachments";
            string sSQL = DataBase.GetQuery( sSpName, oDic );
            DbDataReader oReader = null;
            List<int> oList = new List<int>();

            try
            {
                oReader = DataBase.OpenDataReader( _Operator.Connection, sSQL, oDic );

                while( oReader.Read() )
                {
                    oList.Add( (int)oReader[ "attachment_id" ] );
                }
            }
            catch
            {
                // Any failure while opening or reading returns null instead of a partial list; the
                // reader is closed in both cases.
                oList = null;
            }

            DataBase.CloseDataReader( oReader );

            return oList;
        }

        #endregion
        #region Cover Page methods

        /// <summary>
        /// Skipped on error or when the cover page setting is off; on screen the content is wrapped
        /// in a non-expanding Cover Page section and a cover-screen container keyed section.
        /// </summary>
        private void _AppendCoverPage()
        {
            if( _Operator.HasError || !_Operator.Settings.PublishIncludeCoverPage )
            {
                return;
            }

            // Must be set before anything is appended, so that in export _NodeStack sends the
            // cover content to the cover stack.
            _RenderSection = _RenderSections.CoverPage;

            if( !_IsExport )
            {
                _AppendSection( "Cover Page", false );
                _ContainerStart( "cover-screen", false, "section" );
            }

            _AppendCoverCompany();
            _AppendCoverProduct();
            _AppendCoverFooter();

            if( !_IsExport )
            {
                _ContainerEndOrphaned();
            }
        }

        /// <summary>
        /// Builds the company block from the logo, name and slogan, adjusting the configured logo
        /// position to what actually exists.
        /// </summary>
        private void _AppendCoverCompany()
        {
            Div oContainer = new Div( true );
            Div oTable = new Div( true );
            Div oBox = new Div( true );
            Div oTitle = new Div( true );
            Div oSlogan = new Div( true );
            Div oLogo = new Div( true );

            Settings.LogoPositions oPosition = _Operator.Settings.CompanyLogoPosition;
            bool bHasLogo = ! _Operator.Settings.CompanyLogo.IsNull();
            bool bHasTitle = ! _Operator.Settings.CompanyName.IsEmpty();
            bool bHasSlogan = ! _Operator.Settings.CompanySlogan.IsEmpty();
            bool bOnlyText = oPosition == Settings.LogoPositions.TextOnly;
            bool bOnlyLogo = oPosition == Settings.LogoPositions.LogoOnly;

            // if the configured position cannot be made then force the
            // current position of the logo or text as appropriate

            if( bOnlyLogo && ! bHasLogo )
            {
                // A logo-only position with no logo falls back to text only.
                oPosition = Settings.LogoPositions.TextOnly;
            }
            else if( bOnlyText && ! bHasTitle && bHasLogo )
            {
                // A text-only position with no name but a logo falls back to logo only; with
                // neither, it stays text only.
                oPosition = Settings.LogoPositions.LogoOnly;
            }
            else if( !bOnlyLogo && !bOnlyText )
            {
                if( !bHasLogo )
                {
                    // Combined positions drop to text only without a logo, or to logo only without
                    // a name.
                    oPosition = Settings.LogoPositions.TextOnly;
                }
                else if( !bHasTitle )
                {
                    oPosition = Settings.LogoPositions.LogoOnly;
                }
            }

            // evaluate the ultimate choice for the position of the logo and text

            bOnlyText = oPosition == Settings.LogoPositions.TextOnly;
            // The flags are recomputed from the final position before any markup is built.
            bOnlyLogo = oPosition == Settings.LogoPositions.LogoOnly;

            // The position's enum name, run through SeparateWords with dashes for spaces and
            // lowercased, becomes the class suffix shared by the table, box and logo.
            string sPosition = "-" + oPosition.ToString().SeparateWords(false).Replace(" ", "-").ToLower();

            // add image of logo

            if ( ! bOnlyText ) {
                // The logo image comes from the publish logo handler, with the domain path added
                // in export.
                HtmlImage oIMG = new HtmlImage();
                string sDomain = _IsExport ? _Operator.Page.Request.GetDomainPath() : "";
                string sApp = _Operator.Page.Request.GetAppFolderPath();
                string sAction = "AJAX/Publish/Logo.ashx";
                string sURL = sDomain + sApp + sAction;
                string sIMG = sURL.ToUrl();

                oIMG.Src = sIMG;
                oIMG.Attributes[ "class" ] = "publish-cover-company-logo";
                oLogo.Controls.Add( oIMG );
                oLogo.Attributes[ "class" ] = "publish-cover-company-logo" + sPosition;
            }

            // this section sets up the parent and optional current positioning containers

            oContainer.Attributes[ "class" ] = "publish-cover-company-container";
            // The table and box always get the position class, even when one of them ends up
            // empty.
            oTable.Attributes[ "class" ] = "publish-cover-company-table" + sPosition;
            oBox.Attributes[ "class" ] = "publish-cover-company-box" + sPosition;

            // add title and optional slogan

            if ( ! bOnlyLogo ) {
                // The name and slogan are added only when present; the slogan can appear without a
                // name.
                if( bHasTitle ) {
                    oTitle.InnerText = _Operator.Settings.CompanyName;
                    oTitle.Attributes[ "class" ] = "publish-cover-company-name";
                    oBox.Controls.Add( oTitle );
                }

                if( bHasSlogan ) {
                    oSlogan.InnerText = _Operator.Settings.CompanySlogan;
                    oSlogan.Attributes[ "class" ] = "publish-cover-company-slogan";
                    oBox.Controls.Add( oSlogan );
                }
            }

            // ensure the logo is added to the DOM in the right location with respect
            // to any required wrapping container that may hold a single child.

            if( oPosition == Settings.LogoPositions.TextOnly ) {
                // TextOnly uses only the box, LogoOnly only the logo, LeftOfText and AboveText put
                // the logo first, and every other position puts the box first.
                oTable.Controls.Add( oBox );
            } else if( oPosition == Settings.LogoPositions.LogoOnly ) {
                oTable.Controls.Add( oLogo );
            } else if( oPosition == Settings.LogoPositions.LeftOfText || oPosition == Settings.LogoPositions.AboveText ) {
                oTable.Controls.Add( oLogo );
                oTable.Controls.Add( oBox );
            } else {
                oTable.Controls.Add( oBox );
                oTable.Controls.Add( oLogo );
            }

            oContainer.Controls.Add( oTable );
            _AppendInCurrentNode( oContainer );
        }

        /// <summary>
        /// Builds the cover's project title with the designation, the first cover photo and the
        /// cover description, in that order.
        /// </summary>
        private void _AppendCoverProduct()
        {
            Div oContainer = new Div( true );
            Div oTable = new Div( true );
            Div oCell1 = new Div( true );
            Div oTitle = new Div( true );
            Div oImage = new Div( true );
            Div oDescContainer = new Div( true );
            Div oDescTable = new Div( true );
            Div oCell2 = new Div( true );
            Span oDesc = new Span( false );
            // The photo list is fetched even when empty; only its first ID is used.
            List<int> oPhotos = _GetPhotoIdList( (int)FennoTia.Common.Properties.CoverPage, -1 );
            string sDescription = _Operator.Project.PropertyValues[ FennoTia.Common.Properties.CoverPage ].IfNull( "" ).Trim();
            string sNum = "p:0:" + (int)FennoTia.Common.Properties.CoverPage + ":";
            bool bUseFilm = ! oPhotos.IsNull() && oPhotos.Count > 0;
            // The designation appears only when it is not empty and its display flag is set.
            bool bUseName = !_Operator.Project.QuotedDesignation.IsEmpty() && _Operator.Project.PropertyDisplay[FennoTia.Common.Properties.ProductDesignation];
            bool bUseDesc = ! sDescription.IsNull();

            // setup Product

            oTitle.Attributes[ "class" ] = "publish-cover-project-title";
            oTitle.InnerText = _Operator.Project.PublishTitle;
            oCell1.Attributes[ "class" ] = "publish-cover-project-title-cell";
            oTable.Attributes[ "class" ] = "publish-cover-project-title-table";
            oContainer.Attributes[ "class" ] = "publish-cover-project-title-container";

            // setup Film

            oImage.Attributes[ "class" ] = "publish-cover-project-image-container";

            // setup Description

            oDesc.Attributes[ "class" ] = "hand";
            oCell2.Attributes[ "class" ] = "publish-cover-project-description-cell";
            oDescTable.Attributes[ "class" ] = "publish-cover-project-description-table";
            oDescContainer.Attributes[ "class" ] = "publish-cover-project-description-container";

            // add title

            oCell1.Controls.Add( oTitle );

            // add address

            if( bUseName )
            {
                Div oTextContainer = new Div( true );

                oTextContainer.Attributes[ "class" ] = "publish-cover-project-name";
                oTextContainer.InnerText = _Operator.Project.QuotedDesignation;
                oCell1.Controls.Add( oTextContainer );
            }

            oTable.Controls.Add( oCell1 );
            oContainer.Controls.Add( oTable );
            // The title block is appended before the image container.
            _AppendInCurrentNode( oContainer );

            // add film image

            if( bUseFilm )
            {
                // The image link carries the project ID and the first attachment ID, with the
                // domain path added in export.
                HtmlImage oIMG = new HtmlImage();
                string sDomain = _IsExport ? _Operator.Page.Request.GetDomainPath() : "";
                string sApp = _Operator.Page.Request.GetAppFolderPath();
                string sAction = "AJAX/Attachment/View.ashx";
                string sURL = sDomain + sApp + sAction;
                string sPrms = "&p=" + _Operator.ProjectId + "&i=" + oPhotos[0];

                oIMG.Src = sURL.ToUrl( sPrms );
                oIMG.Attributes[ "class" ] = "publish-cover-project-image";
                oIMG.Attributes[ "oncontextmenu" ] = "PublishContextMenu( event, this );";
                oImage.ID = sNum + "0";
                oImage.Controls.Add( oIMG );
            }

            // add description

            _AppendInCurrentNode( oImage );

            // The description cell gets a context menu and is wrapped in its table and container;
            // the image and description containers are both appended, even when empty.
            if( bUseDesc )
            {
                oDesc.InnerHtml = sDescription.ToHtml( true, false );
                oDesc.Attributes[ "oncontextmenu" ] = "PublishContextMenu( event, this );";
                oCell2.ID = sNum + "0";
                oCell2.Controls.Add( oDesc );
                oDescTable.Controls.Add( oCell2 );
                oDescContainer.Controls.Add( oDescTable );
            }

            _AppendInCurrentNode( oDescContainer );
        }

        /// <summary>
        /// Builds the cover footer: the mailing address on one side, and phone, web and email on
        /// separate lines on the other.
        /// </summary>
        private void _AppendCoverFooter()
        {
            Div oContainer = new Div( true );
            Div oTable = new Div( true );
            Div oAddr = new Div( true );
            Div oCont = new Div( true );
            string sContact = _Operator.Settings.CompanyPhoneNumber.IfNull( "" ).Trim()
                            + "\n" + _Operator.Settings.CompanyWebAddress.IfNull( "" ).Trim()
                            + "\n" + _Operator.Settings.CompanyEmailAddress.IfNull( "" ).Trim();
            // Doubled newlines from one empty field collapse, and the ends are trimmed; example:
            // phone P, empty web, email E gives P, newline, E.
            string sClean = sContact.Replace( "\n\n", "\n" ).Trim();

            oAddr.Attributes[ "class" ] = "publish-cover-footer-cell-address";
            oAddr.InnerHtml = _Operator.Settings.CompanyMailingAddress.ToHtml( true, false );
            oCont.Attributes[ "class" ] = "publish-cover-footer-cell-contact";
            oCont.InnerHtml = sClean.ToHtml( true, false );
            oTable.Attributes[ "class" ] = "publish-cover-footer-table";
            oContainer.Attributes[ "class" ] = "publish-cover-footer-container";
            oTable.Controls.Add( oAddr );
            oTable.Controls.Add( oCont );
            oContainer.Controls.Add( oTable );
            _AppendInCurrentNode( oContainer );
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Root elements of the rendered parts, read by PDF after construction.
        /// </summary>
        public Div Body { get { return _Body; } }
        public Div Cover { get { return _Cover; } }
        public Div Title { get { return _Title; } }
        /// <summary>
        /// Exposed so code holding this publisher, such as each PublishNode built with it, can read
        /// the previous row, the last topic and the pass type.
        /// </summary>
        public PublishNode LastNode { get { return _LastNode; } }
        public PublishNode LastTopic { get { return _LastTopic; } }
        public bool RenderingAppendix { get { return _RenderingAppendix; } }

        /// <summary>
        /// Reads the category-break setting directly, with nothing cached.
        /// </summary>
        public bool ForceBreakBeforeCategory
        {
            get
            {
                return _Operator.Settings.PublishCategoryBreakBefore;
            }
        }

        public bool ShowCategoryInBody
        {
            get
            {
                // Reduces to: true when categories do not force a break, or when the placement is
                // anything but InHeaderOnly.
                return ( !ForceBreakBeforeCategory ||
                         ForceBreakBeforeCategory && _Operator.Settings.PublishCategoryPlacement !=
                         Settings.CategoryPositions.InHeaderOnly );
            }
        }

        public int CategoryCount
        {
            get { return _CategoryCount; }
        }

        #endregion
        #region Private properties

        /// <summary>
        /// Both export modes count as export; only Screen does not.
        /// </summary>
        private bool _IsExport
        {
            get { return _RenderMode != RenderModes.Screen; }
        }

        private bool _IsExportAppendixOnly
        {
            get { return _RenderMode == RenderModes.ExportAppendixOnly; }
        }

        /// <summary>
        /// On screen every part renders into the body stack, so cover and title appear inline in
        /// the report; in export the current section picks the stack, and the title stack is the
        /// fallback.
        /// </summary>
        private Stack<Div> _NodeStack
        {
            get
            {
                if( !_IsExport || _RenderSection == _RenderSections.MainReport )
                {
                    return _BodyContainer;
                }

                if( _RenderSection == _RenderSections.CoverPage )
                {
                    return _CoverContainer;
                }

                return _TitleContainer;
            }
        }

        #endregion
        #region Constructors and init methods

        /// <summary>
        /// Screen renders the interactive tree; the export modes render print markup for the full
        /// report or for the cover plus findings appendix.
        /// </summary>
        public enum RenderModes { Screen = 0, ExportFullReport = 1, ExportAppendixOnly = 2 }
        private enum _IncludeNodes { SummaryOnly = 0, IncludeSummary = 200, ExcludeSummary = 1000 }
        /// <summary>
        /// Selects the output stack in export through _NodeStack.
        /// </summary>
        private enum _RenderSections { CoverPage = 0, TitlePage = 1, MainReport = 2 }

        /// <summary>
        /// Renders every part in a fixed order; the finding counters are snapshotted between the
        /// main and appendix passes so that summary numbering continues from the main report.
        /// </summary>
        public Publisher( Operator oOperator, RenderModes oRenderMode )
        {
            _Operator = oOperator;
            _RenderMode = oRenderMode;
            // Each stack starts with its root element, which _GetStack also stores in the matching
            // field passed by ref.
            _CoverContainer = _GetStack( ref _Cover, "publish-container-cover-print", "PublishCoverPage" );
            _TitleContainer = _GetStack( ref _Title, "publish-container-cover-print", "PublishTitlePage" );
            // The body root gets class publish-container in export and b10 on screen, where it
            // also gets an ID.
            _BodyContainer = _GetStack( ref _Body, _IsExport ? "publish-container" : "b10", "PublishMainReport" );
            _NodeExpandStates = _Operator.PublishNodeStates;
            _FocusNode = _Operator.PublishFocusNode;
            _OpenContainers = new Dictionary<string, int>();
            // The connection is opened here and closed at the end of both paths; reader and photo
            // lookups use it throughout.
            _Operator.OpenConnection();

            // Appendix-only output renders just the cover and the findings appendix, with no title
            // page, summary or photo appendix.
            if( _IsExportAppendixOnly )
            {
                _AppendCoverPage();
                _AppendNodes( true );
                _Operator.CloseConnection();
                return;
            }

            _AppendCoverPage();
            _AppendTitlePage();
            _AppendNodes();

            // Example: if the main report used A-1 to A-3, the appendix renumbers from A-1, and
            // after the restore the summary's first A finding is A-4.
            _CacheFindingCounts();

            if( _Operator.Settings.PublishFindingUseAppendix )
            {
                _AppendNodes( true );
            }

            _RestoreFindingCounts();

            // Summary placement decides where the summary pass runs, before or after the photo
            // appendix; other placements add no separate summary pass here.
            if( _Operator.Settings.PublishSummaryPlacement == Settings.SummaryPositions.BeforePhotos )
            {
                _AppendSummary();
            }

            _AppendPhotoAppendix();

            if( _Operator.Settings.PublishSummaryPlacement == Settings.SummaryPositions.AtEnd )
            {
                _AppendSummary();
            }

            _Operator.CloseConnection();
        }

        private Publisher() { }

        /// <summary>
        /// Opens the rows for the next pass, using the appendix procedure or the project procedure
        /// with its include option.
        /// </summary>
        private void _OpenNodeReader( bool bSummaryOnly = false )
        {
            // Not-started entries are shown only when the setting allows; otherwise the completed
            // status is sent.
            Statuses oStatus = _Operator.Settings.PublishEntryDisplayNotStarted ? Statuses.NotStarted : Statuses.Completed;
            bool bGetSummaryAlong = _Operator.Settings.PublishSummaryPlacement == Settings.SummaryPositions.NaturalFlow;
            _IncludeNodes oHow = bGetSummaryAlong ? _IncludeNodes.IncludeSummary : _IncludeNodes.ExcludeSummary;

            // Summary-only overrides the placement choice; natural-flow placement otherwise brings
            // summary rows in with the body.
            oHow = bSummaryOnly ? _IncludeNodes.SummaryOnly : oHow;

            Dictionary<string, object> oDic = new Dictionary<string, object>();

            oDic.Add( "@project_id", _Operator.ProjectId );
            oDic.Add( "@status_id", (int)oStatus );

            // The appendix procedure gets only the project and status parameters.
            if( !_RenderingAppendix )
            {
                oDic.Add( "@include", (int)oHow );
            }

            string sSpName = _RenderingAppendix ? "get_publish_findings" : "get_publish_project";
            string sSQL = DataBase.GetQuery( sSpName, oDic );

            try
            {
                // Read ahead: each row's photos are read on the same connection, which holds one
                // open reader at a time.
                _NodeReader = DataBase.GetDataTable( _Operator.Connection, sSQL, oDic ).CreateDataReader();
            }
            catch( Exception e )
            {
                // On failure _NodeReader is not reassigned, and the error reaches callers through
                // ErrorMessage.
                _Operator.ErrorMessage = "An error occurred when attempting to obtain the project publish data." +
                                         "\n\nThe error is as follows:\n\n" + Operator.GetErrorMessage( e );
            }
        }

        /// <summary>
        /// Creates a stack whose bottom element is a new root Div with the given class, also
        /// assigned to the field passed by ref.
        /// </summary>
        private Stack<Div> _GetStack( ref Div oChild, string sClass, string sScreenId )
        {
            Stack<Div> oStack = new Stack<Div>();

            oChild = new Div( true );

            // Root IDs are set only on screen.
            if( !_IsExport )
            {
                oChild.ID = sScreenId;
            }

            oChild.Attributes[ "class" ] = sClass;
            oStack.Push( oChild );

            return oStack;
        }

        /// <summary>
        /// A node number missing from the expand states counts as collapsed.
        /// </summary>
        private bool _IsNodeExpanded()
        {
            return _NodeExpandStates.ContainsKey( _NodeCount ) && _NodeExpandStates[ _NodeCount ];
        }

        /// <summary>
        /// Expansion marker for the node about to be opened; it reads _NodeCount before
        /// _ContainerStart advances it.
        /// </summary>
        private Span _GetIndicator()
        {
            Span oTree = new Span( false );

            oTree.InnerHtml = _IsNodeExpanded() ? "&#9660;" : "&#9658;";
            oTree.Attributes[ "class" ] = "l5 r5";

            return oTree;
        }

        /// <summary>
        /// Pushes a new container div as the current node and counts it under sKey, which falls
        /// back to sType through IfNullOrEmpty. Node containers also use up a node number and, on
        /// screen, get node_&lt;n&gt; and are hidden when collapsed.
        /// </summary>
        private void _ContainerStart( string sType, bool bIsNode = true, string sKey = null )
        {
            sKey = sKey.IfNullOrEmpty( sType );
            bool bContainerIsOpen = _OpenContainers.ContainsKey( sKey );
            Div oDiv = new Div( true );
            // Non-node containers count as expanded, so they are never hidden.
            bool bIsNodeExpanded = bIsNode ? _NodeExpandStates.ContainsKey( _NodeCount ) && _NodeExpandStates[ _NodeCount ] : true;

            if( !bContainerIsOpen )
            {
                _OpenContainers[ sKey ] = 0;
            }

            if( !sType.IsNull() )
            {
                oDiv.Attributes[ "class" ] = "publish-container-" + sType;
            }

            if( !_IsExport )
            {
                if( bIsNode )
                {
                    oDiv.Attributes[ "id" ] = "node_" + _NodeCount;

                    if( !bIsNodeExpanded )
                    {
                        oDiv.Attributes[ "style" ] = "display: none;";
                    }
                }
            }

            // The count rises after the key is created, so a key seen for the first time ends at
            // 1.
            _OpenContainers[ sKey ]++;
            _NodeCount += bIsNode ? 1 : 0;
            _AppendAdjacentToCurrentNode( oDiv );
        }

        /// <summary>
        /// Pops every container counted under the key, attaching each to its parent, then leaves
        /// the key at zero even if it was absent.
        /// </summary>
        private void _ContainerEndAll( string sKey = null )
        {
            if( _OpenContainers.ContainsKey( sKey ) )
            {
                while( _OpenContainers[ sKey ] > 0 )
                {
                    _ContainerEnd( sKey );
                }
            }

            _OpenContainers[ sKey ] = 0;
        }

        /// <summary>
        /// Pops the current node and, when bAppend is true, attaches it to the new top, its parent;
        /// with bAppend false the container is discarded.
        /// </summary>
        private void _ContainerEnd( string sKey, bool bAppend = true )
        {
            Div oDiv = _NodeStack.Pop();

            if( bAppend )
            {
                _AppendInCurrentNode( oDiv );
            }

            // Keys that were never counted, such as orphaned, only pop.
            if( _OpenContainers.ContainsKey( sKey.IfNull( "" ) ) )
            {
                _OpenContainers[ sKey.IfNull( "" ) ]--;
            }
        }

        /// <summary>
        /// Pops and attaches everything above the root, so unclosed content still ends up in the
        /// tree, then clears every count.
        /// </summary>
        private void _ContainerEndOrphaned()
        {
            while( _NodeStack.Count > 1 )
            {
                _ContainerEnd( "orphaned" );
            }

            _OpenContainers.Clear();
        }

        /// <summary>
        /// Resets the pass count and sets the A, B and C counters to zero.
        /// </summary>
        private void _ClearFindingCounts()
        {
            _FindingCount = 0;
            _FindingCounts = new Dictionary<string, int>();
            _FindingCounts.Add( "A", 0 );
            _FindingCounts.Add( "B", 0 );
            _FindingCounts.Add( "C", 0 );
        }

        /// <summary>
        /// Copies the three counters into a new dictionary so the appendix pass can reset them
        /// without losing the main report's values.
        /// </summary>
        private void _CacheFindingCounts()
        {
            _FindingCache = new Dictionary<string, int>();
            _FindingCache.Add( "A", _FindingCounts[ "A" ] );
            _FindingCache.Add( "B", _FindingCounts[ "B" ] );
            _FindingCache.Add( "C", _FindingCounts[ "C" ] );
        }

        private void _RestoreFindingCounts()
        {
            // The snapshot dictionary itself becomes the live one, so later increments also change
            // _FindingCache.
            _FindingCounts = _FindingCache;
        }

        /// <summary>
        /// Pre-increments the counter for the code, so the first B finding in a pass is B-1; a code
        /// other than A, B or C has no entry, and the dictionary indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private string _GetFindingNumber( string sFindingTypeCode )
        {
            return sFindingTypeCode + "-" + ( ++_FindingCounts[ sFindingTypeCode ] );
        }

        #endregion
    }
}
