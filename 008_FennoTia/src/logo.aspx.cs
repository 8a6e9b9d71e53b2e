/*
 * Streams the company logo held in application settings as an inline file. The Settings object is
 * read from application state under App:Settings; if it or its logo bytes are absent, the handler
 * returns without writing anything. Otherwise headers are cleared, buffering is turned off, and
 * the bytes are written with the stored MIME type and a Company_Logo filename ending in the stored
 * extension.
 */
using System;
using System.Web;
using FennoTia.WebApps;
using GALTAVO.Framework.Extensions;

public class AJAX_Publish_Logo : IHttpHandler
{
    //## ----------------------------------------------
    //## CORE
    //## ----------------------------------------------
    #region public void ProcessRequest(HttpContext Context)
    public void ProcessRequest(HttpContext Context)
    {
        Settings OPV_O_SETTINGS = Context.Application["App:Settings"] as FennoTia.WebApps.Settings;
        if(ObjectHelper.IsNull(OPV_O_SETTINGS))
        {
            return;
        }
        if(ObjectHelper.IsNull(OPV_O_SETTINGS.CompanyLogo))
        {
            return;
        }

        //## ------------------------
        //## SETUP
        //## ------------------------
        Context.Response.ClearHeaders();
        Context.Response.BufferOutput  = false;
        Context.Response.ContentType   = OPV_O_SETTINGS.CompanyLogoMimeType;
        Context.Response.AppendHeader("Content-Disposition", "inline; filename=\"Company_Logo." + OPV_O_SETTINGS.CompanyLogoExtension + "\"");
        Context.Response.BinaryWrite(OPV_O_SETTINGS.CompanyLogo);
    }
    #endregion
    #region public Boolean IsReusable
    /// <summary>
    /// The handler keeps no fields, so ASP.NET may reuse one instance for many requests.
    /// </summary>
    public Boolean IsReusable
    {
        get{ return true; }
    }
    #endregion
}
