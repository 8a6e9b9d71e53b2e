/*
 * Resets a publisher account password. After the shared request check, a Validator built for
 * ResetPassword performs the reset. An unknown email is reported as not found and any other error
 * is passed on. Success writes "$" and the PublishPasswordReset code.
 */
using System;

using FennoTia.Common;
using FennoTia.WebApps;

public partial class AJAX_Publish_Final_Control_Password_Reset : System.Web.UI.Page
{
	protected void Page_Load( object oSender, EventArgs oArguments )
    {
		Operator oOperator = Operator.Load( Page );

        string sError = "An error occurred when attempting to reset your publishing account password.\n\nThe error is as follows:\n\n";

        if ( !Publisher.IsRequestValid( oOperator, sError, null ) ) return;

        Validator oValidator = new Validator(oOperator, ValidationActions.ResetPassword);

        oValidator.ResetPassword();

        // This status is checked before HasError, so an unknown email gets a specific message
        // instead of the validator's error text.
        if ( oValidator.OutputStatus == ValidationStatuses.InvalidUsername )
        {
            oOperator.SetErrorResponse( sError + "A publisher account with the specified email address could not be found.", null, ErrorCodes.Notification, false );

            return;
        }
        
        if ( oValidator.HasError )
        {
            oOperator.SetErrorResponse( sError + oValidator.Error, null, ErrorCodes.Notification, false );

            return;
        }

		// Both parts are written separately, giving "$" directly followed by the code's integer
		// value.
		Response.Write( "$" );
		Response.Write( (int)EventCodes.PublishPasswordReset );
    }
}
