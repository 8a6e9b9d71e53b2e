/*
 * Stores the settings tab name posted as "Tab" in session under App:SettingsTab, with no request
 * or privilege check, then writes "$" as the success marker.
 */
using System;
using System.Web.Profile;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.WebApps;

public partial class AJAX_Settings_Set_Tab : System.Web.UI.Page
{
	#region protected DefaultProfile Profile
	protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
	#endregion
	#region protected ASP.global_asax ApplicationInstance
	protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
	#endregion

	#region protected void Page_Load(Object oSender, EventArgs oArguments)
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
        const String KEY  = "App:SettingsTab";

        String stTab = Request.GetFormValue("Tab");
        Session.SetObject(KEY, stTab);
        
        Response.Write("$");
	}
	#endregion
	

}
