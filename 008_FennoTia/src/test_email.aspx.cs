/*
 * Sends a test message using the email settings posted from the form, for a caller holding the
 * Configure privilege. Server, port, SSL flag, credentials and the From, CC and BCC addresses all
 * come from the request. The stored, decrypted password is used only when the password is blank
 * and the username is not. A send failure is caught and returned as an error response; success
 * writes "$".
 */
using System;
using System.Net.Mail;
using System.Web.Profile;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.Utilities;
using GALTAVO.Framework.WebApps.Context;
using GALTAVO.Framework.WebApps.Extensions;
using FennoTia.Common;
using FennoTia.WebApps;

public partial class AJAX_Settings_Test_Email : System.Web.UI.Page
{
	#region protected void Page_Load(Object oSender, EventArgs oArguments)
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
        Operator OPV_O = Operator.Load(this.Page);
        OPV_O.OpenConnection();

        //## ------------------------------
        //## ANALYZE REQUEST
        //## ------------------------------
        Boolean boValidate = OPV_O.IsValidRequest(true, null, Privileges.Configure);
        if(boValidate == false)
        {
            return;
        }
        //## ------------------------------
        
        String  stServer     = Request.GetFormValue("SettingsEmailServer").Trim();
        // 25 is passed as the fallback value, with 0 and 65535 as the bounds.
        Int32   iPort        = Request.GetFormInteger("SettingsEmailPort",25,0,65535 );
        Boolean boSecure     = Request.GetFormValue("SettingsEmailSSL"     ).ToBoolean(false);
        String  stUsername   = Request.GetFormValue("SettingsEmailUsername").Trim();
        String  stPassword   = Request.GetFormValue("SettingsEmailPassword").Trim();
        // Without a username, any posted password is discarded.
        if(stUsername.IsEmpty())
        {
            stPassword   = "";
        }
        else
        {
            // A blank password field reuses the saved one: with a username set and an empty
            // password, Settings.EmailPassword is decrypted and used.
            stPassword   = stPassword.IsEmpty() ? FennoTia.Common.Security.Decrypt(OPV_O.Settings.EmailPassword) : stPassword;
        }
        String  stFrom       = Request.GetFormValue("SettingsEmailFrom"    ).Trim();
        String  stCC         = Request.GetFormValue("SettingsEmailCC"      ).Trim();
        String  stBCC        = Request.GetFormValue("SettingsEmailBCC"     ).Trim();
        String  stApp        =  AppConfiguration.GetValue("Application:Name").Trim();
        String  stSubject    = stApp + " :: Email Settings Test";
        String  stErrorMsg   = null;

        AlternateView oAlternateView = AlternateView.CreateAlternateViewFromString("This is a test email message created by " + stApp + ".");
        try
        {
            Email.Send(stFrom, stCC, stBCC, stFrom, stSubject, null, oAlternateView, null, stServer, iPort, stUsername, stPassword, boSecure); 
        }
        catch(Exception oException)
        {
            // The exception becomes a message so the handler can still write a normal error
            // response below.
            stErrorMsg = Operator.GetErrorMessage(oException);
        }

        //## ------------------------------
        //## RESPONSE
        //## ------------------------------
        if(ObjectHelper.IsNull(stErrorMsg))
        {
            Response.Write("$");
        }
        else
        {
            String stMessage = "An error occurred when attempting to dispatch the test email message.\n\nThe error is as follows:\n\n";
            OPV_O.SetErrorResponse(stMessage + stErrorMsg, null, '!', false);
        }
        //## ------------------------------
	}
	#endregion
	#region protected DefaultProfile Profile
	protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
	#endregion
	#region protected ASP.global_asax ApplicationInstance
	protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
	#endregion
	

}
