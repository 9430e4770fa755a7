/*
 * Socket connector whose Send discards every response and always returns false.
 */
using RALROZA.Interfaces;

namespace RALROZA.Controllers.Utilities
{
	public class FakeSocketConnector : ISocketConnector
	{
		public FakeSocketConnector()
		{
		}

		public bool Send(ISocketResponse response)
		{
			return false;
		}
	}
}
