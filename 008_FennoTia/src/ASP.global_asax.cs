namespace ASP
{
	/// <summary>
	/// The application class ASP.NET generates from Global.asax when it compiles a site itself. The
	/// pages and controls read Context.ApplicationInstance as this type, so it is built here and
	/// Global.asax inherits it.
	/// </summary>
	public class global_asax : Global
	{
	}
}
