namespace GALTAVO.Framework.WebApps.Context
{
	/// <summary>
	/// Lists actions to take after redirect.
	/// </summary>
	public enum RedirectActions
	{
		/// <summary>
		/// No specification.
		/// </summary>
		None = 0,

		EndSession = 10,

		ClearSession = 20,

		CloseWindow = 30,

		ClosePopup = 40,
	}
}
