/*
 * Renders a horizontal bar as a fixed-size div that holds one PNG image, stretched to a computed
 * width. Render calls Calculate first. Calculate checks the settings, picks the image source and
 * works out the bar width into _Prefix, _Image and _BarWidth, which Render then writes out. If a
 * check fails, only the stored error message is printed. The image source is one of three things:
 * a plain image URL, a URL to a preprocessor handler that carries hue and saturation in its query
 * string, or a base64 data URI of the image recoloured on the server. The width comes from Size in
 * pixels, from Size as a percentage, or from Numerator/Denominator, and each is held within
 * 0..ContainerWidth.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.Utilities;

#region GALTAVO.Framework.WebApps.WebControls Namespace

namespace GALTAVO.Framework.WebApps.WebControls
{
	/// <summary>
	/// Provides a bar chart
	/// </summary>

		// API

	[ DefaultProperty( "ID" ) ]
	[ ToolboxData( "<{0}:BarChart runat=\"server\" ID=\"\" />" ) ]
	public sealed class BarChart : WebControlBase
	{                  
		
		// Constructors

		// Overrides

		protected override void Render( HtmlTextWriter oWriter )
		{
			// Calculate must run before any markup is written, because it fills in the fields used
			// below.
			if ( !Calculate() )
			{
				// The message shown here is one of the fixed texts that Calculate passes to
				// SetError.
				oWriter.Write( "<span class=\"nowrap\">" );
				oWriter.Write( _ErrorMessage );
				oWriter.Write( "</span>" );

				return;
			}


			/* *
			 * CSS 
			 * * * * * * * * * * * * * * * * * */

			string sStyle = "text-align: left; width: " + ContainerWidth + "px; height: " + ContainerHeight + "px; " + StringHelper.IfNull( Style.Value, "" );
			// When the width is 0, the img tag is still written with width 0 but hidden, while the
			// container keeps its set size.
			string sVisibility = ( _BarWidth == 0 ) ? " visibility: hidden;" : "";


			/* *
			 * Print
			 * * * * * * * * * * * * * * * * * */

			oWriter.Write( "<div" );
			AddAttribute( oWriter, "id", this.ID );
			AddAttribute( oWriter, "style", sStyle );
			AddAttributes( oWriter );
			oWriter.Write( ">" );
			// _Prefix is empty except in the data-URI case, so src is either a URL or
			// "data:image/png;base64," followed by the encoded image.
			oWriter.Write( "<img src=\"" );
			oWriter.Write( _Prefix );
			oWriter.Write( _Image );
			oWriter.Write( "\" style=\"width: " );
			oWriter.Write( _BarWidth );
			// The image always fills the container height; only its width varies.
			oWriter.Write( "px; height: 100%;" );
			oWriter.Write( sVisibility );
			oWriter.Write( "\" />" );
			oWriter.Write( "</div>" );
		}

		// ViewState Properties

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public float Hue
		{ 
			get
			{
				var flValue	= ( float ) StringHelper.ToDouble( ObjectHelper.AsString( ViewState[ "Hue" ], "" ), 0 );


				// Hue is held within -180..180, so a stored 200 reads as 180.
				return flValue < -180 ? -180 : flValue > 180 ? 180 : flValue;
			}
			set { ViewState[ "Hue" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public float Saturation
		{ 
			get
			{
				var flValue	= ( float ) StringHelper.ToDouble( ObjectHelper.AsString( ViewState[ "Saturation" ], "" ), 0 );


				// Saturation is held within -100..100 and then divided by 100, so a stored 50
				// reads as 0.5 and a stored 250 reads as 1. Calculate multiplies it by 100 again
				// for the handler query string.
				return ( ( flValue < -100 ) ?
							  -100
					   :
							  ( ( flValue > 100 ) ?
									100
							   :
									flValue ) ) / 100;
			}
			set { ViewState[ "Saturation" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string ImagePath
		{ 
			get { return ObjectHelper.AsString( ViewState[ "ImagePath" ], "" ).Trim(); }
			set { ViewState[ "ImagePath" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public bool OutputImageData
		{ 
			// Defaults to false, so base64 embedding happens only when it is turned on.
			get { return StringHelper.ToBoolean( ObjectHelper.AsString( ViewState[ "OutputImageData" ], "false" ) ); }
			set { ViewState[ "OutputImageData" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public bool PreProcessImages
		{ 
			// Defaults to true, so images go through recolouring unless this is turned off.
			get { return StringHelper.ToBoolean( ObjectHelper.AsString( ViewState[ "PreProcessImages" ], "true" ) ); }
			set { ViewState[ "PreProcessImages" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string PreProcessorPath
		{ 
			get { return ObjectHelper.AsString( ViewState[ "PreProcessorPath" ], "" ).Trim(); }
			set { ViewState[ "PreProcessorPath" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public Styles BarStyle
		{ 
			// Defaults to Bevel. For any style except None, the lowercased style name ("bevel",
			// "flat") is the image file name.
			get { return ( Styles ) ObjectHelper.IfNull( ViewState[ "BarStyle" ], Styles.Bevel ); }
			set { ViewState[ "BarStyle" ] = value; }
		}

		public enum Styles
		{
			None = 0,
			Bevel,
			Flat
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public FillMethods FillMethod
		{ 
			get { return ( FillMethods ) ObjectHelper.IfNull( ViewState[ "FillMethod" ], FillMethods.Pixel ); }
			set { ViewState[ "FillMethod" ] = value; }
		}

		public enum FillMethods
		{										// Setting 'Size' to a...	
			Pixel = 0,							//	px first
			Percentage,							//	% second
			Auto								//	(n/a) third
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public int ContainerWidth
		{ 
			// Reads 0 when unset, which makes Calculate fail; the same holds for ContainerHeight.
			get { return StringHelper.ToInteger( ObjectHelper.AsString( ViewState[ "ContainerWidth" ], "" ), 0 ); }
			set { ViewState[ "ContainerWidth" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public int ContainerHeight
		{ 
			get { return StringHelper.ToInteger( ObjectHelper.AsString( ViewState[ "ContainerHeight" ], "" ), 0 ); }
			set { ViewState[ "ContainerHeight" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public double Size
		{ 
			// How Size is read depends on FillMethod: pixels for Pixel, percent for Percentage; it
			// is ignored for Auto.
			get { return StringHelper.ToDouble( ObjectHelper.AsString( ViewState[ "Size" ], "" ), 0 ); }
			set { ViewState[ "Size" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public double Numerator
		{ 
			get { return StringHelper.ToDouble( ObjectHelper.AsString( ViewState[ "Numerator" ], "" ), 0 ); }
			set { ViewState[ "Numerator" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public double Denominator
		{ 
			get { return StringHelper.ToDouble( ObjectHelper.AsString( ViewState[ "Denominator" ], "" ), 0 ); }
			set { ViewState[ "Denominator" ] = value; }
		}

	    //-------------------------

		[ Bindable( true ) ]
		[ Localizable( true ) ]
		[ DefaultValue( "" ) ]
		public string ImageRootName
		{ 
			get { return ObjectHelper.AsString( ViewState[ "ImageRootName" ], "" ); }
			set { ViewState[ "ImageRootName" ] = value; }
		}

		
		// Members

		private bool Calculate()
		{
			// The checks run in order, and the first one that fails stops Calculate with its
			// message.
			if ( ContainerWidth < 1 )
			{
				return SetError( "ContainerWidth must be set to a positive integer" );
			}

			if ( ContainerHeight < 1 )
			{
				return SetError( "ContainerHeight must be set to a positive integer" );
			}

			// Only Styles.None needs ImageRootName, because the other styles take their file name
			// from the enum.
			if ( ( BarStyle == Styles.None ) &&
					StringHelper.IsEmpty( ImageRootName.Trim() ) ) 
			{
				return SetError( "ImageRootName cannot be NULL when Style is set to NONE" );
			}


			// Settings/Paths
				
			string sPreProcessorPath = StringHelper.IfEmpty( StringHelper.ToPath( StringHelper.IfEmpty( PreProcessorPath, "Framework/Get_PNG.ashx" ), false, false, '/' ), "/" );
			// A blank ImagePath falls back to Images/Framework/Bar_Chart, and the file name is
			// appended to the resulting folder path.
			string sImagePath = StringHelper.IfEmpty( StringHelper.ToPath( StringHelper.IfEmpty( ImagePath, "Images/Framework/Bar_Chart" ), false, true, '/' ), "/" ); 
			// With None, ImageRootName is used as typed and is not lowercased.
			string sImageRootName = ( BarStyle == Styles.None ) ? ImageRootName : this.BarStyle.ToString().ToLower();
			string sImageFullName = sImageRootName + ".png";
			string sImageRelativePath = sImagePath + sImageFullName;



			if ( PreProcessImages )
			{
				if ( OutputImageData )
				{
					// The PNG is loaded from disk at its mapped physical path, so the file must
					// exist on the server.
					var sImageFullPath	= Context.Server.MapPath( "~/" + sImageRelativePath );
					using ( var oBitmap	= ( Bitmap ) Bitmap.FromFile( sImageFullPath ) )
					{
						// The loaded bitmap is recoloured with Hue and with Saturation already
						// scaled to -1..1, then encoded into the page.
						ColorAdjust.Shift( oBitmap, Hue, Saturation );

						_Prefix = "data:image/png;base64,";
						_Image	= ColorAdjust.ImageToBase64( oBitmap );
					}
				}
				else
				{
					// The leading "Images/Framework" (16 characters) is removed so the handler
					// gets a path relative to that folder; for example
					// "Images/Framework/Bar_Chart/" becomes "Bar_Chart" after the trim below.
					string sPath	= ( sImagePath.StartsWith( "Images/Framework" ) ? sImagePath.Substring( 16 ) : sImagePath );
					sPath			= StringHelper.AsUrl( sPath.Trim( '/' ) );

					string sImage	= StringHelper.AsUrl( sImageRootName );


					// The query packs four '|'-separated fields: folder, image name, hue, and
					// saturation back on the -100..100 scale, for example
					// "?image=Bar_Chart|bevel|30|50".
					_Image =
						Context.Request.AppendToRootPath( sPreProcessorPath, true ) + "?image=" + sPath + "|" + sImage + "|" + Hue + "|" + ( Saturation * 100 );

				}
			}
			else
			{
				// Without preprocessing, the PNG is linked directly and Hue and Saturation have no
				// effect.
				_Image = Context.Request.AppendToRootPath( sImageRelativePath, true );
			}

			
			// Math

			var flRatio		= ( double ) 0;


			// Reset on every call so that a FillMethod matching no branch gives a hidden
			// zero-width bar.
			_BarWidth = 0;

			if ( FillMethod == FillMethods.Pixel )
			{
				// Size is floored and then clamped: 250.7 with ContainerWidth 200 gives 250 and
				// then 200, and a negative Size gives 0.
				_BarWidth = ( int ) Math.Floor( Size );


				_BarWidth = ( _BarWidth < 0 ) ? 0 : _BarWidth;
				_BarWidth = ( _BarWidth > ContainerWidth ) ? ContainerWidth : _BarWidth;
			}
			else if ( FillMethod == FillMethods.Percentage )
			{
				// Percentage converts Size to a ratio, so 45 becomes 0.45.
				flRatio = Size * ( 0.01 ); 
			}
			else if ( FillMethod == FillMethods.Auto )
			{
				// A negative numerator counts as 0, and a denominator of 0 or less gives a ratio
				// of 0 instead of a division by zero.
				var	flNumerator		= ( Numerator < 0 ) ? 0 : Numerator;
				var flDenominator	= ( Denominator <= 0 ) ? 0 : Denominator;


				flRatio = ( ( flDenominator == 0 ) ? ( double )  0 : flNumerator / flDenominator );
			}

			if ( ( FillMethod == FillMethods.Percentage ) ||
					( FillMethod == FillMethods.Auto ) ) 
			{
				// The ratio is held within 0..1 and applied to the container: with width 200, 3/4
				// gives 150, and 1.5 clamps to 1 and gives 200.
				flRatio		= ( flRatio < 0 ) ? 0 : flRatio;
				flRatio		= ( flRatio > 1 ) ? 1 : flRatio;
				_BarWidth	= ( int ) Math.Floor( ContainerWidth * flRatio );
			}


			// Done

			return true;
		}

		//-------------------------

		private bool SetError( string sMessage )
		{
			// Returns false so that Calculate can return the call directly; Render shows the
			// stored message.
			_ErrorMessage = sMessage;
			return false;
		}

		//-------------------------

		private string	_ErrorMessage	= "";
		/// <summary>
		/// Results of Calculate that Render reads; they are worked out again on every render.
		/// </summary>
		private int		_BarWidth		= 0;
		private string	_Prefix			= "";
		private string	_Image			= "";

	}

} // END Namespace

#endregion
