/*
 * Serves a stored project attachment as a file download in response to a posted form. It validates
 * the request, reads the project and attachment ids, and fetches the attachment's bytes, type,
 * extension and labels with the named query "get_project_attachment". The file name is built from
 * the project title and those labels, and the bytes are handed to an Export helper to stream. A
 * failure at any step returns a prefixed message with the "AttachmentExportError" callback instead
 * of a file.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.IO;
using FennoTia.WebApps;

public partial class AJAX_Attachment_Export
    : System.Web.UI.Page
{
    /// <summary>
    /// The operator is loaded and its connection opened before validation, because the same
    /// connection serves the attachment query and the later project load.
    /// </summary>
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        // perform standard $Page_Load( ) tasks
        var oOperator = Operator.Load( this.Page );

        var sErrorCallback = "AttachmentExportError";

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest( true, sErrorCallback ) )
            return;


        // This prefix goes before every error message this page returns, whether the failure is a
        // bad id, a missing row or a caught exception.
        var sPrefix = "An error occurred when attempting to export the attachment." + ( "\n\nThe error is as follows:" + "\n\n" );

        var sError = "";


        // retrieve the form values
        int iProjectId = Request.GetFormInteger( "Attachment:View:ProjectId" );
        int iAttachmentId = Request.GetFormInteger( "Attachment:View:AttachmentId" );


        // ensure project id and attachment id were passed as expected
        if ( ( iProjectId < 0 ) || ( iAttachmentId < 0 ) )
        {
            // Only negative ids are rejected here; zero passes on to the query.
            oOperator.SetErrorResponse( sPrefix + "An improper request was detected.", sErrorCallback );

            return;
        }


        // get the attachment
        var oParameters = new Dictionary<String, Object>( );
        oParameters.Add( "@project_id", iProjectId );
        oParameters.Add( "@attachment_id", iAttachmentId );

        string sQueryName = "get_project_attachment";
        // The same parameter dictionary builds the query text and then binds the values when the
        // reader is opened.
        string sQuery = DataBase.GetQuery( sQueryName, oParameters );

        DbDataReader oDataReader = null;
        string sMimeType = null;
        string sFileExtension = null;
        byte[ ] abBinaryData = null;
        String sCategoryName = "";
        String sTileName = "";
        String sFindingCode = "";

        try
        {
            oDataReader = DataBase.OpenDataReader( oOperator.Connection, sQuery, oParameters );

            // Only the first row is used; when there is no row, sError is set and the export is
            // skipped.
            if ( oDataReader.Read( ) )
            {
                 sMimeType = oDataReader[ "mime_type" ].AsString( "" );
                sFileExtension = oDataReader[ "file_extension" ].AsString( "" );
                // A DBNull or non-binary data column makes this cast throw, and the catch below
                // turns that into the error message.
                abBinaryData = (byte[ ])oDataReader[ "data" ];
                sCategoryName = oDataReader[ "category_name" ].AsString( "" );
                sTileName = oDataReader[ "tile_name" ].AsString( "" );
                sFindingCode = oDataReader[ "finding_code" ].AsString( "" );
            }
            else
                sError = "The requested attachment could not be found.";
        }
        catch ( Exception oException )
        {
            sError = Operator.GetErrorMessage( oException );
        }

        // The reader is closed outside the try, so it is released on success, on a missing row and
        // after an exception.
        DataBase.CloseDataReader( oDataReader );


        // if there was trouble, abort with a nice message
        if ( !sError.IsEmpty( ) )
        {
            oOperator.SetErrorResponse( sPrefix + sError, sErrorCallback );

            return;
        }


        // load current project - for display file name
        oOperator.LoadProject( );

        // The connection is closed only after LoadProject, whose Project.ScreenTitle starts the
        // file name.
        oOperator.CloseConnection( );


        // stream the binary data as a file
        var oStringBuilder = new StringBuilder( oOperator.Project.ScreenTitle );

        var oExport = new Export( this.Page );

        // Category and finding are added only when a tile name exists, so title "Site", category
        // "Roof", tile "North", finding "3" and id 42 give "Site - Roof - North - Finding 3 - [
        // ID=42 ]".
        if ( !sTileName.IsEmpty( ) )
        {
            oStringBuilder.Append( " - " + sCategoryName + " - " + sTileName );

            if ( !sFindingCode.IsEmpty( ) )
                oStringBuilder.Append( " - Finding " + sFindingCode );
        }

        oStringBuilder.Append( " - [ ID=" + iAttachmentId + " ]" );
        // Double quotes become single quotes, so a title like 'A "B"' ends up as "A 'B'".
        oStringBuilder.Replace( "\"", "'" );
        oExport.BaseFileName = oStringBuilder.ToString( );
        oExport.CustomMimeType = sMimeType;
        // An empty stored extension is passed as null rather than as an empty string.
        oExport.CustomFileExtension = sFileExtension.IfEmpty( null );
        
        oExport.BinaryContent = abBinaryData;
        oExport.Stream( );
    }
}
