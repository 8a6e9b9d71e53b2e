/*
 * Buys publishing rights for the signed-in publisher. If the Validator can already publish, no
 * purchase is made. Otherwise Purchase runs and the state is checked again. Failing that, the
 * request is sent to sign-in when credentials are missing, or to card entry when a card is
 * required. Anything else ends with a notification error.
 */
using System;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.Common;
using FennoTia.WebApps;

public partial class AJAX_Publish_Final_Control_Card_Charge : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
		Operator oOperator = Operator.Load( Page );

        string sError = "An error occurred when attempting to purchase publishing rights.\n\nThe error is as follows:\n\n";

        if ( !Publisher.IsRequestValid( oOperator, sError, null ) ) return;

        Validator oValidator = new Validator(oOperator, ValidationActions.ChargeCard);

        // Returning here means rights that are already held are never charged a second time.
        if ( oValidator.CanPublish )
        {
			oOperator.CloseConnection();

			Response.Write( "$" );
			Response.Write( (int)EventCodes.Publish );

            return;
        }

        oValidator.Purchase();

        // A successful Purchase answers with the same "$" plus Publish code as the shortcut above.
        if ( oValidator.CanPublish )
        {
			oOperator.CloseConnection();

			Response.Write( "$" );
			Response.Write( (int)EventCodes.Publish );

            return;
        }

		// Credentials are checked before the card status, so a publisher who is not signed in
		// always goes to sign-in first.
		if ( !oValidator.HasCredentials )
        {
        	Server.Transfer( "../View/Sign_In.aspx" );

            return;
        }

        if ( oValidator.OutputStatus == ValidationStatuses.RequiresCreditCard )
        {
			// The validator is cached in the context before the transfer, because Server.Transfer
			// runs the target page within this same request.
			oValidator.Cache( Context );

        	Server.Transfer( "../View/Credit_Card.aspx" );

        	return;
        }

        // When the validator reports no error text, a fixed message is used so the response is
        // never just the prefix.
        string sMessage = ( oValidator.HasError ) ? oValidator.Error : "An unspecified error occurred.";

        oOperator.SetErrorResponse( sError + sMessage, null, ErrorCodes.Notification, false );
    }
}
