/*
 * Sets up an ASP.NET user control when it loads. It gets the Operator for the page, registers the
 * control with the project under the client name "Edit", and limits the single-line tile text area
 * to 100 characters. It then shows either the editable panel or the read-only panel, based on the
 * project's IsReadOnly flag. In read-only mode it also hides the options, reminders, add-count
 * cells and number control.
 */
using System;

using System.Web.UI;
using System.Web.UI.WebControls;

using GALTAVO.Framework.Extensions;

using GALTAVO.Framework.WebApps.WebControls;

using FennoTia.WebApps;

public class Controls_Edit : UserControl
{
	#region PROTECTED

	/// <summary>
	/// Casts the request's profile to the default profile type; the cast throws if the context
	/// holds any other profile type.
	/// </summary>
	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return ((System.Web.Profile.DefaultProfile) (this.Context.Profile));
		}
	}

	/// <summary>
	/// Exposes the running application instance as the generated global_asax class, and throws if
	/// it is any other type.
	/// </summary>
	protected ASP.global_asax ApplicationInstance
	{
		get
		{
			return ((ASP.global_asax) (this.Context.ApplicationInstance));
		}
	}

	protected void Page_Load(object oSender, EventArgs oEventArgs)
	{
		Operator oOperator = Operator.Load(this.Page);

		oOperator.Project.SetClient(this, "Edit");
		
		// Rendered only as a plain HTML attribute; nothing in this method checks the length on the
		// server.
		this.EditableTileSingle.Attributes["maxlength"] = "100";

		// Only one of EditReadonly and EditEditable is hidden; the other keeps the visibility set
		// in the markup.
		if (oOperator.Project.IsReadOnly == false)
		{
			this.EditReadonly.Visible = false;
		}
		else
		{
			// Read-only mode hides the editable panel and every extra control listed below, so the
			// read-only panel and the other controls render.
			this.EditEditable.Visible = false;

			this.EditOptionsContainer.Visible = false;
			this.EditOptionsControls.Visible = false;
			this.EditRemindersContainer.Visible = false;
			this.EditRemindersControls.Visible = false;

			this.EditAttachCountAdd.Visible = false;
			this.EditFindingCountAdd.Visible = false;

			this.EditNumberControl.Visible = false;
		}
	}

	#endregion
	#region Designer generated code

	/// <summary>
	/// ASP.NET binds these fields to markup controls with matching IDs, so a rename here also needs
	/// the same rename in the markup.
	/// </summary>
	protected PageImage EditOptionsIcon;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditOptionsControls;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditOptionsContainer;
	protected PageImage EditRemindersIcon;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditRemindersControls;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditRemindersContainer;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditFooter;
	protected System.Web.UI.HtmlControls.HtmlTableCell EditNumberControl;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditValueControls;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditReadonly;
	protected PageTextArea EditableTileSingle;
	protected PageTextArea EditableTileMulti;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditEditable;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditValue;
	protected System.Web.UI.HtmlControls.HtmlTableCell EditAttachCountAdd;
	protected PageImage DisplayTileFindingIcon;
	protected System.Web.UI.HtmlControls.HtmlTableCell EditFindingCountAdd;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditHeader;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditProjectName;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditProjectClient;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditProjectClientContainer;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditProject;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditButtons;
	protected System.Web.UI.HtmlControls.HtmlGenericControl EditContainer;
	
	#endregion
}
