using System;
using System.Linq;
using RALROZA.Controllers.Routing;
using RALROZA.Interfaces;
using RALROZA.Utility;

namespace RALROZA.Controllers
{
	/// <summary>
	/// App-wide route state the native host reaches through its lifecycle events.
	/// </summary>
	public class StaticRouteContext
	{
		/// <summary>
		/// The last external link the app was opened with, kept for the view.
		/// </summary>
		public static ExternalLinkingPayload PendingExternalLink { get; set; }

		/// <summary>
		/// Closes the open books; with terminateSessions the library sessions end too.
		/// </summary>
		public static void Shutdown(bool terminateSessions)
		{
			foreach (LibrarySession session in ReaderApplication.Current.AppSession.LoggedInSessions.Values.ToList())
			{
				foreach (IBookClass book in session.OpenBooks.Values)
				{
					book.DisposeBook();
				}
				session.OpenBooks.Clear();

				if (terminateSessions)
				{
					ReaderApplication.Current.AppSession.TerminateLibrarySession(session.SessionId);
				}
			}
		}

		/// <summary>
		/// Records the open books as last viewed in each user's configuration.
		/// </summary>
		public static void SaveLocations()
		{
			foreach (LibrarySession session in ReaderApplication.Current.AppSession.LoggedInSessions.Values)
			{
				foreach (int versionId in session.OpenBooks.Keys)
				{
					ReaderApplication.Current.CommonFactory.CreateConfiguration(session.User).UpdateLastViewed(versionId);
				}
			}
		}

		public static void RecordActivities()
		{
			throw new NotSupportedException();
		}

		public static void ResumeActivities()
		{
			throw new NotSupportedException();
		}
	}
}
