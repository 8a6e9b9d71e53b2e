namespace GALTAVO.Framework.WebApps.Context
{

	/// <summary>
	/// Lists options for communicating the result of authentication attempts.
	/// </summary>
	public enum AuthenticationResults
	{
		/// <summary>
		/// Credentials were correct, and user was allowed to log in.
		/// </summary>
		Success,

		/// <summary>
		/// Credentials were incorrect, and user was not allowed to log in.
		/// </summary>
		InvalidCredentials,

		/// <summary>
		/// Credentials were valid, but the corresponding user account was deactivated
		/// so the user was not allowed to log in.
		/// </summary>
		InactiveUserAccount,

		/// <summary>
		/// Credentials were valid, but the corresponding user account did not
		/// posses enough rights for the user to log in.
		/// </summary>
		InsufficientRights,

		/// <summary>
		/// Credentials were valid, but there seem to a a data discrepancy (e.g.,
		/// more than one corresponding user account was found).
		/// </summary>
		DataDiscrepancy,

		/// <summary>
		/// Credentials were valid, but the application server could not be connected
		/// to the back-end database server.
		/// </summary>
		DatabaseConnectionFailed,

		/// <summary>
		/// Credentials were valid, but a connection to the directory containing
		/// the user credentials store could not be established.
		/// </summary>
		DirectoryConnectionFailed,
	}
}
