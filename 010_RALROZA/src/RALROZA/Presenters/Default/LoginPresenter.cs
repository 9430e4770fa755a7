/*
 * Turns login requests from the view into calls on the sync manager and the local configuration.
 * Each online path sends one or two requests, returns early with a mapped code when the wire
 * status is not SUCCESS, and finishes in SaveUser. SaveUser stores the user and permissions and
 * sets the sync manager's shared Session. Offline (airplane) login reads only the local user
 * table. Logout clears that Session.
 */
using System;
using System.Collections.Generic;
using Common.Communication;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model.Interfaces.Configuration;

namespace RALROZA.Presenters.Default
{
	/// <summary>
	/// Logs users in (online, offline from the local user table, anonymously or by SSO), out, and
	/// creates accounts. Codes from the server are turned into the codes the view knows.
	/// </summary>
	public class LoginPresenter
	{
		private readonly IConfiguration configuration;
		private readonly ISyncManager syncManager;

		public LoginPresenter(IConfiguration configuration, ISyncManager syncManager)
		{
			this.configuration = configuration;
			this.syncManager = syncManager;
		}

		/// <summary>
		/// Maps a wire code onto the view's spelling; a code the view has no name for is kept.
		/// </summary>
		public static StatusCode ToViewCode(StatusCode wireCode)
		{
			// Several wire codes collapse into one view code. For example, TimeOut and
			// NO_CONNECTION both become FailNoInet, and USERNAME_TAKEN becomes UserAlreadyExist.
			switch (wireCode)
			{
				case StatusCode.SUCCESS:
				case StatusCode.LocalLoginSuccess:
					return StatusCode.Success;
				case StatusCode.COMM_ERROR:
				case StatusCode.HTTP_ERROR:
				case StatusCode.NO_CONNECTION:
				case StatusCode.SERVICE_OFFLINE:
				case StatusCode.TimeOut:
				case StatusCode.ConnectionFail:
					return StatusCode.FailNoInet;
				case StatusCode.AccountAlreadyExists:
				case StatusCode.USERNAME_TAKEN:
					return StatusCode.UserAlreadyExist;
				case StatusCode.PASSWORD_NOT_STRONG:
				case StatusCode.PASSWORD_TOO_SHORT:
					return StatusCode.UserPasswordStrengthFail;
				case StatusCode.UNKOWN:
				case StatusCode.ERROR:
					return StatusCode.UncaughtFail;
				default:
					// Any code not listed passes through unchanged, so the view must be able to
					// handle it as given.
					return wireCode;
			}
		}

		public StatusCode Login(Guid session, string username, string password, int width, int height, string deviceDescription, bool rememberMe, bool airplaneMode,
			bool isHashed, string brandKey, AuthProviderType provider, AuthMethodType method, Guid deviceId, string token, string platform, string appVersion, out IUser user)
		{
			// Offline, no request is made; success depends only on whether the local table returns
			// a user for these credentials and this device.
			if (airplaneMode)
			{
				user = configuration.GetUserOffline(username, password, brandKey, deviceId, method);
				// This path returns view codes directly and does not go through ToViewCode.
				return user == null ? StatusCode.FailNoInet : StatusCode.Success;
			}

			user = null;
			IProviderLoginResponse response = syncManager.RunLogin(session, username, password, deviceId.ToString(), width, height, deviceDescription, out StatusCode status, provider, token, platform, appVersion);
			// Compares against the wire spelling SUCCESS; the view-side Success is only produced
			// by ToViewCode or SaveUser.
			if (status != StatusCode.SUCCESS)
			{
				return ToViewCode(status);
			}

			// The name the server returns takes precedence over the one typed, and is the name
			// stored and looked up locally.
			return SaveUser(response.UserName ?? username, response.UserRef, response.SessionRef, password, rememberMe, false, brandKey, deviceId, false, isHashed, response.UserPermissions, out user);
		}

		/// <summary>
		/// Logs in as a user the server makes up for the brand's publisher.
		/// </summary>
		public StatusCode LoginAnonymous(int width, int height, string deviceDescription, bool airplaneMode, string brandKey, Guid publisherRef, Guid deviceId,
			AuthMethodType method, AuthProviderType provider, string token, string platform, string appVersion, out IUser user)
		{
			user = null;
			if (airplaneMode)
			{
				return StatusCode.FailNoInet;
			}

			// Two steps: the server first creates a user for the publisher and returns its name,
			// password and session, then that user logs in normally. A failure at either step
			// returns the mapped code, and user stays null.
			IRequestPreUserResponse preUser = syncManager.RequestPreUser(publisherRef, out StatusCode status);
			if (status != StatusCode.SUCCESS)
			{
				return ToViewCode(status);
			}

			// The pre-user's session, not the sync manager's current Session, is sent with this
			// login.
			IProviderLoginResponse response = syncManager.RunLogin(preUser.SessionRef, preUser.UserName, preUser.Password, deviceId.ToString(), width, height, deviceDescription, out status, provider, token, platform, appVersion);
			if (status != StatusCode.SUCCESS)
			{
				return ToViewCode(status);
			}

			// The generated password is stored for the anonymous user, with rememberMe and
			// isHashed forced off and isAnonymous on.
			return SaveUser(preUser.UserName, response.UserRef, response.SessionRef, preUser.Password, false, true, brandKey, deviceId, false, false, response.UserPermissions, out user);
		}

		public StatusCode LoginSso(Guid session, string username, int width, int height, string deviceDescription, bool rememberMe, bool airplaneMode, string brandKey,
			Guid deviceId, string idToken, Guid publisherRef, string tenantOverride, string platform, string appVersion, out IUser user)
		{
			user = null;
			if (airplaneMode)
			{
				return StatusCode.FailNoInet;
			}

			ISsoLoginResponse response = syncManager.RunSsoLogin(session, username, deviceId.ToString(), width, height, deviceDescription, out StatusCode status, idToken, publisherRef, tenantOverride, platform, appVersion);
			if (status != StatusCode.SUCCESS)
			{
				return ToViewCode(status);
			}

			// SSO users are saved with no password and flagged as SSO.
			return SaveUser(username, response.UserRef, response.SessionRef, null, rememberMe, false, brandKey, deviceId, true, false, response.UserPermissions, out user);
		}

		/// <summary>
		/// Stores the user and its permissions; a user this device has not seen before has no
		/// local data yet.
		/// </summary>
		private StatusCode SaveUser(string username, Guid userRef, Guid sessionRef, string password, bool rememberMe, bool isAnonymous, string brandKey, Guid deviceId,
			bool isSso, bool isHashed, IEnumerable<IPermission> permissions, out IUser user)
		{
			// Checked before GetUser runs, so the result says whether this username was known on
			// this device for this brand before this login.
			bool known = configuration.GetLocalUserByUsernameAndLibrary(username, brandKey, deviceId) != null;
			// Later SyncManager calls that take no session argument send this session.
			syncManager.Session = sessionRef;
			user = configuration.GetUser(username, userRef, sessionRef, password, rememberMe, isAnonymous, true, brandKey, deviceId, isSso, isHashed);
			// A null permission list from the server is stored as an empty one.
			configuration.InsertOrUpdateUserPermissions(user.Id, permissions ?? new List<IPermission>());
			// Both outcomes are successful logins; LoginNoLocalData tells the view that this
			// device has nothing stored for the user yet.
			return known ? StatusCode.Success : StatusCode.LoginNoLocalData;
		}

		public void GetLocalUserPermissions(int userId, Guid publisherRef, out IEnumerable<IPermission> permissions)
		{
			permissions = configuration.GetUserPermissions(userId, publisherRef);
		}

		/// <summary>
		/// An invalidated user can no longer log in offline.
		/// </summary>
		public void Logout(IUser user, bool invalidateUser, Guid deviceId)
		{
			if (invalidateUser)
			{
				configuration.InvalidateUser(user.Id);
			}

			// Cleared whether or not the user is invalidated, so later calls that read Session
			// send Guid.Empty.
			syncManager.Session = Guid.Empty;
		}

		public StatusCode CreateUserAccount(string email, string password, bool promoConsent, bool privacyConsent)
		{
			// Both account calls return the sync manager's status mapped to the view's codes.
			return ToViewCode(syncManager.CreateUserAccount(email, password, promoConsent, privacyConsent));
		}

		public StatusCode ForgotPasswordReset(string email)
		{
			return ToViewCode(syncManager.ForgotPasswordReset(email));
		}
	}
}
