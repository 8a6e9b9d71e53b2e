/*
 * Finds misspelled words in a text with the WPF TextBox spell checker and writes them out as
 * JavaScript array assignments for an AJAX reply. FindErrors runs Check on a new STA thread, which
 * WPF controls need, and waits for it, so the call is synchronous. Check adds each error with its
 * position, length and suggestions to Errors, which GetAjaxResponse then writes out in the same
 * order.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using GALTAVO.Framework.Extensions;
using System.Windows.Controls;

namespace GALTAVO.Framework.WebApps.Utilities
{
	public class SpellingCheck
	{
		public string Text = "";
		public readonly List<SpellError> Errors = new List<SpellError>();

		public SpellingCheck() { }
		/// <summary>
		/// Checks the text at once, so Errors is filled when construction returns.
		/// </summary>
		public SpellingCheck( string sText )
		{
			Text = sText;
			FindErrors();
		}

		public void FindErrors()
		{
			Thread oThread = new Thread( new ThreadStart( Check ) );
			oThread.SetApartmentState( ApartmentState.STA );
			oThread.Start();
			oThread.Join();
		}
		/// <summary>
		/// Writes SPELL_COUNT plus three arrays sharing one index per error: the word, its start
		/// and length, and its suggestions. An empty error list gives a count of 0 and three empty
		/// arrays.
		/// </summary>
		public string GetAjaxResponse()
		{
			StringBuilder oStringBuilder = new StringBuilder();
			int iIndex = 0;
			
			oStringBuilder.AppendLine( "SPELL_COUNT\t\t= " + Errors.Count + ";" );
			oStringBuilder.AppendLine( "SPELL_ERRORS\t\t= new Array();" );
			oStringBuilder.AppendLine( "SPELL_BOUNDS\t\t= new Array();" );
			oStringBuilder.AppendLine( "SPELL_SUGGESTIONS\t= new Array();" );
			foreach ( SpellingCheck.SpellError oError in Errors )
			{
				oStringBuilder.AppendLine( "SPELL_ERRORS[ " + iIndex + " ]\t\t= '" + oError.Word.ToScript() + "';" );
				oStringBuilder.AppendLine( "SPELL_BOUNDS[ " + iIndex + " ]\t\t= new Array( " + oError.StartIndex + ", " + oError.Length + " );" );
				oStringBuilder.Append( "SPELL_SUGGESTIONS[ " + iIndex + " ]\t= new Array( " );
				int iIndex2 = 0;
				foreach ( string sSuggestion in oError.Suggestions )
				{
					if ( iIndex2 > 0 )
						oStringBuilder.Append( ", " );
					// Suggestions are HTML-encoded and then escaped for script, while the
					// misspelled word is only escaped for script.
					oStringBuilder.Append( "'" + sSuggestion.ToHtml( false , false ).ToScript() + "'" );
					iIndex2++;
				}
				oStringBuilder.AppendLine( " );" );
				iIndex++;
			}
			return oStringBuilder.ToString();
		}
		private void Check()
		{
			TextBox oTextBox = new TextBox();
			oTextBox.SpellCheck.IsEnabled = true;
			oTextBox.Text = Text;
			int iCurrentIndex = 0;
			while ( true )
			{
				// A negative index means no further spelling error exists after the current
				// position.
				int iErrorIndex = oTextBox.GetNextSpellingErrorCharacterIndex( iCurrentIndex , System.Windows.Documents.LogicalDirection.Forward );
                if ( iErrorIndex < 0 )
					return;

                System.Windows.Controls.SpellingError oError = oTextBox.GetSpellingError( iErrorIndex );
                int iErrorLength = oTextBox.GetSpellingErrorLength( iErrorIndex );
                string sText = oTextBox.Text.Substring( iErrorIndex , iErrorLength );
				List<string> oSuggestions = new List<string>( oError.Suggestions );
				Errors.Add( new SpellError( sText , iErrorIndex , iErrorLength , oSuggestions ) );
				// Searching continues just after the error, so each error is reported once. The
				// loop stops at the end of the text even before the checker reports none left.
				iCurrentIndex = iErrorIndex + iErrorLength;
				if ( iCurrentIndex >= oTextBox.Text.Length )
					break;
			}
		}

		/// <summary>
		/// Holds one misspelled word taken from the checked text, with its character offset, length
		/// and the checker's suggestions copied into a list.
		/// </summary>
		public class SpellError
		{
			public readonly string Word;
			public readonly int StartIndex;
			public readonly int Length;
			public readonly List<string> Suggestions;

			public SpellError( string sWord , int iIndex , int iLength , List<string> oSuggestions )
			{
				Word = sWord;
				StartIndex = iIndex;
				Length = iLength;
				Suggestions = oSuggestions;
			}

			private SpellError() { }
		}
	}
}
