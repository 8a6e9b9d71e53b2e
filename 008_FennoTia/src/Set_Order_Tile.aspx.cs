/*
 * Serves a request that changes the display order of tiles, following the same steps as the
 * category version. It loads the Operator, opens the connection, checks the Configure privilege
 * and then calls Tile.SetOrder.
 */
using System;
using System.Web.UI;
using System.Web.SessionState;

using FennoTia.WebApps;

public class AJAX_Configuration_Set_Order_Tile : Page, IRequiresSessionState
{
	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return ((System.Web.Profile.DefaultProfile) (this.Context.Profile));
		}
	}

	protected ASP.global_asax ApplicationInstance
	{
		get
		{
			return ((ASP.global_asax) (this.Context.ApplicationInstance));
		}
	}

	protected void Page_Load(object oSender, EventArgs oArguments)
	{
		// <summary>Sets the display order of tiles.</summary>

		Operator oOperator = FennoTia.WebApps.Operator.Load(this.Page);

		// set page privileges to Configure

		oOperator.OpenConnection();
		// With a null error key, a failed check just returns and nothing is reordered.
		if (oOperator.IsValidRequest(true, null, FennoTia.WebApps.Privileges.Configure) == false)
		{
			return;
		}

		FennoTia.WebApps.Tile.SetOrder(oOperator);
	}
}
