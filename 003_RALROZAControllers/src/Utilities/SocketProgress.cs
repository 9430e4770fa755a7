/*
 * Progress reporter that sends each reported value straight over the given Socket with status
 * InProgress.
 */
using System;
using RALROZA.Controllers.Routing;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers.Utilities
{
	public class SocketProgress<T> : IProgress<T>
	{
		private Socket socket;

		public SocketProgress(Socket socket)
		{
			this.socket = socket;
		}
		public void Report(T value)
		{
			socket.Send(value, Status.InProgress);
		}
	}
}
