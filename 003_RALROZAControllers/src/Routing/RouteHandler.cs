using Common.Communication;
using RALROZA.Controllers.Interfaces;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// Base of the view handlers. The router builds a fresh handler for each request and calls
	/// Initialize before the route method.
	/// </summary>
	public abstract class RouteHandler
	{
		protected ReaderApplication App { get; private set; }
		protected AppSession AppSession { get; private set; }
		protected LibrarySession AuthorizedSession { get; private set; }
		protected ILibraryConfig ActiveBrand { get; private set; }

		public virtual void Initialize(IRequest request)
		{
			App = ReaderApplication.Current;
			AppSession = App.AppSession;
			AppSession.LoggedInSessions.TryGetValue(request.Session, out LibrarySession session);
			AuthorizedSession = session;
			ActiveBrand = App.ActiveBrand;
		}
	}
}
