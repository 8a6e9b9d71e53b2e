/*
 * Answers a posted request for one tile's description options. After the Operator opens its
 * connection and accepts the request, TileId is read from the form and rejected when negative.
 * Otherwise the id goes as @tile_id to IO.WriteDataTable with the command name
 * get_tile_options_description.
 */
using System;
using System.Data.Common;
using System.Web.UI;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;



public partial class AJAX_Finding_Load_Description : System.Web.UI.Page
{
  protected void Page_Load(Object oSender, EventArgs oArguments)
  {
    Operator oOperator = Operator.Load(this.Page);     

    // Check the request
    oOperator.OpenConnection();
    
    if (!oOperator.IsValidRequest(true))
      return;
    
    int iTileId = RequestHelper.GetFormInteger(Request, "TileId", -1);
    string sMessage = "An error occurred when attempting to load the finding options.\n\nThe error is as follows:\n\n";

    // A negative id, including the -1 default, gets the error prefix plus an improper-request
    // message, and no query runs.
    if (iTileId < 0)
    {
      oOperator.SetErrorResponse(sMessage + "An improper request was detected.");
      return;
    }

    System.Collections.Generic.Dictionary<string, Object> oParameters = new System.Collections.Generic.Dictionary<string, Object>();
 
    oParameters.Add("@tile_id", iTileId);
  
    // The error prefix goes along so that any failure reported here opens with the same wording as
    // the check above.
    FennoTia.WebApps.IO.WriteDataTable(oOperator, sMessage, "get_tile_options_description", oParameters);
  }


  // ***************************************************************************
  // Web Properties
  // ***************************************************************************

  protected new System.Web.Profile.DefaultProfile Profile
  { get { return (this.Context.Profile as System.Web.Profile.DefaultProfile); } }

  protected new ASP.global_asax ApplicationInstance
  { get { return ((this.Context.ApplicationInstance) as ASP.global_asax); } }
}
