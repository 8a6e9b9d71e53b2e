/*
 * Serves a PNG image over HTTP. With no "image" query value it streams a default image. Otherwise
 * it splits the value on '|' into a subfolder under Images/Framework, a file name given without
 * its extension, a row count and a column count, and passes these to PngImage.Stream.
 */
using System;
using System.IO;
using System.Web;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

namespace GALTAVO.Framework.WebApps.IO
{
	public class GetPng : IHttpHandler
	{
		public void ProcessRequest( HttpContext Context )
		{
			string sValue = Context.Request.GetQueryValue( "image" );

			if ( sValue.IsEmpty() )
            {
                PngImage.Stream( Context );

                return;
            }

			string [ ] asParameters = sValue.Split( '|' );

			// Any other number of parts ends the request without writing anything. For example,
			// "Icons|save|2|3" gives the subfolder "Icons", the file "save.png", 2 rows and 3
			// columns.
			if ( asParameters.Length != 4 ) return;

			string sFolder = Path.Combine( "Images/Framework", asParameters[ 0 ] );
			string sName = asParameters[ 1 ] + ".png";
			int iRows = asParameters[ 2 ].ToInteger();
			int iColumns = asParameters[ 3 ].ToInteger();

			PngImage.Stream( Context, sFolder, sName, iRows, iColumns );
		}

		/// <summary>
		/// The handler keeps no instance fields, so one instance can serve any number of requests.
		/// </summary>
		public bool IsReusable { get { return true; } }
	}
}
