/*
 * Holds the sign-up fields: an email, a password and its confirmation, and two consent flags.
 */
using System;

namespace RALROZA.Controllers.Requests
{
	public class CreateUserAccount
	{
		public string Email { get; set; }
		public string Password { get; set; }
		public string ConfirmPassword { get; set; }
		public bool PromoConsent { get; set; }
		public bool PrivacyConsent { get; set; }
	}
}
