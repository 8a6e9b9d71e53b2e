/*
 * Answers a publish-status poll in stages: the request check, then a quick CanPublish test, then a
 * full Validator.GetStatus lookup. Each outcome ends the request in one way. When publishing is
 * allowed it writes "$" plus the integer of ValidationStatuses.Purchased. Missing credentials
 * transfer to the sign-in page. A NotPurchased status caches the validator and transfers to the
 * purchase page. Anything else gets an error response.
 */
using System;
using System.Web.Profile;
using FennoTia.Common;
using FennoTia.WebApps;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.Extensions;

public partial class AJAX_Publish_Final_Get_Status : System.Web.UI.Page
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
        Operator OPV_O                = Operator.Load(this.Page);
        String   stPublishCommonError = "An error occurred when attempting to publish the report.\n\nThe error is as follows:\n\n";
        
        Boolean boProtocol = Publisher.IsRequestValid(OPV_O, stPublishCommonError, null);
        if(boProtocol == false)
        {
            return;
        }

        //## ---------------------------
        //## VALIDATE
        //## ---------------------------
        Validator oValidator = new Validator(OPV_O);
        // Checked before GetStatus, so a request that can already publish skips the status lookup
        // entirely.
        if(oValidator.CanPublish == true)
        {
            OPV_O.CloseConnection();
            Response.Write("$");    //## - PROCESS COMPLETE
            Response.Write((Int32)ValidationStatuses.Purchased);
            return;
        }
        if(oValidator.HasCredentials == false)
        {
            Server.Transfer("View/Sign_In.aspx"); 
            return;
        }
        oValidator.GetStatus();
        if(oValidator.HasError)
        {
            OPV_O.SetErrorResponse(stPublishCommonError + oValidator.Error, null, '!', false);
            return;
        }
        // Both checks are repeated here so that the state GetStatus leaves behind decides the
        // outcome.
        if(oValidator.CanPublish)
        {
            OPV_O.CloseConnection();
            Response.Write("$");    //## - PROCESS COMPLETE
            Response.Write((Int32)ValidationStatuses.Purchased);
            return;
        }
        if(oValidator.HasCredentials == false)
        {
            Server.Transfer("View/Sign_In.aspx"); 
            return;
        }
        if(oValidator.OutputStatus == ValidationStatuses.NotPurchased)
        {
            // The validator is stored through Cache(Context) before the transfer, and
            // Server.Transfer keeps the same HttpContext for the purchase page.
            oValidator.Cache(Context);
            Server.Transfer("View/Purchase.aspx"); 
            return;
        }
        
        // Reached only when GetStatus reported no error, credentials are present, and the status
        // is neither publishable nor NotPurchased.
        OPV_O.SetErrorResponse(stPublishCommonError + "An unspecified error occurred.", null, '!', false);
        //## ---------------------------
    }

    
    
	#endregion
	
}
