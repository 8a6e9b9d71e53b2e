/*
 * Gives a card-details page typed access to the request's profile and application instance; its
 * form controls, declared in the partial class, get no handling here.
 */
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.WebApps.WebControls;

using ASP;

public partial class AJAX_Publish_Final_View_Credit_Card : System.Web.UI.Page
{
    #region PROPERTIES

    new protected DefaultProfile Profile    { get { return (DefaultProfile)Context.Profile; } }
    new protected global_asax ApplicationInstance { get { return (global_asax)Context.ApplicationInstance; } }

    #endregion
}
