/*
 * Builds a clickable menu as HTML child controls, appended in call order to one container. Items
 * carry an onclick that passes an action name to the page's CommonMenuAction script, and disabled
 * items get no handler. The static helpers create a Menu on a container and fill it either with
 * the project's label fields, a page-break entry and inspector fields, or with spelled-out
 * numbers, all sharing the action "*EditToolMenuItem".
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.Utilities;
using FennoTia.Common;

namespace FennoTia.WebApps
{
	public class Menu {
		private HtmlControl				_Container;

		public HtmlControl				Container							{ get { return _Container; } }


		public					Menu( HtmlControl oContainer ) {
			_Container						= oContainer;
		}

		public void				AddGroup( string sText ) {
			Div								oGroup					= new Div();
			oGroup.InnerText				= sText;
			oGroup.Attributes["class"]				= "menu-group";

			_Container.Controls.Add( oGroup );
		}

		/// <summary>
		/// An omitted or blank action defaults to the trimmed text with spaces turned to
		/// underscores, so "Save As" gives "Save_As". Text is HTML-encoded unless bIsHTML is set,
		/// and the action goes through ToScript before being placed inside the single-quoted script
		/// argument.
		/// </summary>
		public void				AddItem( string sText, string sAction = null, bool bEnabled = true, bool bIsHTML = false ) {
			sText			= sText.IfNull( "" ).Trim();

			sAction			= sAction.IfNull( "" ).Trim().IfEmpty( sText.Replace( " ", "_" ) );
			
			Div					oItem						= new Div();
			Span				oAction						= new Span( false );

			oItem.Attributes["class"]				= "menu-item";
			// A disabled item gets the "dim p5" classes and no onclick, so clicking it does
			// nothing.
			oAction.Attributes["class"]				= bEnabled ? "menu-item-on" : "dim p5";

			oAction.InnerHtml		= bIsHTML ? sText : sText.ToHtml();

			if ( bEnabled ) {
				oAction.Attributes["onclick"]			= "CommonMenuAction( event, '" + sAction.ToScript() + "' );";
			}

			oItem.Controls.Add( oAction );
			_Container.Controls.Add( oItem );
		}

		public void				AddSeparator() {
			Div						oSeparator				= new Div();
			oSeparator.Attributes["class"]			= "menu-separator";

			_Container.Controls.Add( oSeparator );
		}

		public void				AddCodeItems( Operator oOperator ) {
			Type					oLabels					= typeof( Labels );

			// Enum.GetValues returns the values sorted by number, so entries follow the numeric
			// order of Labels, and labels the project has no value for are skipped.
			foreach ( int i in Enum.GetValues( oLabels ) ) {
				Labels					eField					= (Labels) Enum.ToObject( oLabels, i );
				string					sLabel;

				if ( !oOperator.Project.LabelValues.ContainsKey( eField ) )
					continue;
				
				sLabel					= oOperator.Project.LabelValues[ eField ];

				switch ( eField ) {
					// These two labels each get one entry for a currency form and one for a text
					// form.
					case Labels.FairMarketValue:
					case Labels.ReplacementCost:
						AddItem( sLabel + " :: Currency", "*EditToolMenuItem" );
						AddItem( sLabel + " :: Text", "*EditToolMenuItem" );
						break;
					default:
						AddItem( sLabel, "*EditToolMenuItem" );
						break;
				}
			}
		}

		public void				AddSignatureItems( Operator oOperator ) {
			// Each inspector id is looked up in Inspectors and adds Name, Title and Signature
			// entries.
			foreach ( string sKey in oOperator.Settings.InspectorIds.Values ) {
				string					sName					= oOperator.Settings.Inspectors[ sKey ].Name;

				AddItem( sName + " :: Name", "*EditToolMenuItem" );
				AddItem( sName + " :: Title", "*EditToolMenuItem" );
				AddItem( sName + " :: Signature", "*EditToolMenuItem" );
			}
		}

		public void				AddNumericItems( int iCeiling = 30 ) {
			string[ ]				aDigit					= new string[ ] { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
			string[ ]				aTens					= new string[ ] { "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };
			SelectList				oList					= new SelectList( );
			string					sNumber;
			string					sDash;
			string					sFullValue;
			int						iTens, iDigit, i;

			// A ceiling outside 0 to 99 becomes 99; with the default 30 the list runs from Zero
			// (0) to Thirty (30), 31 items.
			iCeiling				= ( iCeiling < 0 || iCeiling > 99 ) ? 99 : iCeiling;

			for ( i = 0; i <= iCeiling; i++ ) {
				if ( i < 20 ) {
					sNumber					= aDigit[ i ];
				}
				else {
					// For 42, iTens is 4 and iDigit is 2, giving "Forty-two (42)"; a round 30
					// gives "Thirty" with no dash.
					iTens					= (int) Math.Floor( (double) i / 10 );
					iDigit					= i - ( iTens * 10 );
					sDash					= iDigit > 0 ? "-" + aDigit[ iDigit ].ToLower() : "";
					sNumber					= aTens[ iTens - 2 ] + sDash;
				}

				sFullValue					= sNumber + " (" + i + ")";
				AddItem( sFullValue, "*EditToolMenuItem" );
			}
		}

		public static void		SetCodeItems( HtmlControl oContainer, Operator oOperator ) {
			Menu					oMenu					= new Menu( oContainer );
			oMenu.AddCodeItems( oOperator );
			// The label is written with entities, so it is passed with bIsHTML true to keep them
			// from being encoded again.
			oMenu.AddItem( "&laquo;Page Break&raquo;", "*EditToolMenuItem", true, true );
			oMenu.AddSignatureItems( oOperator );
		}

		public static void		SetNumericItems( HtmlControl oContainer, int iCeiling = 30 ) {
			Menu					oMenu					= new Menu( oContainer );

			oMenu.AddNumericItems( iCeiling );
		}
	}
}
