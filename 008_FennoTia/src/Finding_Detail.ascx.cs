/*
 * Sets up a finding-detail user control on each page load, with editable or read-only behaviour
 * chosen by the operator's project. The operator is loaded from the page, and the control
 * registers itself with the project as the "Detail" client before either branch runs. In editable
 * mode it fills the list-item, code and numeric context menus and adds client-side click handlers,
 * tooltips and a hand cursor to the A/B/C type controls and the description and recommendation
 * pills. In read-only mode it sets both pills to the all-on style and hides the editing containers
 * and the item menu.
 */
using System;
using System.Web;
using System.Web.UI;

public partial class Controls_Finding_Detail : UserControl
{
	////////////////////////////////////////
	// Page Events
	////////////////////////////////////////

	protected void Page_Load( object oSender , EventArgs oEventArgs )
	{
		var oOperator = FennoTia.WebApps.Operator.Load( Page );
		oOperator.Project.SetClient( this , "Detail" );

		if ( ! oOperator.Project.IsReadOnly )
		{
			////////////////////////////////////////
			// Setup Context Menus
			////////////////////////////////////////

			_PopulateListItemMenu();

			FennoTia.WebApps.Menu.SetCodeItems( EditCodeContextMenu , oOperator );
			FennoTia.WebApps.Menu.SetNumericItems( EditNumberContextMenu , 30 );
			
			////////////////////////////////////////
			// Set JavaScript Methods on Edit Controls
			////////////////////////////////////////
			
			DetailControl_A.Attributes[ "onclick" ] = "DetailSetType( 'A' );";
			// The class is appended with += so the markup's existing classes stay on the type
			// controls.
			DetailControl_A.Attributes[ "title" ] = "Set As An \"A\" Finding";
			DetailControl_A.Attributes[ "class" ] += " hand";

			DetailControl_B.Attributes[ "onclick" ] = "DetailSetType( 'B' );";
			DetailControl_B.Attributes[ "title" ] = "Set As A \"B\" Finding";
			DetailControl_B.Attributes[ "class" ] += " hand";

			DetailControl_C.Attributes[ "onclick" ] = "DetailSetType( 'C' );";
			DetailControl_C.Attributes[ "title" ] = "Set As A \"C\" Finding";
			DetailControl_C.Attributes[ "class" ] += " hand";

			DetailControlDescription.Attributes[ "onclick" ] = "DetailToggleView( true );";
			DetailControlDescription.Attributes[ "title" ] = "Edit Finding";
			// Plain assignment replaces the whole class, so both pills start in the all-off style.
			DetailControlDescription.Attributes[ "class" ] = "hand edit-pill-all-off";

			DetailControlRecommendation.Attributes[ "onclick" ] = "DetailToggleView( false );";
			DetailControlRecommendation.Attributes[ "title" ] = "Edit Recommendation";
			DetailControlRecommendation.Attributes[ "class" ] = "hand edit-pill-all-off";

			// Editable mode hides only the read-only panel, while the read-only branch hides the
			// editable panel instead.
			DetailReadonly.Visible = false;
		}
		else
		{
			////////////////////////////////////////
			// Read Only UI
			////////////////////////////////////////

			DetailControlDescription.Attributes[ "class" ] = "edit-pill-all-on";
			DetailControlRecommendation.Attributes[ "class" ] = "edit-pill-all-on";

			DetailEditable.Visible = false;
			DetailOptionsControls.Visible = false;
			DetailDescriptionContainer.Visible = false;
			DetailRecommendationContainer.Visible = false;
			DetailNumberControl.Visible = false;
			DetailClearDescription.Visible = false;
			DetailAttachCountAdd.Visible = false;

			// The item menu is filled only in the editable branch, so here it is hidden without
			// ever getting items.
			EditItemContextMenu.Visible = false;
		}
	}

	////////////////////////////////////////
	// Private Method(s)
	////////////////////////////////////////

	private void _PopulateListItemMenu()
	{
		FennoTia.WebApps.Menu oMenu = new FennoTia.WebApps.Menu( EditItemContextMenu );

		oMenu.AddItem( "Smart Insert At Cursor" , "*ListContextInsertSmart" , true , false );
		oMenu.AddItem( "Exact Insert At Cursor" , "*ListContextInsertExact" , true , false );
		oMenu.AddSeparator();
		oMenu.AddItem( "Edit Option Text" , "*ListContextEdit" , true , false );
		// Each pair of edit and delete entries shares one action name, so the labels differ but
		// the command sent is the same.
		oMenu.AddItem( "Edit Reminder Text" , "*ListContextEdit" , true , false );
		oMenu.AddSeparator();
		oMenu.AddItem( "Delete Option" , "*ListContextDelete" , true , false );
		oMenu.AddItem( "Delete Reminder" , "*ListContextDelete" , true , false );
	}
}
