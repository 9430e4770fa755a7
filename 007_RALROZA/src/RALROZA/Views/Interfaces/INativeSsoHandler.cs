/*
 * Declares platform single sign-on with a client id, a logged-in flag, asynchronous logins that
 * return an AuthenticatedUser, and logout.
 */
using System.Threading.Tasks;

namespace RALROZA.Views.Interfaces
{
    public interface INativeSsoHandler
    {
        string ClientId { get; set; }

        bool IsLoggedIn { get; set; }

        /// <summary>
        /// The generic, Windows and Xamarin logins share one signature, and every call takes a
        /// tenant override string.
        /// </summary>
        Task<AuthenticatedUser> SsoLoginAsync(string tenantOverride);

        Task<AuthenticatedUser> SsoLoginWindowsAsync(string tenantOverride);

        Task<AuthenticatedUser> SsoLoginXamarinAsync(string tenantOverride);

        Task SsoLogoutAsync(string tenantOverride);
    }
}
