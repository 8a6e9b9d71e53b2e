/*
 * Updates how one project attachment is displayed by storing its inline and appendix flags. The
 * posted ids and flags, together with the operator's user id, become parameters for the
 * set_project_attachment_display query, which IO.SetDatabase runs with the shared error prefix.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Attachment_Set_Display
    : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        // perform standard $Page_Load( ) tasks
        var oOperator = FennoTia.WebApps.Operator.Load( this.Page );

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest( true ) )
            return;


        // retrieve the form values
        int iProjectId = Request.GetFormInteger( "ProjectId" );
        int iAttachmentId = Request.GetFormInteger( "AttachmentId" );

        // Flags are parsed from the raw posted strings by StringHelper.ToBoolean rather than read
        // as integers.
        bool bIsInline = StringHelper.ToBoolean( Request.GetFormValue( "IsInline" ) );
        bool bIsAppendix = StringHelper.ToBoolean( Request.GetFormValue( "IsAppendix" ) );


        var sPrefix = "An error occurred when attempting set the attachment display properties." + ( "\n\nThe error is as follows:" + "\n\n" );

        // ensure project id and attachment id were passed as expected
        if ( ( iProjectId < 0 ) || ( iAttachmentId < 0 ) )
        {
            // Negative ids are rejected before any query parameters are built.
            oOperator.SetErrorResponse( sPrefix + "An improper request was detected." );

            return;
        }


        var oParameters = new Dictionary<String, Object>( );
        oParameters.Add( "@project_id", iProjectId );
        // The user id comes from the validated operator, not from the form.
        oParameters.Add( "@user_id", oOperator.UserId );
        oParameters.Add( "@attachment_id", iAttachmentId );
        oParameters.Add( "@is_inline", bIsInline );
        oParameters.Add( "@is_appendix", bIsAppendix );

        IO.SetDatabase( oOperator, sPrefix, "set_project_attachment_display", oParameters, 0 );
    }
}
