/*
 * Sets up the publish view. On load it gets the page's Operator and builds a Publisher in screen
 * render mode. It copies the focus node and two publish settings into page inputs, sets the
 * operator's initialization function name, places the publisher's body in the container and fills
 * the context menu. The menu holds items for every node level at once (section, category, topic,
 * entry, finding). Its labels depend on the project's read-only flag and the title and cover page
 * settings.
 */
using System;
using System.Web.UI;

using GALTAVO.Framework.Extensions;
using GALTAVO.Framework.WebApps;
using GALTAVO.Framework.WebApps.WebControls;
using FennoTia.WebApps;

public partial class Controls_Publish : UserControl
{
	protected void Page_Load( Object oSender, EventArgs oEventArgs )
	{
		Operator            tOperator  = Operator.Load( Page );
        Publisher           tPublisher = new Publisher( tOperator, Publisher.RenderModes.Screen );

        tOperator.InitializeFunction = "PublishInitialize";

        PublishFocusNode.Value     = tOperator.PublishFocusNode;
        // The boolean settings reach the page as the strings "1" and "0" in these inputs.
        PublishUseAppendix.Value   = tOperator.Settings.PublishFindingUseAppendix ? "1" : "0";
        PublishIncludeText.Value   = tOperator.Settings.PublishFindingIncludeTileText ? "1" : "0";

        // The publisher's body control is attached to the container, so its output becomes part of
        // the page.
        PublishContainer.Controls.Add( tPublisher.Body );
		_PopulateMenu( tOperator );
	}

    private void _PopulateMenu( Operator oOperator )
    {
        // Only a title page with no cover page counts as a title page here. When both are
        // included, the cover wording is used: true and true give false and the label text "Cover
        // Page Photo & Description".
        Boolean bIsTitlePage = ( oOperator.Settings.PublishIncludeTitlePage == true ) && ( oOperator.Settings.PublishIncludeCoverPage == false );

        String sAltText   = bIsTitlePage ? " Title Page Photo" : " Cover Page Photo & Description";
        // A read-only project turns the Edit and Override labels into View, while the commands
        // behind them stay the same.
        String sEditName  = oOperator.Project.IsReadOnly         ? "View"       : "Edit";
        String sCfgText   = oOperator.Project.IsReadOnly         ? "View"       : "Override";

        Menu oMenu = new Menu( PublishContextMenu );

        // Each node level gets its own expand and collapse labels, but every level shares the same
        // two commands.
        oMenu.AddItem( "Expand This Section",   "*PublishContextExpand",   true, false );
        oMenu.AddItem( "Collapse This Section", "*PublishContextCollapse", true, false );

        oMenu.AddItem( "Expand This Category",   "*PublishContextExpand",   true, false );
        oMenu.AddItem( "Collapse This Category", "*PublishContextCollapse", true, false );

        oMenu.AddItem( "Expand This Topic",   "*PublishContextExpand",   true, false );
        oMenu.AddItem( "Collapse This Topic", "*PublishContextCollapse", true, false );

        oMenu.AddItem( "Expand This Entry",   "*PublishContextExpand",   true, false );
        oMenu.AddItem( "Collapse This Entry", "*PublishContextCollapse", true, false );

        oMenu.AddItem( "Expand This Finding",   "*PublishContextExpand",   true, false );
        oMenu.AddItem( "Collapse This Finding", "*PublishContextCollapse", true, false );

        oMenu.AddSeparator();

        // These child-level items likewise share one expand command and one collapse command
        // across all parent and child pairings.
        oMenu.AddItem( "Expand All Categories In This Section", "*PublishContextExpandChildren",   true, false );
        oMenu.AddItem( "Collapse All Categories In This Section", "*PublishContextCollapseChildren", true, false );
        oMenu.AddItem( "Expand All Findings In This Category", "*PublishContextExpandChildren",   true, false );
        oMenu.AddItem( "Collapse All Findings In This Category", "*PublishContextCollapseChildren", true, false );
        oMenu.AddItem( "Expand All Entries In This Category", "*PublishContextExpandChildren",   true, false );
        oMenu.AddItem( "Collapse All Entries In This Category", "*PublishContextCollapseChildren", true, false );
        oMenu.AddItem( "Expand All Topics In This Category", "*PublishContextExpandChildren",   true, false );
        oMenu.AddItem( "Collapse All Topics In This Category", "*PublishContextCollapseChildren", true, false );
        oMenu.AddItem( "Expand All Entries In This Topic", "*PublishContextExpandChildren",   true, false );
        oMenu.AddItem( "Collapse All Entries In This Topic", "*PublishContextCollapseChildren", true, false );
        oMenu.AddItem( "Expand All Findings In This Entry", "*PublishContextExpandChildren",   true, false );
        oMenu.AddItem( "Collapse All Findings In This Entry", "*PublishContextCollapseChildren", true, false );

        oMenu.AddSeparator();

        oMenu.AddItem( String.Format( "{0} This Category", sEditName ), "*PublishContextEdit", true, false );
        oMenu.AddItem( String.Format( "{0} This Topic", sEditName ), "*PublishContextEdit", true, false );
        oMenu.AddItem( String.Format( "{0} This Entry", sEditName ), "*PublishContextEdit", true, false );
        oMenu.AddItem( String.Format( "{0} Entry Configuration", sCfgText ), "*PublishContextOverride", true, false );
        oMenu.AddItem( String.Format( "{0} This Finding", sEditName ), "*PublishContextEdit", true, false );
        // sAltText begins with a space, so this yields, for example, "Edit Title Page Photo" or
        // "View Cover Page Photo & Description".
        oMenu.AddItem( String.Format( "{0}{1}", sEditName, sAltText ), "*PublishContextEdit", true, false );

        oMenu.AddSeparator();

        // This last item, after its own separator, carries a command distinct from the shared
        // expand, collapse, edit and override commands.
        oMenu.AddItem( "Navigate To Finding's Entry In Main Report", "*PublishNodeFindingReturn", true, false );
    }
}
