using RALROZA.Utility.Enums;

namespace RALROZA.Controllers.Interfaces
{
	/// <summary>
	/// Tells whether the internet can be reached, and how.
	/// </summary>
	public interface IReachability
	{
		NetworkStatus InternetConnectionStatus();
	}
}
