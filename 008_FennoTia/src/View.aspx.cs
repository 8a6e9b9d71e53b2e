/*
 * Returns a project attachment as an inline JPEG image, chosen by the query string values "p"
 * (project) and "i" (attachment). The handler opens its own connection and runs the
 * "get_project_attachment" query. It then loads the project for its title and writes the bytes
 * under a file name built from the title, labels, id and a timestamp. A negative project id, a
 * failed connection, a failed query or a missing row all return a fixed not-found PNG instead.
 * Each path closes the connection, and the outer finally closes it on any path where it is still
 * open.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

public class AJAX_Attachment_View
    : System.Web.IHttpHandler
{
    public void ProcessRequest( System.Web.HttpContext oContext )
    {
        // Only the project id is checked below; the attachment id goes to the query without a
        // check.
        int iProjectId = oContext.Request.GetQueryInteger( "p" );
        int iAttachmentId = oContext.Request.GetQueryInteger( "i" );


        // ensure project id is specified
        if ( iProjectId < 0 )
        {
            _StreamError( oContext.Response );

            return;
        }


        // open the database connection
        System.Data.Common.DbConnection oConnection = null;

        try
        {
            // Any exception while getting a connection returns the placeholder image, and no query
            // is run.
            oConnection = FennoTia.WebApps.Operator.GetConnection( );
        }
        catch
        {
            _StreamError( oContext.Response );

            return;
        }


        try
        {
        // get the attachment
        var oParameters = new Dictionary<String, Object>( );
        oParameters.Add( "@project_id", iProjectId );
        oParameters.Add( "@attachment_id", iAttachmentId );

        string sQueryName = "get_project_attachment";
        string sQuery = DataBase.GetQuery( sQueryName, oParameters );

        DbDataReader oDataReader = null;
        byte[ ] abBinaryData = null;
        String sCategoryName = "";
        String sTileName = "";
        String sFindingCode = "";
        
        // bError starts as true and is cleared only after every column has been read, so an
        // exception or a missing row leaves it true.
        bool bError = true;

        // Exceptions here are swallowed; the only result is that bError stays true and the
        // placeholder image is sent.
        try
        {
            oDataReader = DataBase.OpenDataReader( oConnection, sQuery, oParameters );

            if ( oDataReader.Read( ) )
            {
                string sMimeTypeDatabase = oDataReader[ "mime_type" ].AsString( "" );
                string sFileExtension = oDataReader[ "file_extension" ].AsString( "" );
                abBinaryData = (byte[ ])oDataReader[ "data" ];
                sCategoryName = oDataReader[ "category_name" ].AsString( "" );
                sTileName = oDataReader[ "tile_name" ].AsString( "" );
                sFindingCode = oDataReader[ "finding_code" ].AsString( "" );

                bError = false;
            }
        }
        catch
        {
        }

        DataBase.CloseDataReader( oDataReader );


        // if everything went smoothly, stream the image
        if ( !bError )
        {
            // intialize a static settings object
            var oSettings = oContext.Application[ "App:Settings" ] as FennoTia.WebApps.Settings;

            // Settings come from application state when present; otherwise they are loaded from
            // the database on this request over the still-open connection.
            if ( oSettings.IsNull( ) )
                oSettings = FennoTia.WebApps.Settings.Load( oConnection );


            // load the given project, get the title
            string sProjectStatus;
            var oProject = FennoTia.WebApps.Project.Load( oConnection, iProjectId, oSettings, out sProjectStatus );

            // A null project does not stop the image; the name just starts with "Unknown Project".
            string sProjectTitle = ( oProject.IsNull( ) ? "Unknown Project" : oProject.ScreenTitle );

            // The reference is set to null after closing, so the finally block does not close the
            // connection a second time.
            DataBase.CloseConnection( oConnection );
            oConnection = null;


            // attempt to stream the binary data (otherwise, simply stream the error message)
            var oStringBuilder = new StringBuilder( sProjectTitle );

            if ( !sTileName.IsEmpty( ) )
            {
                oStringBuilder.Append( " - " + sCategoryName + " - " + sTileName );

                if ( !sFindingCode.IsEmpty( ) )
                    oStringBuilder.Append( " - Finding " + sFindingCode );
            }

            oStringBuilder.Append( " - [ ID=" + iAttachmentId + " ] - " );
            // Appends a 17-digit timestamp from year to millisecond, so repeated views of one
            // attachment get distinct file names.
            oStringBuilder.Append( DateTime.Now.ToString( "yyyyMMddHHmmssfff" ) );

            oStringBuilder.Replace( "\"", "'" );

            // The extension is always ".jpg" and the content type image/jpeg, whatever mime type
            // is stored for the attachment.
            oStringBuilder.Append( ".jpg" );


            oContext.Response.ClearHeaders( );
            // With buffering off, the bytes are sent as they are written rather than held until
            // the request ends.
            oContext.Response.BufferOutput = false;
            oContext.Response.ContentType = "image/jpeg";
            // Quotes were already replaced, so the name cannot end the quoted filename value
            // early; "inline" asks the browser to show the image rather than save it.
            oContext.Response.AppendHeader( "Content-Disposition", "inline; filename=\"" + oStringBuilder.ToString( ) + "\"" );
            oContext.Response.BinaryWrite( abBinaryData );
        }
        else
        {
            DataBase.CloseConnection( oConnection );
            oConnection = null;

            _StreamError( oContext.Response );
        }
        }
        finally
        {
            // This covers exceptions thrown after the connection opened, such as in Settings.Load
            // or Project.Load, when neither branch closed it.
            if ( oConnection != null )
                DataBase.CloseConnection( oConnection );
        }
    }


    public bool IsReusable
    {
        // The handler keeps no instance fields, so one instance can serve many requests.
        get { return true; }
    }


    // Internal Operations

    private void _StreamError( System.Web.HttpResponse oResponse )
    {
        // Clears any headers already set so the PNG content type is the one that applies.
        oResponse.ClearHeaders( );
        oResponse.BufferOutput = false;
        oResponse.ContentType = "image/png";
        // MapPath turns the application-relative path into a physical file path for TransmitFile.
        oResponse.TransmitFile( System.Web.HttpContext.Current.Server.MapPath( "~/Images/Application/Image_Not_Found.png" ) );
    }
}
