namespace GALTAVO.Framework.WebApps.Utilities
{
	/// <summary>
	/// Lists ascending and descending sorting directions.
	/// </summary>
	public enum SortingDirections
	{
		/// <summary>
		/// Ascending order.
		/// </summary>
		Ascending,

		/// <summary>
		/// Descending order.
		/// </summary>
		Descending
	}
}
