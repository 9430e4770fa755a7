using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RALROZA.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// Turns a message posted by the view ({url, sequence, session, version, data}) into a call of
	/// the [ViewRoute] method for that url, on a fresh handler, and the Response back into JSON.
	/// </summary>
	public class Router
	{
		private readonly Dictionary<string, Tuple<Type, MethodInfo, ViewRouteAttribute>> routes;

		public JsonSerializer Serializer { get; }

		public Router()
		{
			Serializer = JsonSerializer.Create(new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
			routes = new Dictionary<string, Tuple<Type, MethodInfo, ViewRouteAttribute>>();

			foreach (Type handler in typeof(Router).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(RouteHandler).IsAssignableFrom(t)))
			{
				foreach (MethodInfo method in handler.GetMethods())
				{
					ViewRouteAttribute route = method.GetCustomAttribute<ViewRouteAttribute>();
					if (route != null)
					{
						routes[route.Route] = Tuple.Create(handler, method, route);
					}
				}
			}
		}

		/// <summary>
		/// Answers one posted message. A route the session is not authorized for gets an error
		/// response and its method is not called.
		/// </summary>
		public Response Route(string message)
		{
			JObject json = JObject.Parse(message);
			Request<JToken> envelope = new Request<JToken>
			{
				Url = (string)json["url"],
				Sequence = (string)json["sequence"],
				Session = Guid.TryParse((string)json["session"], out Guid session) ? session : Guid.Empty,
				VersionId = (int?)json["version"] ?? -1
			};

			if (envelope.Url == null || !routes.TryGetValue(envelope.Url, out Tuple<Type, MethodInfo, ViewRouteAttribute> route))
			{
				return envelope.ErrorResponse(Status.InvalidParameters, "Unknown route " + envelope.Url);
			}

			if (route.Item3.RequiredLevel != AuthorizationLevel.Anonymous &&
				!ReaderApplication.Current.AppSession.LoggedInSessions.ContainsKey(envelope.Session))
			{
				return envelope.ErrorResponse(Status.AuthenticationFailed, "The route " + envelope.Url + " needs a logged-in session.");
			}

			try
			{
				Type dataType = route.Item2.GetParameters()[0].ParameterType.GetGenericArguments()[0];
				object request = Activator.CreateInstance(typeof(Request<>).MakeGenericType(dataType));
				object data = json["data"] is JToken token && token.Type != JTokenType.Null
					? token.ToObject(dataType, Serializer)
					: Activator.CreateInstance(dataType);
				foreach (string name in new[] { "Url", "Sequence", "Session", "VersionId" })
				{
					request.GetType().GetProperty(name).SetValue(request, typeof(Request<JToken>).GetProperty(name).GetValue(envelope));
				}
				request.GetType().GetProperty("Data").SetValue(request, data);

				RouteHandler handler = (RouteHandler)Activator.CreateInstance(route.Item1);
				handler.Initialize((Interfaces.IRequest)request);
				return (Response)route.Item2.Invoke(handler, new[] { request });
			}
			catch (Exception ex)
			{
				Exception error = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
				Service.Log?.Error("Route " + envelope.Url + " failed.", error);
				return envelope.ErrorResponse(error);
			}
		}

		/// <summary>
		/// Answers a message posted by a web view and sends the JSON answer back to it.
		/// </summary>
		public void PostMessage(string message, IWebAbstractionLayer view)
		{
			view.SendResponse(Serialize(Route(message)));
		}

		public string Serialize(object value)
		{
			using (StringWriter writer = new StringWriter())
			{
				Serializer.Serialize(writer, value);
				return writer.ToString();
			}
		}

		/// <summary>
		/// Keeps a link the app was opened with for the view, and pushes it to the view at once when
		/// the app is already running.
		/// </summary>
		public void ExecuteExternalLink(string url, StaticRouteContext context, bool atStartup)
		{
			ExternalLinkingPayload payload = ExternalLinkingPayload.ExternalLinkingPayloadWithParse(url, ReaderApplication.Current.AppBranding.LinkingSiteUrl);
			StaticRouteContext.PendingExternalLink = payload;

			if (!atStartup)
			{
				ReaderApplication.Current.PlatformFactory.CreateSocketConnector()?.Send(
					new Response { Url = "externalLink", Status = Status.new_result, Data = payload });
			}
		}
	}
}
