public partial class AJAX_Publish_Final_View_Credit_Card {

    protected global::GALTAVO.Framework.WebApps.WebControls.PageForm PublishCardForm;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCardCurrentContainer;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCardCurrentNumber;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PurchaseCardCurrentExpiration;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox PurchaseCardMonth;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageListBox PurchaseCardYear;

    protected global::GALTAVO.Framework.WebApps.WebControls.PageInput PurchaseCouponCode;
}
