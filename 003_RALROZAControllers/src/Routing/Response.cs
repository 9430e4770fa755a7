using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RALROZA.Interfaces;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// What a route (or a socket) sends back to the view: the request's url and sequence, a status,
	/// an error when there is one, and the data.
	/// </summary>
	public class Response : ISocketResponse
	{
		[JsonProperty("url")]
		public string Url { get; set; }

		[JsonProperty("sequence")]
		public string Sequence { get; set; }

		[JsonProperty("session")]
		public Guid Session { get; set; }

		[JsonProperty("status"), JsonConverter(typeof(StringEnumConverter))]
		public Status Status { get; set; }

		[JsonProperty("error")]
		public IError Error { get; set; }

		[JsonProperty("timestamp")]
		public long Timestamp { get; set; }

		[JsonProperty("keepAlive")]
		public bool KeepAlive { get; set; }

		[JsonProperty("data")]
		public object Data { get; set; }

		public Response()
		{
			Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}
}
