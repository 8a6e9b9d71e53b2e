/*
 * Builds the purchase summary fragment for a publishing checkout. Page_Load loads a Validator from
 * the current context. If none is found, the response holds only the marker "$0". Otherwise three
 * flags are derived from the validator's outputs: free mode, an amount to charge, and whether a
 * card is still needed. These flags drive the hidden inputs, the price rows, the coupon and card
 * sections and the button text. The marker "$1" is written before the page markup renders.
 */
using GALTAVO.Framework.Extensions;

/// <summary>
/// IRequiresSessionState makes session state available while Page_Load runs.
/// </summary>
public class AJAX_Publish_Final_View_Purchase :
System.Web.UI.Page,
System.Web.SessionState.IRequiresSessionState
{

	
	/*
	|-------------------------------------------------------
	| PROTECTED - Control Declarations
	|-------------------------------------------------------
	*/
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseBaseRate;

	protected global::System.Web.UI.HtmlControls.HtmlTableRow PurchaseBaseRateContainer;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseUserDiscount;

	protected global::System.Web.UI.HtmlControls.HtmlTableRow PurchaseUserDiscountContainer;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCouponDiscount;

	protected global::System.Web.UI.HtmlControls.HtmlTableRow PurchaseCouponDiscountContainer;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseFreeCount;

	protected global::System.Web.UI.HtmlControls.HtmlTableRow PurchaseFreeContainer;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseGrandTotal;

	protected global::System.Web.UI.HtmlControls.HtmlTableRow PurchaseCouponContainerEditable;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCouponCodeReadonly;

	protected global::System.Web.UI.HtmlControls.HtmlTableRow PurchaseCouponContainerReadonly;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCouponContainer;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCardNumber;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCardExpiration;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCardContainer;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseButtonInner;

	protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseButton;

	/// <summary>
	/// These hidden inputs are filled in Page_Load with "1"/"0" flag strings and the formatted
	/// grand total.
	/// </summary>
	protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseIsFree;

	protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseRequiresCard;

	protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseAmount;

	protected global::GALTAVO.Framework.WebApps.WebControls.PageForm PublishPurchaseForm;
	
	
	
	
	
	/*
	|-------------------------------------------------------
	| PROTECTED - Events
	|-------------------------------------------------------
	*/
	protected void Page_Load( object oSender, System.EventArgs oArguments )
	{
		
		/*
		|-------------------------------------------------------
		| CHECK FOR VALIDATION
		|-------------------------------------------------------
		*/
		FennoTia.WebApps.Validator oValidator = FennoTia.WebApps.Validator.Load( Context );
		// With no validator there is nothing to show. The buffer is cleared so only "$0" is sent,
		// and Response.End stops the page before any markup renders.
		if ( oValidator.IsNull() )
		{
			Response.Clear();
			Response.Write( "$" );
			Response.Write( "0" );
			Response.End();
			return;
		}
		
		
		
		
		
		
		
		
		/*
		|-------------------------------------------------------
		| SET VALUES
		|-------------------------------------------------------
		*/
		bool bIsFree = oValidator.OutputFreeCount > 0;
		bool bChargeAmount = oValidator.OutputGrandTotal > 0.0M;
		// A card is required only when money is due and none is on file. For example, a total of
		// 12.50 with an empty card number gives true, while a total of 0 never requires one.
		bool bRequiresCard = oValidator.OutputCardNumber.IsNullOrEmpty() && bChargeAmount;
		
		
		
		
		
		
		
		
		/*
		|-------------------------------------------------------
		| POPULATE - Hidden Inputs
		|-------------------------------------------------------
		*/
		PurchaseAmount.Value = oValidator.OutputGrandTotal.ToString( "n2" );
		PurchaseRequiresCard.Value = bRequiresCard ? "1" : "0";
		
		
		
		
		
		
		
		
		/*
		|-------------------------------------------------------
		| POPULATE - Total Display
		|-------------------------------------------------------
		*/
		PurchaseBaseRate.InnerText = "$" + oValidator.OutputBaseRate.ToString( "n2" );
		PurchaseBaseRateContainer.Visible = !bIsFree;
		
		PurchaseUserDiscount.InnerText = oValidator.OutputUserDiscount.ToString( "n0" ) + "%";
		// A discount row appears only outside free mode and when its percentage is above zero;
		// "n0" shows a whole number, so 15.4 displays as "15".
		PurchaseUserDiscountContainer.Visible = !bIsFree && oValidator.OutputUserDiscount > 0;

		PurchaseCouponDiscount.InnerText = oValidator.OutputCouponDiscount.ToString( "n0" ) + "%";
		PurchaseCouponDiscountContainer.Visible = !bIsFree && oValidator.OutputCouponDiscount > 0;

		
		PurchaseFreeCount.InnerText = oValidator.OutputFreeCount.ToString( "n0" );
		// The free-count row is the counterpart of the base-rate row: exactly one of the two is
		// visible.
		PurchaseFreeContainer.Visible = bIsFree;

		PurchaseGrandTotal.InnerText = "$" + oValidator.OutputGrandTotal.ToString( "n2" );

		
		
		
		
		
		
		
		
		/*
		|-------------------------------------------------------
		| POPULATE - Coupon Code
		|-------------------------------------------------------
		*/
		PurchaseCouponCodeReadonly.InnerText = bIsFree ? "" : oValidator.OutputCouponCode;

		
		// The editable and read-only rows are mutually exclusive: an empty code shows the entry
		// field, and an existing code shows it as text.
		PurchaseCouponContainerEditable.Visible = oValidator.OutputCouponCode.IsNullOrEmpty();
		PurchaseCouponContainerReadonly.Visible = !oValidator.OutputCouponCode.IsNullOrEmpty();
		
		
		PurchaseCouponContainer.Visible = !bIsFree;
		
		
		
		
		
		
		
		
		/*
		|-------------------------------------------------------
		| POPULATE - Credit Card Info
		|-------------------------------------------------------
		*/
		PurchaseCardNumber.InnerText = oValidator.OutputCardNumber;
		PurchaseCardExpiration.InnerText = oValidator.OutputCardExpiration;

		// Stored card details appear only when that card will be charged: not free, a total above
		// zero, and a card number on file.
		PurchaseCardContainer.Visible = !bIsFree && bChargeAmount && !oValidator.OutputCardNumber.IsNullOrEmpty();
		
		
		
		
		
		
		/*
		|-------------------------------------------------------
		| POPULATE - Button
		|-------------------------------------------------------
		*/
		PurchaseButtonInner.InnerText = bRequiresCard ? "Continue" : "Purchase";
		PurchaseButton.Attributes[ "title" ] = bRequiresCard ? "Add credit card information and continue purchase process" : "Purchase publishing rights for this project";
		
		
		
		
		
		
		
		
		
		/*
		|-------------------------------------------------------
		| POPULATE - Free Account
		|-------------------------------------------------------
		*/
		PurchaseIsFree.Value = bIsFree ? "1" : "0";
		
		
		
		
		// Writing here, before rendering, puts "$1" at the very start of the response, ahead of
		// the page markup.
		Response.Write( "$" );
		Response.Write( "1" );
	}
	
	
	
	
	
	/*
	|-------------------------------------------------------
	| PROTECTED - Profile / Application Instance
	|-------------------------------------------------------
	*/
	protected System.Web.Profile.DefaultProfile Profile
	{
		// The cast throws InvalidCastException if Context.Profile is not a DefaultProfile.
		get{ return ( System.Web.Profile.DefaultProfile ) Context.Profile; }
	}
	
	protected ASP.global_asax ApplicationInstance
	{
		// ASP.global_asax is the class ASP.NET compiles from Global.asax; the cast fails for any
		// other application type.
		get{ return ( ASP.global_asax ) Context.ApplicationInstance; }
	}
}
