/// <summary>
/// Declares the server controls of a new-account form page: four PageInput fields and the PageForm
/// that holds them, with no logic of its own. IRequiresSessionState gives the page read/write
/// session access.
/// </summary>
public class AJAX_Publish_Final_View_New_Account :
System.Web.UI.Page,
System.Web.SessionState.IRequiresSessionState
{

	
	/*
	|-------------------------------------------------------
	| PROTECTED - Control Declarations
	|-------------------------------------------------------
	*/
	protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseAccountCompanyName;

	protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseAccountEmailAddress;

	protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseAccountPassword;

	protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseAccountConfirm;

	protected global::GALTAVO.Framework.WebApps.WebControls.PageForm PublishAccountForm;

}
