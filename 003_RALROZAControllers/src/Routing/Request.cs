/*
 * Holds one view message with its data already read as T, and builds the answers to it; each
 * Response copies Url, Sequence and Session back, so the view can match a reply to what it sent.
 */
using System;
using RALROZA.Controllers.Interfaces;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// A posted message with its data read as T; builds the responses that answer it.
	/// </summary>
	public class Request<T> : IRequest
	{
		public string Url { get; set; }
		public string Sequence { get; set; }
		public Guid Session { get; set; }
		public int VersionId { get; set; }
		public T Data { get; set; }

		public Response Response(object payload)
		{
			// VersionId is not echoed back, and the status is always Success.
			return new Response { Url = Url, Sequence = Sequence, Session = Session, Status = Status.Success, Data = payload };
		}

		public Response ErrorResponse(Exception ex)
		{
			// Turns any exception into UnknownError, with only ex.Message as the error text.
			return ErrorResponse(Status.UnknownError, ex.Message);
		}

		public Response ErrorResponse(Status status, string message)
		{
			return new Response { Url = Url, Sequence = Sequence, Session = Session, Status = status, Error = new Error { Message = message } };
		}
	}
}
