/*
 * Keeps the logged-in library sessions in a concurrent dictionary keyed by a new Guid. The default
 * publisher and the socket connector are read through delegates each time a session is created,
 * not once at construction. Terminating a session removes its entry and then disconnects its
 * sockets.
 */
using System;
using System.Collections.Concurrent;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// The app-wide registry of library sessions, keyed by the session id handed to the view.
	/// </summary>
	public class AppSession
	{
		/// <summary>
		/// ReaderApplication.Launch sets this after it reads the device id from configuration or
		/// requests it.
		/// </summary>
		public Guid DeviceId { get; set; }
		public ConcurrentDictionary<Guid, LibrarySession> LoggedInSessions { get; }

		private readonly Func<Guid> defaultPublisher;
		private readonly Func<ISocketConnector> connector;

		public AppSession(Func<Guid> defaultPublisher, Func<ISocketConnector> connector)
		{
			this.defaultPublisher = defaultPublisher;
			this.connector = connector;
			LoggedInSessions = new ConcurrentDictionary<Guid, LibrarySession>();
		}

		public Guid CreateLibrarySession(IUser user)
		{
			Guid session = Guid.NewGuid();
			LoggedInSessions[session] = new LibrarySession(session, user, defaultPublisher(), connector());
			return session;
		}

		public void TerminateLibrarySession(Guid session)
		{
			// An unknown or already removed id does nothing.
			if (LoggedInSessions.TryRemove(session, out LibrarySession library))
			{
				foreach (Socket socket in library.Sockets.Values)
				{
					socket.Disconnect();
				}
			}
		}
	}
}
