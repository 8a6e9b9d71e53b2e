/*
 * Creates a publisher account. Once the request passes Publisher.IsRequestValid, a Validator built
 * for the CreateAccount action creates the account. The status and error are then turned into a
 * notification, or into a success reply.
 */
using System;

using FennoTia.Common;
using FennoTia.WebApps;

public partial class AJAX_Publish_Final_Control_Account_Create : System.Web.UI.Page
{
	protected void Page_Load( object oSender, EventArgs oArguments )
    {
		Operator oOperator = Operator.Load( Page );

        string sError = "An error occurred when attempting to create the publisher account.\n\nThe error is as follows:\n\n";

		if ( !Publisher.IsRequestValid( oOperator, sError, null ) ) return;

        Validator oValidator = new Validator(oOperator, ValidationActions.CreateAccount);

        oValidator.CreateAccount();

        // This status is checked before HasError, so a duplicate email gets its own message
        // instead of the generic validator error.
        if ( oValidator.OutputStatus == ValidationStatuses.InvalidUsername )
        {
            oOperator.SetErrorResponse( sError + "A publisher account with the specified email address is already in use.", null, ErrorCodes.Notification, false );

            return;
        }

        if ( oValidator.HasError )
        {
            oOperator.SetErrorResponse( sError + oValidator.Error, null, ErrorCodes.Notification, false );

            return;
        }

        // A success reply is "$" followed by the integer value of the event code, with nothing
        // between them.
        Response.Write( "$" );
		Response.Write( (int)EventCodes.PublishNewAccount );
    }
}
