using Newtonsoft.Json;
using RALROZA.Interfaces;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// The error carried by a response.
	/// </summary>
	public class Error : IError
	{
		[JsonProperty("parameter")]
		public string Parameter { get; set; }

		[JsonProperty("message")]
		public string Message { get; set; }
	}
}
