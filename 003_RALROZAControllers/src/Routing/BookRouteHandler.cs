/*
 * Prepares a handler that works on a book. It first checks that the requested version is in the
 * user's configuration, can be accessed and has not expired. It then takes the book from the
 * session's OpenBooks, or loads it there once. Loading asks a sync manager for the version key and
 * throws UnauthorizedAccessException if the status is not Success.
 */
using System;
using System.IO;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Controllers.Interfaces;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.sqlitenet.Book;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers.Routing
{
	/// <summary>
	/// A handler working on the book version the request names. The version must be licensed to
	/// the session's user and not expired; the book stays open in the session once loaded.
	/// </summary>
	public abstract class BookRouteHandler : RouteHandler
	{
		protected IBookClass Book { get; private set; }

		public override void Initialize(IRequest request)
		{
			base.Initialize(request);

			IConfiguration configuration = App.CommonFactory.CreateConfiguration(AuthorizedSession.User);
			if (!configuration.VersionInfo.TryGetValue(request.VersionId, out IVersionInfoLocal version))
			{
				throw new ArgumentException("The version " + request.VersionId + " is not in the library.");
			}

			// Failing either the access check or the expiry check stops the request before any key
			// is fetched.
			if (configuration.CanAccessVersion(request.VersionId, App.AppBranding.StorageFolder) != AccessResult.Granted ||
				!configuration.VerifyTitleExpiry(request.VersionId))
			{
				throw new UnauthorizedAccessException("The version " + request.VersionId + " may not be opened.");
			}

			Book = AuthorizedSession.OpenBooks.GetOrAdd(request.VersionId, versionId =>
			{
				// Memory-only saving is chosen only on MAUI. The user's SessionUID must parse as a
				// Guid, or Guid.Parse throws.
				ISyncManager sync = App.CommonFactory.CreateSyncManager(App.Platform == Platform.MAUI, Guid.Parse(AuthorizedSession.User.SessionUID));
				StatusCode status = sync.RequestKey(version.VersionRef, out string iebKey, out _);
				if (status != StatusCode.Success)
				{
					throw new UnauthorizedAccessException("No key for the version " + versionId + ". Status was " + status);
				}

				// The check runs before this book is added, so an empty OpenBooks means this is
				// the session's first book and the activity clock restarts.
				if (AuthorizedSession.OpenBooks.IsEmpty)
				{
					AuthorizedSession.ActivityStart = DateTime.UtcNow;
				}

				return new BookClassFactory(Path.Combine(App.AppBranding.RootPath, "Library"), Service.Log).LoadBook(versionId, iebKey, version.VersionRef, version.TitleRef);
			});
		}
	}
}
