/*
 * Holds fixed, user-facing message texts for redirects, grouped into common errors, data-access
 * failures and state notices. The texts are plain constants with no formatting placeholders, so
 * callers pass them as they are; PagePart, for one, hands ExpiredSessionPost to a home-page
 * redirect.
 */
namespace GALTAVO.Framework.WebApps.Utilities
{
	/// <summary>
	/// Lists preset redirect messages.
	/// </summary>
	public static class RedirectMessages
	{
		#region Common
		/// <summary>
		/// Being const, each value is copied into calling assemblies at build time, so changing a
		/// text needs those assemblies rebuilt.
		/// </summary>
		public const string ConnectionFailed = "A connection to the application database could not be established.";

		public const string RestrictedItem = "An illegal request to a restricted item was detected.";

		public const string ImproperRequest = "An improper request was detected.";

		public const string Unspecified = "An unspecified error occurred.";

		public const string DatabaseError = "A database error occurred.";

		/// <summary>
		/// Used by PagePart when invoking a posted event handler throws and the session is no
		/// longer authenticated.
		/// </summary>
		public const string ExpiredSessionPost = "The submitted data is no longer valid because the session expired.";
		#endregion

		#region Data Access
		public const string AddFailed = "The new record failed to be created.";

		public const string DeleteFailed = "The specified record failed to delete.";

		public const string SaveFailed = "The submitted data failed to save.";

		public const string SubmitFailed = "The record could not be submitted.";
		#endregion

		#region State Management
		public const string ActionSucceeded = "The requested action succeeded.";

		public const string ActionFailed = "The requested action failed.";

		public const string RecordDeleted = "The specified record has been deleted.";

		public const string RecordMissing = "The specified record could not be found.";

		public const string ReadOnlyStatus = "The specified record is no longer editable.";

		public const string RequestFulfilled = "The specified request has already been fulfilled.";

		public const string RequestPending = "There is already a request of the same type pending.";
		#endregion
	}
}
