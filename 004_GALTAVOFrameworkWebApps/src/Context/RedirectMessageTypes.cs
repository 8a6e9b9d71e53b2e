namespace GALTAVO.Framework.WebApps.Context
{
	/// <summary>
	/// Represents the type of message to use when redirection.
	/// </summary>
	public enum RedirectMessageTypes
	{
		Error = 0,

		Warning = 1,

		Success = 2
	}
}
