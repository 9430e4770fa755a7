/*
 * Holds one flag, InvalidateUser, which stays false unless it is set.
 */
using System;

namespace RALROZA.Controllers.Requests
{
	public class LoginLogout
	{
		public bool InvalidateUser { get; set; }
	}
}
