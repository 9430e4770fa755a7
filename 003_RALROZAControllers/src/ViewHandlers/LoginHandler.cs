/*
 * Handles the login-related view routes: anonymous, password and SSO login, logout, account
 * creation and password reset. Initialize must run before any route, because it builds the sync
 * manager and the LoginPresenter that every route calls. Each route reads the request data, checks
 * network reachability where needed, hands the work to the presenter and turns the returned
 * StatusCode into a response object or an error response. A successful login creates a library
 * session in AppSession and stores the user's local permissions on it. Logout pauses that
 * session's downloads, logs out through the presenter and then ends the session.
 */
#region using...
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using RALROZA.Communication;
using RALROZA.Common;
using RALROZA.Controllers;
using RALROZA.Controllers.DTO;
using RALROZA.Controllers.Requests;
using RALROZA.Controllers.Routing;
using RALROZA.Controllers.ViewHandlers;
using static RALROZA.Interfaces.Service;
using RALROZA.Presenters.Default;
using RALROZA.Utility.Enums;
using RALROZA.Views.Interfaces;

#endregion

namespace RALROZA.Controllers.ViewHandlers {
    public class LoginHandler : RouteHandler {
        /// <summary>
        /// Built in Initialize and shared by every route; it stays null until Initialize has run.
        /// </summary>
        private LoginPresenter Presenter;

        private ISyncManager SyncManager;

        public override void Initialize(RALROZA.Controllers.Interfaces.IRequest request) {
            base.Initialize(request);
            // The flag passed to the sync manager factory is true only on the desktop platform;
            // the same sync manager instance is then given to the presenter.
            SyncManager = App.CommonFactory.CreateSyncManager(ReaderApplication.Current.Platform == Platform.Desktop);
            Presenter = new LoginPresenter(App.CommonFactory.CreateConfiguration(), SyncManager);
        }

        [ViewRoute("login/login", AuthorizationLevel.Anonymous, AuthorizationLevel.Anonymous)]
        public Response Login(Request<LoginLogin> request) {
            var response = new LoginLoginR();
            var data = request.Data;
            // Offline mode is true only when reachability reports NotReachable; any other status
            // counts as online.
            bool AirPlaneMode = App.Reachability.InternetConnectionStatus() == NetworkStatus.NotReachable;
            StatusCode code = StatusCode.Success;

            Guid session = Guid.Empty;

            try {
                // widths and heights
                int width = App.AppWidth;
                int height = App.AppHeight;
                // On desktop the size sent in the request replaces the app's own width and height,
                // so both login calls receive the size the view reported.
                if (App.Platform == Platform.Desktop) {
                    width = data.Width;
                    height = data.Height;
                }

                Model.Interfaces.Configuration.IUser user = null;

                // The anonymous path needs both the request flag and brand support; if the brand
                // disables it, the request falls through to a normal login and the password check
                // below.
                if (data.IsAnonymous && ActiveBrand.IsAnonymousEnabled) {
                    code = Presenter.LoginAnonymous(width, height, App.AppBranding.DeviceDescription, AirPlaneMode, ActiveBrand.BrandKey, ActiveBrand.GetPublisherRef(), AppSession.DeviceId, (AuthMethodType)ActiveBrand.AuthorizationMethod, (AuthProviderType)ActiveBrand.AuthorizationId, data.Token, ReaderApplication.Current.Platform.ToString(), ReaderApplication.Current.AppBranding.ShortAppVersion, out user);
                }
                else {
                    // --- NORMAL LOGIN ---
                    if (string.IsNullOrWhiteSpace(data.Password)) {
                        // An empty or whitespace-only password fails at once without calling the
                        // presenter, so no session is created and the result is mapped from
                        // UncaughtFail.
                        code = StatusCode.UncaughtFail;
                    }
                    else {
                        // Try to call login with all the data we've collected.                   

                        code = Presenter.Login(
                                             Guid.Empty,
                                             data.Username,
                                             data.Password,
                                             width,
                                             height,
                                             App.AppBranding.DeviceDescription,
                                             data.RememberMe && ActiveBrand.IsRememberMeAllowed,
                                             AirPlaneMode,
                                             false,
                                             ActiveBrand.BrandKey,
                                             (AuthProviderType)ActiveBrand.AuthorizationId,
                                             (AuthMethodType)ActiveBrand.AuthorizationMethod,
                                             AppSession.DeviceId,
                                             data.Token, ReaderApplication.Current.Platform.ToString(), ReaderApplication.Current.AppBranding.ShortAppVersion,
                                             out user);
                    }
                }

                // LoginNoLocalData is treated like Success here: a session is still created and
                // the response is filled in.
                if (code == StatusCode.Success || code == StatusCode.LoginNoLocalData) {
                    session = AppSession.CreateLibrarySession(user);
                    response.LibraryKey = ActiveBrand.BrandKey;
                    // Anonymous users get the fixed text "Anonymous" for both username and display
                    // name instead of the user's own values.
                    response.Username = user.IsAnonymous ? "Anonymous" : user.Value;
                    response.DisplayName = user.IsAnonymous ? "Anonymous" : user.DisplayName;
                    response.IsContentManipulationAllowed = App.GetIsContentManipulationAllowed(user);
                    response.IsLibraryDragAllowed = App.GetIsLibraryDragAndDropAllowed(user);

                    IEnumerable<IPermission> permissions;
                    // Permissions are read locally for the new user and the default publisher of
                    // the session that was just created; they are stored on that session and also
                    // returned to the view.
                    Presenter.GetLocalUserPermissions(user.Id, AppSession.LoggedInSessions[session].DefaultPublisher, out permissions);
                    AppSession.LoggedInSessions[session].UpdatePermissions(permissions);
                    response.UserPermissions = permissions;
                }
            }
            catch (Exception ex) {
                Log.Error(ex.ToString());
                // Only a code that is still Success becomes FailNoInet; a failure code already
                // returned by the presenter is kept as it is.
                if (code == StatusCode.Success) {
                    code = StatusCode.FailNoInet;
                }
            }

            // The status code and the anonymous flag are mapped together into the view's login
            // result; session stays Guid.Empty unless a session was created.
            response.Result = App.ToLoginResult(code, data.IsAnonymous);
            response.Session = session;
            return request.Response(response);
        }

        [ViewRoute("login/logout", AuthorizationLevel.Anonymous, AuthorizationLevel.Anonymous)]
        public Response Logout(Request<LoginLogout> request) {
            var response = new LoginLogoutR();
            // Just return a response if there is no session to remove
            if (!AppSession.LoggedInSessions.ContainsKey(request.Session)) {
                // An unknown session id returns an empty response and does not call the presenter.
                return request.Response(response);
            }

            var data = request.Data;
            //Check if the user has active downloads 
            while (AppSession.LoggedInSessions[request.Session].ActiveDownloads.Keys.Count > 0) {
                foreach (var item in AppSession.LoggedInSessions[request.Session].ActiveDownloads.Where(y => !y.Value.Item1.IsPaused)) {
                    item.Value.Item1.IsPaused = true;
                }
            }

            // The presenter logout runs before the session is terminated, using the authorized
            // session's user, the InvalidateUser flag and the device id.
            Presenter.Logout(AuthorizedSession.User, data.InvalidateUser, AppSession.DeviceId);

            // Remove the specified user from the logged in session
            AppSession.TerminateLibrarySession(request.Session);

            return request.Response(response);
        }

        [ViewRoute("login/ssoLogin", AuthorizationLevel.Anonymous, AuthorizationLevel.Anonymous)]
        public Response SsoLogin(Request<LoginLogin> request) {
            try {
                var data = request.Data;
                var response = new LoginLoginR();

                // widths and heights
                var width = App.AppWidth;
                var height = App.AppHeight;
                if (App.Platform == Platform.Desktop) {
                    width = data.Width;
                    height = data.Height;
                }

                bool AirPlaneMode = App.Reachability.InternetConnectionStatus() == NetworkStatus.NotReachable;

                // This and the other throws below are caught at the end of the method and become
                // one generic SSO error response.
                if (!ActiveBrand.IsMicrosoftSsoEnabled) {
                    throw new ArgumentException("This brand doesn't allow for SSO logins!");
                }

                Guid session = Guid.Empty;
                StatusCode code;
                Model.Interfaces.Configuration.IUser user;
                // Windows uses the Windows SSO call and iOS, Android and Mac use the Xamarin one,
                // each blocking on Result. Other platforms skip the switch and keep the username
                // and password already in the request data.
                switch (App.Platform) {
                    case Platform.Windows: {
                            var uwpHandler = App.PlatformFactory.CreateNativeSsoHandler(ReaderApplication.Current.MicrosoftSSOProLibroClientId);

                            if (uwpHandler == null) {
                                throw new ArgumentException("This platform can't handle SSO logins");
                            }

                            var ssoResult = uwpHandler.SsoLoginWindowsAsync(ActiveBrand.MicrosoftTenantOverride).Result;

                            if (ssoResult == null) {
                                throw new Exception("The SSO login failed or was cancelled");
                            }
                            // The identity token is stored in data.Password, which is later passed
                            // as the token argument of LoginSso.
                            data.Username = ssoResult.UserName;
                            data.Password = ssoResult.IdToken;
                            break;
                        }
                    case Platform.iOS:
                    case Platform.Android:
                    case Platform.Mac: {
                            var nativeHandler = App.PlatformFactory.CreateNativeSsoHandler(ReaderApplication.Current.MicrosoftSSOProLibroClientId);

                            if (nativeHandler == null) {
                                throw new ArgumentException("This platform can't handle SSO logins");
                            }

                            var ssoResult = nativeHandler.SsoLoginXamarinAsync(ActiveBrand.MicrosoftTenantOverride).Result;

                            if (ssoResult == null) {
                                throw new Exception("The SSO login failed or was cancelled");
                            }

                            data.Username = ssoResult.UserName;
                            data.Password = ssoResult.IdToken;
                            break;
                        }
                }

                code = Presenter.LoginSso(Guid.Empty,
                                         data.Username,
                                         width,
                                         height,
                                         App.AppBranding.DeviceDescription,
                                         data.RememberMe && ActiveBrand.IsRememberMeAllowed,
                                         AirPlaneMode,
                                         ActiveBrand.BrandKey,
                                         AppSession.DeviceId,
                                         data.Password,
                                         ActiveBrand.GetPublisherRef(),
                                         ActiveBrand.MicrosoftTenantOverride,
                                         ReaderApplication.Current.Platform.ToString(),
                                         ReaderApplication.Current.AppBranding.ShortAppVersion,
                                         out user);
                // Same success rule as Login, including LoginNoLocalData.
                if (code == StatusCode.Success || code == StatusCode.LoginNoLocalData) {
                    session = AppSession.CreateLibrarySession(user);
                    response.LibraryKey = ActiveBrand.BrandKey;
                    // Unlike Login, the username is always user.Value with no anonymous
                    // substitution, and DisplayName is not set.
                    response.Username = user.Value;
                    response.IsContentManipulationAllowed = App.GetIsContentManipulationAllowed(user);
                    response.IsLibraryDragAllowed = App.GetIsLibraryDragAndDropAllowed(user);

                    IEnumerable<IPermission> permissions = null;
                    Presenter.GetLocalUserPermissions(user.Id, AppSession.LoggedInSessions[session].DefaultPublisher, out permissions);
                    AppSession.LoggedInSessions[session].UpdatePermissions(permissions);
                    response.UserPermissions = permissions;
                }
                response.Result = App.ToLoginResult(code, data.IsAnonymous);
                response.Session = session;
                return request.Response(response);
            }
            catch (Exception ex) {
                // The real exception is only logged; the view receives a fixed message.
                var myError = new Exception("Could not handle SSO login!");
                Log.Error(ex);
                return request.ErrorResponse(myError);
            }
        }

        [ViewRoute("login/createUserAccount", AuthorizationLevel.Anonymous, AuthorizationLevel.Anonymous)]
        public Response CreateUserAccount(Request<CreateUserAccount> request) {
            try {
                var data = request.Data;
                var response = new CreateUserAccountR();

                // Checks run in this order and the first failure returns: matching passwords,
                // minimum length, privacy consent, then connectivity.
                if (data.Password != data.ConfirmPassword) {
                    return request.ErrorResponse(Status.InvalidParameters, "The passwords don't match.");
                }

                // A 7-character password is rejected and an 8-character one passes. A null
                // password that matches a null confirmation throws here and is handled by the
                // catch.
                if (data.Password.Length < 8) {
                    return request.ErrorResponse(Status.InvalidParameters, "The password is too short.");
                }

                if (!data.PrivacyConsent) {
                    // Missing privacy consent uses its own status, AwaitingUserMissingConsents,
                    // rather than InvalidParameters.
                    return request.ErrorResponse(Status.AwaitingUserMissingConsents, "You must agree to the privacy policy.");
                }

                bool AirPlaneMode = App.Reachability.InternetConnectionStatus() == NetworkStatus.NotReachable;

                if (AirPlaneMode) {
                    // Offline account creation returns Cancelled without calling the presenter.
                    return request.ErrorResponse(Status.Cancelled, "No internet connection.");
                }

                StatusCode code = Presenter.CreateUserAccount(
                    data.Email,
                    data.Password,
                    data.PromoConsent,
                    data.PrivacyConsent);

                // Maps presenter codes to view errors: an existing account becomes
                // AuthenticationFailed and both password-strength codes become InvalidParameters.
                // Any code not listed here becomes UnknownError.
                switch (code) {
                    case StatusCode.UserAlreadyExist:
                        return request.ErrorResponse(Status.AuthenticationFailed, "An account with this email already exists.");
                    case StatusCode.FailNoInet:
                        return request.ErrorResponse(Status.Cancelled, "Could not connect to the server.");
                    case StatusCode.UserPasswordStrengthFail:
                    case StatusCode.UserPasswordStrengthOverRequested:
                        return request.ErrorResponse(Status.InvalidParameters, "The password is too weak.");
                    case StatusCode.Success:
                        return request.Response(response);
                    default:
                        return request.ErrorResponse(Status.UnknownError, "An unknown error occurred.");
                }
            }
            catch (Exception ex) {
                // Unlike the SSO handler, the message sent back includes the original exception's
                // message.
                var myError = new Exception("Could not handle account creations! " + ex.Message);
                Log.Error(ex);
                return request.ErrorResponse(myError);
            }
        }

        [ViewRoute("login/userForgotPassword", AuthorizationLevel.Anonymous, AuthorizationLevel.Anonymous)]
        public Response UserForgotPassword(Request<ForgotPassword> request) {
            try {
                var data = request.Data;
                var response = new ForgotPasswordR();

                bool AirPlaneMode = App.Reachability.InternetConnectionStatus() == NetworkStatus.NotReachable;

                // Offline requests return Cancelled before the presenter is called.
                if (AirPlaneMode) {
                    return request.ErrorResponse(Status.Cancelled, "No internet connection.");
                }

                StatusCode code = Presenter.ForgotPasswordReset(data.Email);

                // Every non-success code from the reset becomes the same UnknownError, so the view
                // cannot tell the failure reasons apart.
                return code != StatusCode.Success ? request.ErrorResponse(Status.UnknownError, "An unknown error occurred.") : request.Response(response);
            }
            catch (Exception ex) {
                // The original exception is logged in full, while only its message is added to the
                // error returned to the view.
                var myError = new Exception("Could not handle account password reset! " + ex.Message);
                Log.Error(ex);
                return request.ErrorResponse(myError);
            }
        }


    }
}
