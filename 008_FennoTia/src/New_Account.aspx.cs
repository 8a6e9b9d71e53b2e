/*
 * Writes the text "$7" into the response on each page load, ahead of whatever the page renders;
 * the typed profile and application properties match the card page's.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.WebControls;

using ASP;

public partial class AJAX_Publish_Final_View_New_Account : System.Web.UI.Page
{
    #region PROPERTIES

    new protected DefaultProfile Profile    { get { return (DefaultProfile)Context.Profile; } }
    new protected global_asax ApplicationInstance { get { return (global_asax)Context.ApplicationInstance; } }

    #endregion

    #region LIFECYCLE

    protected void Page_Load( Object oSender, EventArgs oArguments )
    {
        Response.Write( "$"  );
        // The int has no string overload, so Write takes it as an object and writes its ToString
        // text, giving "$7".
        Response.Write(  7  );
    }

    #endregion
}
