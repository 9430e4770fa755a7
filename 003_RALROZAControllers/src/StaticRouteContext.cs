using System;
using System.Collections.Generic;
using System.Linq;
using RALROZA.Common;
using RALROZA.Controllers.Routing;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;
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

		/// <summary>
		/// Records the reading time of the open books since they were opened or resumed, and sends
		/// the recorded activities to the server; those it took are removed.
		/// </summary>
		public static void RecordActivities()
		{
			foreach (LibrarySession session in ReaderApplication.Current.AppSession.LoggedInSessions.Values)
			{
				IConfiguration configuration = ReaderApplication.Current.CommonFactory.CreateConfiguration(session.User);
				foreach (int versionId in session.OpenBooks.Keys)
				{
					configuration.PutLocalActivity(session.ActivityStart, (int)(DateTime.UtcNow - session.ActivityStart).TotalSeconds, "", configuration.VersionInfo[versionId].TitleId);
				}
				session.ActivityStart = DateTime.UtcNow;

				ICollection<IActivity> activities = configuration.GetCurrentActivities();
				if (activities.Count > 0 &&
					ReaderApplication.Current.CommonFactory.CreateSyncManager(false, Guid.Parse(session.User.SessionUID)).PutActivities(activities, out _, out _)?.Status == StatusCode.SUCCESS)
				{
					configuration.DeleteCurrentActivities();
				}
			}
		}

		/// <summary>
		/// Reading time counts again from now.
		/// </summary>
		public static void ResumeActivities()
		{
			foreach (LibrarySession session in ReaderApplication.Current.AppSession.LoggedInSessions.Values)
			{
				session.ActivityStart = DateTime.UtcNow;
			}
		}
	}
}
