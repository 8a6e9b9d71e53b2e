public partial class AJAX_Publish_Final_View_New_Account {

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseAccountCompanyName;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseAccountEmailAddress;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseAccountPassword;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseAccountConfirm;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageForm PublishAccountForm;
}
