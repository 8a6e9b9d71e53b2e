namespace GALTAVO.Framework.WinApps
{
	/// <summary>
	/// A list of behaviors we can take if another instance of the executable is launched
	/// before we have a chance to check for one.
	/// </summary>
	public enum MultiInstanceBehaviors
	{
		Allow,
		Alert,
		BringToFront,
		Block
	}
}
