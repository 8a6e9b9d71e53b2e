namespace GALTAVO.Framework.WebApps.Utilities
{
	/// <summary>
	/// Represents the actions that can be performed for post requests.
	/// </summary>
	public enum PostActions
	{
		Delete,

		Save,

		SaveAndExit,

		Submit,

		Approve,

		Decline
	}
}
