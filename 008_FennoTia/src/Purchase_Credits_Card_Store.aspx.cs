/*
 * Stores credit card details for publishing. Once the request is valid and the Validator cannot
 * already publish, StoreCard runs. A publisher without credentials is sent to sign-in. A
 * NotPurchased status caches the validator and moves on to the purchase page. Anything else is
 * reported as an error.
 */
using System;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.Common;
using FennoTia.WebApps;

public partial class AJAX_Publish_Final_Control_Card_Store : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
		Operator oOperator = Operator.Load( Page );

        string sError = "An error occurred when attempting to validate the credit card information.\n\nThe error is as follows:\n\n";

        if ( !Publisher.IsRequestValid( oOperator, sError, null ) ) return;

        Validator oValidator = new Validator(oOperator, ValidationActions.StoreCard);

        // Already being able to publish skips storing the card entirely.
        if ( oValidator.CanPublish )
        {
			oOperator.CloseConnection();

			Response.Write( "$" );
			Response.Write( (int)EventCodes.Publish );

			return;
        }

		// CanPublish is not read again after StoreCard. A stored card leads on through the status
		// checks below, not to the Publish reply.
		oValidator.StoreCard();

		if ( !oValidator.HasCredentials )
        {
			Server.Transfer( "../View/Sign_In.aspx" );

            return;
        }

		// NotPurchased here means the card step is done and the purchase itself is next.
		if ( oValidator.OutputStatus == ValidationStatuses.NotPurchased )
        {
			oValidator.Cache( Context );

			Server.Transfer( "../View/Purchase.aspx" );

			return;
        }

		// Reached for any status other than NotPurchased when credentials exist.
		string sMessage = ( oValidator.HasError ) ? oValidator.Error : "An unspecified error occurred.";

		oOperator.SetErrorResponse( sError + sMessage, null, ErrorCodes.Notification, false );
    }
}
