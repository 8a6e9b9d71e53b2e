/*
 * Creates a new project for the current user from the posted product designation and client name
 * by calling set_project_new through IO.SetDatabase. Unlike the copy pages, it expects the posted
 * project id to be negative and sends no project id at all.
 */
using System;
using System.Collections.Generic;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Project_New : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( this.Page );

        oOperator.OpenConnection();


        if( !oOperator.IsValidRequest( true ) )
            return;


        int iProjectId = Request.GetFormInteger( "Project:Create:ProjectId" );
        string sDesignation = Request.GetFormValue("Project:Create:ProductTarget").Trim();
        string sClient = Request.GetFormValue( "Project:Create:ClientTarget" ).Trim();
        string sErrorMessage = "An error occurred when attempting to create the project.\n\nThe error is as follows:\n\n";


        // Any id of zero or more is taken as an improper request, because this page only creates
        // projects. For example, -1 passes and 0 is rejected.
        if ( iProjectId > -1 )
        {
            oOperator.SetErrorResponse( sErrorMessage + "An improper request was detected.", null, '!', false );
            return;
        }


        var aParameters = new Dictionary<string, object>();

        // Only the user and the two trimmed text values are sent; the new project's id is left to
        // the procedure.
        aParameters.Add( "@user_id", oOperator.UserId );
        aParameters.Add( "@product_designation", sDesignation );
        aParameters.Add( "@client_name", sClient );

        IO.SetDatabase( oOperator, sErrorMessage, "set_project_new", aParameters, 1 );
    }
}
