/*
 * Prepares the purchase sign-in view. It fills the email field from credentials kept in
 * application-wide state or, failing that, from a cookie. It checks the persist box when that
 * cookie is "1", then puts "$4" in front of the rendered view.
 */
using System;
using System.Web;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Utilities;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.WebApps.WebControls;

namespace FennoTia.WebApps.App
{
public partial class AJAX_Publish_Final_View_Sign_In : System.Web.UI.Page
{

//
// CONTROLS ....................................................................
//

protected PageInput PurchaseSignInEmailAddress;
protected PageInput PurchaseSignInPassword;
protected PageInput PurchaseSignInPersist;
protected PageForm PublishSignInForm;

//
// EVENTS ......................................................................
//

// Page Load
protected void Page_Load( object oSender, EventArgs oArguments )
{
	// Retrieve credentials from application space
	string[] strCredentials = Application["Publish:Credentials"] as string[];

	// Setup email address
	string strEmailAddress = ObjectHelper.IsNull( strCredentials ) ? null : strCredentials[0];
	// The email falls back from the first credential entry to the email cookie and then to "", so
	// the field is never null.
	strEmailAddress = StringHelper.IfNull( StringHelper.IfNull( strEmailAddress, Request.GetCookie()["FennoTia:Purchase:Email"] ), "" );

	// Setup persist check state
	bool bPersistCheck = StringHelper.IfNull( Request.GetCookie()["FennoTia:Purchase:Persist"], "" ).Equals( "1" );

	// Populate email address
	PurchaseSignInEmailAddress.Value = strEmailAddress;

	// Adjust persist check state
	if ( bPersistCheck )
		PurchaseSignInPersist.Attributes["checked"] = "checked";

	// Respond with updated view
	Response.Write( "$" );
	// The response is left open so the page's form markup follows the code.
	Response.Write( 4 );
}

}

}
