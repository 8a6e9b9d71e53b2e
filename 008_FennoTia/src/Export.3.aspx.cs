/*
 * Handles the final export request. It reads the appendix-only flag from the form and stops if
 * Publisher.IsRequestValid rejects the request. It then requires the Validator built from the same
 * Operator to report CanPublish before calling Publisher.PDF with its last argument true. The
 * draft page makes the same PDF call with false and no CanPublish check; here a false CanPublish
 * is answered with the security error instead.
 */
using System;
using System.Web.Profile;
using FennoTia.WebApps;
using FennoTia.Common;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.Extensions;

public partial class AJAX_Publish_Final_Export : System.Web.UI.Page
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
        Operator OPV_O                    = Operator.Load(this.Page);
        String   stPublishCommonError     = "An error occurred when attempting to publish the report.\n\nThe error is as follows:\n\n";
        String   stSecurityErrorMsg       = "An improper request was detected.";
        // A missing or unparsable flag falls back to false, so the full report is the default.
        Boolean  boIsAppendixOnly         = Request.GetFormValue("Publish:Export:IsAppendixOnly").ToBoolean(false);

        Boolean boProtocol    = Publisher.IsRequestValid(OPV_O, stPublishCommonError, "CommonError");
        if(boProtocol == false)
        {
            return;
        }

        //## ---------------------------
        //## VALIDATE
        //## ---------------------------
        Validator oValidator = new Validator(OPV_O);
        if(oValidator.CanPublish == false)
        {
            OPV_O.SetErrorResponse(stPublishCommonError + stSecurityErrorMsg, "CommonError", '!', false);
            return;
        }
        //## ---------------------------

        Publisher.PDF(OPV_O, stPublishCommonError, "CommonError", boIsAppendixOnly, true);
	}
	#endregion
	

}
