using System;

namespace RALROZA.Controllers
{
	/// <summary>
	/// Debug server of the router; the host only ever stops it.
	/// </summary>
	public class RouterServer
	{
		public void Stop()
		{
			throw new NotSupportedException();
		}
	}
}
