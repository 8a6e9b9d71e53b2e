namespace GALTAVO.Framework.WebApps.WebControls
{
	using System;
	using System.Reflection;
	using System.Web.UI;

	using GALTAVO.Framework.Extensions;
	using GALTAVO.Framework.WebApps.Context;
	using GALTAVO.Framework.WebApps.Extensions;
	using GALTAVO.Framework.WebApps.Utilities;

	/// <summary>
	/// This a base class for creating user controls.
	/// </summary>
	public abstract class PagePart : UserControl
	{
		/// <summary>
		/// Invokes when the page is requested with the GET method.
		/// </summary>
		protected abstract void Get();

		/// <summary>
		/// Invokes when the page is requested with the POST method.
		/// </summary>
		protected abstract void Post();

		/// <summary>
		/// Invokes when the control is loaded by the parent page.
		/// </summary>
		/// <param name="oArgs">
		/// A <see cref="EventArgs" /> object that represents
		/// the event arguments sent to the instance.
		/// </param>
		protected override void OnLoad(EventArgs oArgs)
		{
			base.OnLoad(oArgs);
			if (!IsPostBack)
			{
				AppRequest oAppRequest = AppRequest.Load(Page, false);
				oAppRequest.BaseControlId = this.UniqueID;
				Session.PushLastUrl(oAppRequest);
				Get();
			}
		}

		protected override void OnUnload(EventArgs e)
		{
			if (!IsPostBack) Get_Cleanup();
			base.OnUnload(e);
		}

		protected virtual void Get_Cleanup()
		{
		}

		/// <summary>
		/// Invokes before the control is loaded into the buffer.
		/// </summary>
		/// <param name="oArgs">
		/// A <see cref="EventArgs" /> representing objects that represents
		/// the event arguments sent to the instance.
		/// </param>
		protected override void OnPreRender(EventArgs oArgs)
		{
			base.OnPreRender(oArgs);
			if (IsPostBack)
			{
				Post();
				_InvokeEventHandler(this);
			}
		}

		private void _InvokeEventHandler(object oCaller)
		{
			Page oPage = ((UserControl)oCaller).Page;
			string sEventName = oPage.Request.Form["__EVENTTARGET"].AsString("").Trim();
			if (sEventName.Equals("")) return;
			try
			{
				MethodInfo oMethod = oCaller.GetType().GetMethod(sEventName,
					BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static, null, Type.EmptyTypes, null);
				if (oMethod == null || !oMethod.DeclaringType.IsSubclassOf(typeof(PagePart)))
					throw new MissingMethodException(oCaller.GetType().FullName, sEventName);
				oMethod.Invoke(oCaller, null);
			}
			catch (Exception e)
			{
				if (!oPage.Session.IsAuthenticated()) oPage.RedirectPost(
					RedirectLocations.HomePage, null, RedirectMessages.ExpiredSessionPost);
				else throw e;
			}
		}
	}
}
