using System;

namespace RALROZA.Controllers.Interfaces
{
	/// <summary>
	/// A message posted by the view: its route, sequence, session, and the book version it is about.
	/// </summary>
	public interface IRequest
	{
		string Url { get; }
		string Sequence { get; }
		Guid Session { get; }
		int VersionId { get; }
	}
}
