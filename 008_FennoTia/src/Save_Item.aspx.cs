/*
 * Saves the text of a tile option. It picks the stored command by appending the posted Suffix,
 * lower-cased, to set_tile_option_, then runs it with the tile id, item id and text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps.Extensions;

using FennoTia.WebApps;


public partial class AJAX_Finding_Save_Item : System.Web.UI.Page
{
    protected void Page_Load( object oSender, EventArgs oArguments )
    {
        var oOperator = Operator.Load( Page );

        oOperator.OpenConnection();

        if ( !oOperator.IsValidRequest() )
            return;

        //  extract the http request data
        var iTileId  = Request.GetFormInteger( "Item:Edit:TileId" );
        var iItemId = Request.GetFormInteger( "Item:Edit:ItemId" );
        var sText = Request.GetFormValue( "Item:Edit:Text" );
        var sSuffix = Request.GetFormValue( "Item:Edit:Suffix" );
        var sCommand = "set_tile_option_" + sSuffix.ToLower();
        // The command name may hold only lowercase letters, digits and underscores. For example, a
        // suffix of 'Label2' gives set_tile_option_label2 and passes, while a suffix containing a
        // space or a hyphen fails.
        var bIsValidCommand = sCommand.All( c => ( c >= 'a' && c <= 'z' ) || ( c >= '0' && c <= '9' ) || c == '_' );

        var sExceptionTxt  = "An error occurred when attempting to save the" +
                            " option.\n\nThe error is as follows:\n\n";

        //  validate the http request data
        if ( iTileId < 0 || sText.Trim().IsEmpty() || !bIsValidCommand )
        {
            // Blank or whitespace-only text is refused here along with a negative tile id, while
            // ItemId is not checked.
            oOperator.SetErrorResponse( sExceptionTxt + "An improper request was detected." );
            return;
        }

        var oParams = new Dictionary<string, object>
        {
            { "@tile_id", iTileId },
            { "@item_id", iItemId },
            { "@description", sText.ToDBNull() }
        };

        IO.SetDatabase( oOperator, sExceptionTxt, sCommand, oParams );
    }
}
