using System;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// Marks a handler method as the answer to one route. The first level is the one the caller
	/// must hold; the second is the one the route grants.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class ViewRouteAttribute : Attribute
	{
		public string Route { get; }
		public AuthorizationLevel RequiredLevel { get; }
		public AuthorizationLevel GrantedLevel { get; }

		public ViewRouteAttribute(string route, AuthorizationLevel requiredLevel, AuthorizationLevel grantedLevel)
		{
			Route = route;
			RequiredLevel = requiredLevel;
			GrantedLevel = grantedLevel;
		}
	}
}
