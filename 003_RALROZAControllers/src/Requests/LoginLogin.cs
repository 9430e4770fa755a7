/*
 * Holds a username and password, the screen width and height, remember-me and anonymous flags, and
 * a token string.
 */
using System;

namespace RALROZA.Controllers.Requests
{
	public class LoginLogin
	{
		public string Username { get; set; }
		public string Password { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public bool RememberMe { get; set; }
		public bool IsAnonymous { get; set; }
		public string Token { get; set; }
	}
}
