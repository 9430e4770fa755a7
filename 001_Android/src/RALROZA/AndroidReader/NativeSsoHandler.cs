/*
 * Signs the user in to Microsoft through MSAL on Android and records the outcome in IsLoggedIn.
 * Each call builds a new public client from ClientId, an optional tenant and the app's current
 * window, then returns the account name and ID token. The plain, Windows and logout members of the
 * interface throw NotSupportedException here.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using RALROZA.Views.Interfaces;

namespace RALROZA.AndroidReader
{
    /// <summary>
    /// Microsoft sign-in through MSAL, shown over the app's current window.
    /// </summary>
    public class NativeSsoHandler : INativeSsoHandler
    {
        /// <summary>
        /// The only scope requested is the one needed to read the signed-in user's basic profile.
        /// </summary>
        private static readonly string[] Scopes = { "User.Read" };

        public string ClientId { get; set; }

        public bool IsLoggedIn { get; set; }

        /// <summary>
        /// Signs in interactively; null when the user cancels or the sign-in fails.
        /// </summary>
        public async Task<AuthenticatedUser> SsoLoginXamarinAsync(string tenantOverride)
        {
            try
            {
                // ClientId must be set before this call, because it is used both for the client
                // and for the redirect URI "msal<ClientId>://auth". A null or empty tenantOverride
                // falls back to the "common" authority.
                var client = PublicClientApplicationBuilder.Create(ClientId)
                    .WithAuthority(AzureCloudInstance.AzurePublic, string.IsNullOrEmpty(tenantOverride) ? "common" : tenantOverride)
                    .WithRedirectUri("msal" + ClientId + "://auth")
                    .WithParentActivityOrWindow(() => AndroidReaderApplication.ParentWindow)
                    .Build();

                var result = await client.AcquireTokenInteractive(Scopes).ExecuteAsync();
                IsLoggedIn = true;
                return new AuthenticatedUser(result.Account.Username, result.IdToken);
            }
            catch (MsalException)
            {
                // A cancelled or failed sign-in surfaces here as MsalException. Any other
                // exception type propagates to the caller and leaves IsLoggedIn as it was.
                IsLoggedIn = false;
                return null;
            }
        }

        public Task<AuthenticatedUser> SsoLoginAsync(string tenantOverride)
        {
            throw new NotSupportedException();
        }

        public Task<AuthenticatedUser> SsoLoginWindowsAsync(string tenantOverride)
        {
            throw new NotSupportedException();
        }

        public Task SsoLogoutAsync(string tenantOverride)
        {
            throw new NotSupportedException();
        }
    }
}
