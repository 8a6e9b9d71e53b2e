namespace GALTAVO.Framework.WebApps.Context
{
    /// <summary>
    /// Lists preset redirect locations.
    /// </summary>
    public enum RedirectLocations
    {
		/// <summary>
		/// No specification.
		/// </summary>
        None = 0,

		/// <summary>
		/// Home page (of the application).
		/// </summary>
        HomePage = 10,

		/// <summary>
		/// Current page (i.e., page being requested).
		/// </summary>
        CurrentPage = 20,

		/// <summary>
		/// Last requested page of the application.
		/// </summary>
        LastPage = 30,

		/// <summary>
		/// A URL specified through a text field.
		/// </summary>
        SpecifiedUrl = 40
    }
}
