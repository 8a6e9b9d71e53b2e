//## ----------------------------------------------
//## SYSTEM
//## ----------------------------------------------
using System;
using System.Data.Common;
using System.Drawing;
using System.Web.Profile;
//## ----------------------------------------------

//## ----------------------------------------------
//## LOCAL
//## ----------------------------------------------
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.Extensions;
using GALTAVO.Framework.DataAccess;
using FennoTia.WebApps;
//## ----------------------------------------------

public partial class AJAX_Settings_Get_Image_Data : System.Web.UI.Page
{
	#region protected DefaultProfile Profile
protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
	#endregion
	#region protected ASP.global_asax ApplicationInstance
protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
	#endregion

	//## ----------------------------------------------
	//## CORE
	//## ----------------------------------------------
	#region protected void Page_Load(Object oSender, EventArgs oArguments)
	protected void Page_Load(Object oSender, EventArgs oArguments)
	{
        // The connection opened below is closed in the finally block, which also runs on the early
        // returns inside the try.
        Operator OPV_O = Operator.Load(this.Page);
		try
		{
            //## --------------------
            //## SETUP
            //## --------------------
            OPV_O.OpenConnection();
            //## --------------------

            //## -----------------------
            //## ANALYZE REQUEST
            //## -----------------------
            bool boValidate = OPV_O.IsValidRequest(true, null, Privileges.SettingsRead);
            if(!boValidate)
            {
                return;
            }
            OPV_O.Validate(false);
            //## -----------------------

            //## ---------------------
            //## LOCAL
            //## ---------------------
            String     stFile    = "view_project_file_image.aspx" ;
            String     stType    = OPV_O.Request.GetFormValue("Type");
            Int32      iId       = OPV_O.Request.GetFormInteger("ImageId");
            Int32      iId_F     = OPV_O.Request.GetFormInteger("FileId");
            Int32      iId_P     = OPV_O.Request.GetFormInteger("ProjectId");
            Int32      iWidth    = OPV_O.Request.GetFormInteger("Width");
            Int32      iHeight   = OPV_O.Request.GetFormInteger("Height");
            // Replaced by the out argument of EIU.Image.Get; only the first image of the result is
            // used below.
            ImageArray lImages   = new ImageArray();
            //## ---------------------

            if(EIU.Image.Get(OPV_O, iId, iId_F, iId_P, out lImages, stFile, null, null, true, false, false, false,false))
            {
                // A positive Width takes precedence over Height: with Width 200 and Height 150,
                // only Width is overridden and Height keeps its stored value; zero or negative
                // values leave both unchanged.
                if(iWidth > 0)
                {
                    lImages[0].Width = iWidth;
                }
                else if(iHeight > 0)
                {
                    lImages[0].Height = iHeight;
                }

                // The stored image is hex text; it is decoded to bytes here, and ToResizedBitmap
                // receives the target size plus flags saying whether a note and a title exist.
                Byte[] lData = StringHelper.FromHexString(lImages[0].Data);
                bool boMessage = (String.IsNullOrEmpty(lImages[0].Note) == false);
                bool boTitle   = (String.IsNullOrEmpty(lImages[0].Title) == false);
                // The bitmap is disposed by the using block after its JPEG bytes are written back
                // as hex text, the same encoding the image was read in.
                using(Bitmap oBitmap = lData.ToResizedBitmap(lImages[0].Width, lImages[0].Height, boMessage, boTitle))
                {
                    Response.Write(StringHelper.ToHexString(oBitmap.BitmapToByteArray("JPEG")));
                }
            }
            else
            {
                // When EIU.Image.Get reports failure, the Operator's Error text becomes the
                // response.
                OPV_O.SetErrorResponse(OPV_O.Error, "CommonError", '!', false);
                return;
            }
        }
        catch(Exception oException)
        {
            // Any exception from the lookup, decoding or resizing is handed to SetErrorResponse
            // whole, with a last argument of true unlike the other error path.
            OPV_O.SetErrorResponse(oException, null, '!', true);
        }
        finally
        {
            // Runs on every exit, including the return after a failed validation.
            OPV_O.CloseConnection();
        }
	}
	#endregion
	
	
}
