/*
 * Signs a publisher in to publish a report. If the Validator, built for SignIn, can already
 * publish, the Publish code is returned at once. Otherwise GetStatus runs and its output status
 * chooses the reply. This page has no credentials check, so sign-in failures come back as messages
 * instead of a transfer to the sign-in page.
 */
using System;

using FennoTia.Common;
using FennoTia.WebApps;

public partial class AJAX_Publish_Final_Control_Sign_In : System.Web.UI.Page
{
	protected void Page_Load( object oSender, EventArgs oArguments )
    {
		Operator oOperator = Operator.Load( Page );

        string sError = "An error occurred when attempting to publish the report.\n\nThe error is as follows:\n\n";

        if ( !Publisher.IsRequestValid( oOperator, sError, null ) ) return;
        
        Validator oValidator = new Validator(oOperator, ValidationActions.SignIn);

        // This shortcut skips the status lookup when publishing is already allowed.
        if ( oValidator.CanPublish )
        {
			oOperator.CloseConnection();

			Response.Write( "$" );
			Response.Write( (int)EventCodes.Publish );

            return;
        }

		oValidator.GetStatus();

        // A successful sign-in that already covers publishing ends here with the Publish code.
        if ( oValidator.CanPublish )
        {
			oOperator.CloseConnection();

			Response.Write( "$" );
			Response.Write( (int)EventCodes.Publish );

            return;
        }

        // An unknown email and a wrong password each get their own message, checked before the
        // purchase status.
        if ( oValidator.OutputStatus == ValidationStatuses.InvalidUsername )
        {
            oOperator.SetErrorResponse( sError + "A publisher account with the specified email address could not be found.", null, ErrorCodes.Notification, false );

            return;
        }
        
        if ( oValidator.OutputStatus == ValidationStatuses.InvalidPassword )
        {
            oOperator.SetErrorResponse( sError + "The password provided does not match the publisher account with the specified email address.", null, ErrorCodes.Notification, false );

            return;
        }

        // Signed in but without a purchase: the validator is cached, and the transfer runs the
        // purchase page within this same request.
        if ( oValidator.OutputStatus == ValidationStatuses.NotPurchased )
        {
            oValidator.Cache( Context );

        	Server.Transfer( "../View/Purchase.aspx" );

			return;
        }

        // Any other status ends with the validator's error text, or a fixed message when there is
        // none.
        string sMessage = ( oValidator.HasError ) ? oValidator.Error : "An unspecified error occurred.";

        oOperator.SetErrorResponse( sError + sMessage, null, ErrorCodes.Notification, false );
    }
}
