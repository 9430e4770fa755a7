/*
 * Holds a single email address string and nothing else.
 */
using System;

namespace RALROZA.Controllers.Requests
{
	public class ForgotPassword
	{
		public string Email { get; set; }
	}
}
