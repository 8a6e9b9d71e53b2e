/*
 * Declares the application class with empty handlers for application start, end and error and for
 * session start and end, so none of these events does any work here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

using GALTAVO.Framework.WebApps.Extensions;



public class Global : System.Web.HttpApplication
{
  private void Application_Start(Object sender, EventArgs e)
  {

  }
  
  private void Application_End(Object sender, EventArgs e)
  { 

  }
        
  private void Application_Error(Object sender, EventArgs e)
  { 

  }

  private void Session_Start(Object sender, EventArgs e)
  {

  }

  private void Session_End(object sender, EventArgs e)
  { 

  }
  

  public Global()
  {
  }
}
