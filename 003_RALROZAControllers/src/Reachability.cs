/*
 * Decides reachability by opening a TCP connection to the host and port of a URL, which it reads
 * again through the delegate on every call.
 */
using System;
using System.Net.Sockets;
using RALROZA.Controllers.Interfaces;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers
{
	/// <summary>
	/// The internet counts as reachable when the brand's server accepts a connection.
	/// </summary>
	public class Reachability : IReachability
	{
		private readonly Func<string> siteUrl;

		public Reachability(Func<string> siteUrl)
		{
			this.siteUrl = siteUrl;
		}

		public NetworkStatus InternetConnectionStatus()
		{
			try
			{
				Uri site = new Uri(siteUrl());
				using (TcpClient client = new TcpClient())
				{
					// Waits at most three seconds for the connection. A success is always reported
					// as ReachableViaWiFi, because the kind of link is never tested.
					return client.ConnectAsync(site.Host, site.Port).Wait(TimeSpan.FromSeconds(3)) && client.Connected
						? NetworkStatus.ReachableViaWiFi
						: NetworkStatus.NotReachable;
				}
			}
			catch (Exception)
			{
				// A malformed URL, a refused connection or a timeout all end as NotReachable, so
				// the method never throws.
				return NetworkStatus.NotReachable;
			}
		}
	}
}
