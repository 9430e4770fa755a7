using System;

namespace RALROZA.Controllers.DTO
{
	/// <summary>
	/// The data of a route that takes none.
	/// </summary>
	public class Empty
	{
	}
}
