/*
 * Holds the state of one logged-in user, created by AppSession.CreateLibrarySession. Handlers
 * share it through concurrent dictionaries: downloads keyed by int, sockets by string id, and open
 * books by version id. Each socket it creates gets the connector given at construction and a
 * callback that removes the socket from Sockets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Common.Communication;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// One logged-in user: its publisher, permissions, downloads in progress, open books and sockets.
	/// </summary>
	public class LibrarySession
	{
		public Guid SessionId { get; }
		public IUser User { get; }
		public Guid DefaultPublisher { get; }
		public IEnumerable<IPermission> Permissions { get; private set; }
		public ConcurrentDictionary<int, Tuple<IDownloadStateInfoLocal, CancellationTokenSource>> ActiveDownloads { get; }
		public ConcurrentDictionary<string, Socket> Sockets { get; }
		/// <summary>
		/// Keyed by version id. BookRouteHandler fills it with GetOrAdd, so each version is kept
		/// once per session.
		/// </summary>
		public ConcurrentDictionary<int, IBookClass> OpenBooks { get; }

		/// <summary>
		/// When the reading time not yet recorded for the open books began.
		/// </summary>
		public DateTime ActivityStart { get; set; }

		private readonly ISocketConnector connector;

		public LibrarySession(Guid sessionId, IUser user, Guid defaultPublisher, ISocketConnector connector)
		{
			SessionId = sessionId;
			User = user;
			DefaultPublisher = defaultPublisher;
			this.connector = connector;
			Permissions = new List<IPermission>();
			ActiveDownloads = new ConcurrentDictionary<int, Tuple<IDownloadStateInfoLocal, CancellationTokenSource>>();
			Sockets = new ConcurrentDictionary<string, Socket>();
			OpenBooks = new ConcurrentDictionary<int, IBookClass>();
			// Starts when the session is created. BookRouteHandler resets it when the first book
			// goes into an empty OpenBooks.
			ActivityStart = DateTime.UtcNow;
		}

		public void UpdatePermissions(IEnumerable<IPermission> permissions)
		{
			// A null argument becomes an empty list, so Permissions is never null.
			Permissions = permissions ?? new List<IPermission>();
		}

		public Socket CreateSocket(Guid id, string name, int capacity)
		{
			Socket socket = new Socket(id, name, capacity, connector, s => Sockets.TryRemove(s.SocketId, out _));
			// The socket is stored under its own SocketId, the same key the removal callback uses;
			// an existing entry with that key is replaced.
			Sockets[socket.SocketId] = socket;
			return socket;
		}
	}
}
