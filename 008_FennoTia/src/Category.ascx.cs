/*
 * Builds the category panel for a page. On load it gets the page's Operator and sizes the
 * container from the configured row count. It then has the operator's categories render into the
 * frame and fills the context menu element. The operator's configuration mode decides both the
 * menu items and whether the configuration-import popup is shown.
 */
using System;
using System.Web.UI;

using GALTAVO.Framework.DataAccess;
using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.IO;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.IO;
using GALTAVO.Framework.WebApps.WebControls;
using FennoTia.WebApps;

public partial class Controls_Category : UserControl
{
	protected void Page_Load( Object oSender, EventArgs oEventArgs )
	{
		FennoTia.WebApps.Operator tOperator = Operator.Load( Page );
		// Each category row takes 35 pixels, plus 25 extra. With CategoryRows of 4 the height is
		// 4*35+25 = 165, written as an inline pixel style on the container.
		int nHeight = ( tOperator.Settings.CategoryRows * 35 ) + 25;

		CategoryContainer.Style.Value = "height: " + nHeight + "px;";

		tOperator.Categories.Render( CategoryFrame );
        _PopulateMenu( tOperator );

        PopupConfigurationImport.Visible = tOperator.IsConfigurationMode;
	}

    private void _PopulateMenu( Operator oOperator )
    {
        Menu oMenu = new Menu( CategoryContextMenu );
        oMenu.AddItem( "Select As Active Category", "*CategoryContextSelect", true, false );

        // Configuration mode offers configuring and deleting; otherwise the menu offers an
        // override and three status marks. Apart from the select item and Configure Category, each
        // label is added twice: first with a command and true, then with an empty command and
        // false.
        if ( oOperator.IsConfigurationMode )
        {
            oMenu.AddSeparator();
            oMenu.AddItem( "Configure Category",    "*CategoryContextEdit",   true, false );
            oMenu.AddSeparator();
            oMenu.AddItem( "Delete Category",       "*CategoryContextDelete", true, false );
            oMenu.AddItem( "Delete Category",       "",                       false, false );
        }
        else
        {
            oMenu.AddSeparator();
            oMenu.AddItem( "Override Configuration",        "*CategoryContextEdit",          true,  false );
            oMenu.AddItem( "Override Configuration",        "",                              false, false );
            oMenu.AddSeparator();
            oMenu.AddItem( "Mark As 'Not Applicable'",      "*CategoryContextSetNotApplicable", true,  false );
            oMenu.AddItem( "Mark As 'Not Applicable'",      "",                                 false, false );
            oMenu.AddItem( "Mark As 'Incomplete'",          "*CategoryContextSetIncomplete",    true,  false );
            oMenu.AddItem( "Mark As 'Incomplete'",          "",                                 false, false );
            oMenu.AddItem( "Mark As 'Completed'",           "*CategoryContextSetCompleted",     true,  false );
            oMenu.AddItem( "Mark As 'Completed'",           "",                                 false, false );
        }
    }
}
