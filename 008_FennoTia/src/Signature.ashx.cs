/*
 * HTTP handler that writes one inspector's stored image data from the Settings object in
 * application state, chosen by the "i" query integer. It writes nothing when the settings are
 * absent or the id is unknown.
 */
using System.Web;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public class AJAX_Settings_Signature : IHttpHandler
{

	public void ProcessRequest( HttpContext Context )
	{
		Settings cSettings = Context.Application["App:Settings"] as Settings;

		if ( cSettings.IsNull() )
			return;

		int iInspector = Context.Request.GetQueryInteger( "i" );

		if ( !cSettings.InspectorIds.ContainsKey( iInspector ) )
			return;

		// InspectorIds maps an inspector id to its position in the Inspectors collection.
		Inspector oInspector = cSettings.Inspectors[cSettings.InspectorIds[iInspector]];

		Context.Response.ClearHeaders();
		Context.Response.BufferOutput = false;

		string strMimeType = oInspector.MimeType;

		// Only GIF, JPEG and PNG types pass, compared trimmed and case-insensitively; null or any
		// other type is sent as application/octet-stream.
		if ( !IsImageMimeType( strMimeType ) )
			strMimeType = "application/octet-stream";

		Context.Response.ContentType = strMimeType;
		Context.Response.AppendHeader( "X-Content-Type-Options", "nosniff" );
		Context.Response.AppendHeader( "Content-Disposition", "inline; filename=\"" + oInspector.FileName + "\"" );
		Context.Response.BinaryWrite( oInspector.Data );
	}

	private static bool IsImageMimeType( string strMimeType )
	{
		if ( strMimeType == null )
			return false;

		switch ( strMimeType.Trim().ToLowerInvariant() )
		{
			case "image/gif":
			case "image/jpeg":
			case "image/png":
				return true;
			default:
				return false;
		}
	}

	public bool IsReusable
	{
		get { return true; }
	}
}
