/*
 * Builds the credit card update view for publishing. Once Publisher accepts the request, a
 * Validator checks the account status. If the account can already publish, the page answers with a
 * bare "$5" and ends. Otherwise it shows the masked current card, fills the month and year lists,
 * restores the coupon code and puts "$3" in front of the rendered view.
 */
using System;
using System.Web;

using FennoTia.Common;
using FennoTia.WebApps;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Utilities;
using GALTAVO.Framework.WebApps.WebControls;

namespace FennoTia.WebApps.App
{
public partial class AJAX_Publish_Final_View_Credit_Card : System.Web.UI.Page
{

//
// CONTROLS ....................................................................
//

protected System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCardCurrentNumber;
protected System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCardCurrentExpiration;
protected System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCardCurrentContainer;
protected PageListBox PurchaseCardMonth;
protected PageListBox PurchaseCardYear;
protected PageInput PurchaseCouponCode;
protected PageForm PublishCardForm;

//
// EVENTS ......................................................................
//

// Page Load
protected void Page_Load( object oSender, EventArgs oArguments )
{
	//
	// PAGE INITIALIZE
	//

	// Load operator
	Operator oOperator = Operator.Load( Page );

	// Setup error message
	string strError = "An error occurred when attempting to update credit card information.\n\nThe error is as follows:\n\n";

	// Validate request
	if ( !Publisher.IsRequestValid( oOperator, strError ) )
		{
		// Abort processing
		Response.End();
		return;
		}

	//
	// PAGE DATA
	//

	// Create validator
	Validator oValidator = new Validator( oOperator, ValidationActions.CheckStatus );

	// Handle publishable state
	if ( oValidator.CanPublish )
		{
		// Respond with command code
		oOperator.CloseConnection();
		// Only the code is sent, and Response.End skips rendering the form.
		Response.Write( "$" );
		Response.Write( 5 );
		Response.End();
		return;
		}

	// Update masked card data
	PurchaseCardCurrentNumber.InnerText = oValidator.OutputCardNumber;
	PurchaseCardCurrentExpiration.InnerText = oValidator.OutputCardExpiration;
	// The current-card block is hidden whenever the validator has no masked number to show.
	PurchaseCardCurrentContainer.Visible = !StringHelper.IsNullOrEmpty( oValidator.OutputCardNumber );

	//
	// PAGE OUTPUT
	//

	// Initialize populate lists
	System.DateTime dtToday = System.DateTime.Today;
	// A new DateTimeFormatInfo is culture-independent, so month names come out the same whatever
	// the request culture is; for example, 1 gives "01 - January".
	System.Globalization.DateTimeFormatInfo oDateFormat = new System.Globalization.DateTimeFormatInfo();
	SelectList oMonths = new SelectList();
	// oYears will hold the current year and the nine after it, ten entries in all.
	SelectList oYears = new SelectList();

	// Create month options
	for (int iMonth = 1; iMonth <= 12; iMonth++)
		{
		oMonths.AddListItem( iMonth.ToString("00") + " - " + oDateFormat.GetMonthName(iMonth), iMonth, false, false );
		}

	// Create year options
	for (int iYear = dtToday.Year; iYear < System.DateTime.Today.Year + 10; iYear++)
		{
		oYears.AddListItem( iYear.ToString(), iYear, false, false );
		}

	// Select month and year
	oMonths.SelectListItemByValue(dtToday.Month);
	// Both lists default to today's month and year, matched on the numeric value and not on the
	// label.
	oYears.SelectListItemByValue(dtToday.Year);

	// Populate lists
	PurchaseCardMonth.List = oMonths;
	PurchaseCardYear.List = oYears;

	// Insert coupon code
	PurchaseCouponCode.Value = oValidator.OutputCouponCode;

	// Respond with updated view
	Response.Write( "$" );
	// The response is not ended, so the page's rendered form follows this prefix.
	Response.Write( 3 );
}

}

}
