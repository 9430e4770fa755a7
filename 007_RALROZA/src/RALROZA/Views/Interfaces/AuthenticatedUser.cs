/*
 * Holds a user name and an identity token, with a copy constructor and a parameterless constructor
 * for serialization.
 */
namespace RALROZA.Views.Interfaces
{
    public class AuthenticatedUser
    {
#pragma warning disable CS8618

        public AuthenticatedUser(string userName, string idToken)
        {
            UserName = userName;
            IdToken = idToken;
        }

        /// <summary>
        /// Copies both strings from an existing user; a null argument throws a
        /// NullReferenceException.
        /// </summary>
        public AuthenticatedUser(AuthenticatedUser user)
        {
            UserName = user.UserName;
            IdToken = user.IdToken;
        }

        /// <summary>
        /// Leaves both properties unset, which is why warning CS8618 is suppressed around these
        /// members.
        /// </summary>
        public AuthenticatedUser() { } // used for serialization

        public string UserName { get; set; }

        public string IdToken { get; set; }
#pragma warning restore CS8618
	}
}
