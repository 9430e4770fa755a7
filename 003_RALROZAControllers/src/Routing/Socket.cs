/*
 * Pushes messages to the view on one named channel after the route has answered: each carries Name
 * as its url and the socket id as its sequence, with KeepAlive true until Disconnect sends a last
 * message with it false. Deliver hands each message to the connector first and keeps it only when
 * that send fails.
 */
using System;
using System.Collections.Concurrent;
using RALROZA.Interfaces;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// A channel the native side pushes results on after the route has answered. Responses the
	/// connector could not deliver stay pending, at most capacity of them.
	/// </summary>
	public class Socket : ISocket
	{
		private readonly ConcurrentQueue<ISocketResponse> pending = new ConcurrentQueue<ISocketResponse>();
		private readonly int capacity;
		private readonly Action<Socket> onDisconnect;

		public string SocketId { get; }
		public string Name { get; }
		public ISocketConnector Connector { get; }

		public Socket(Guid id, string name, int capacity, ISocketConnector connector, Action<Socket> onDisconnect = null)
		{
			SocketId = id.ToString();
			Name = name;
			this.capacity = capacity;
			Connector = connector;
			this.onDisconnect = onDisconnect;
		}

		public void Send(object response, Status status = Status.new_result)
		{
			Deliver(new Response { Url = Name, Sequence = SocketId, Status = status, Data = response, KeepAlive = true });
		}

		public void SendError(string message, Status status)
		{
			Deliver(new Response { Url = Name, Sequence = SocketId, Status = status, Error = new Error { Message = message }, KeepAlive = true });
		}

		public ISocketResponse Pending()
		{
			// Returns null when nothing is pending; the oldest response is looked at but stays
			// queued.
			return pending.TryPeek(out ISocketResponse response) ? response : null;
		}

		public void ClearPending()
		{
			pending.Clear();
		}

		public void Disconnect()
		{
			Deliver(new Response { Url = Name, Sequence = SocketId, Status = Status.Success, KeepAlive = false });
			// The callback runs after the closing message has been delivered or queued.
			onDisconnect?.Invoke(this);
		}

		private void Deliver(ISocketResponse response)
		{
			// A null connector sends every message to the queue.
			if (Connector != null && Connector.Send(response))
			{
				return;
			}

			pending.Enqueue(response);
			// Drops from the oldest end: with capacity 2 and three queued, the first is removed. A
			// capacity of zero or less empties the queue each time.
			while (pending.Count > capacity && pending.TryDequeue(out _))
			{
			}
		}
	}
}
