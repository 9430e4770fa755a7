/*
 * Declares the factory that builds per-user configuration, sync managers and migrations, and
 * exposes the platform factory that ReaderApplication passes in to build it.
 */
using System;
using System.Collections.Generic;
using RALROZA.Communication;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Presenters.Interfaces;

namespace RALROZA.Controllers.Interfaces
{
	/// <summary>
	/// Creates the configuration, sync manager and migration objects the handlers work with.
	/// </summary>
	public interface ICommonFactory
	{
		IPlatformFactory PlatformFactory { get; }

		/// <summary>
		/// ReaderApplication passes null for the app-wide configuration, while BookRouteHandler
		/// passes the user of the session.
		/// </summary>
		IConfiguration CreateConfiguration(IUser user = null);

		/// <summary>
		/// The session defaults to Guid.Empty; BookRouteHandler asks for memory-only saving only on
		/// MAUI.
		/// </summary>
		ISyncManager CreateSyncManager(bool memoryOnlySaving, Guid session = new Guid());

		IActiveMigration CreateActiveMigration(
			IConfiguration config,
			IBookClass oldBook,
			IBookClass newBook,
			HashSet<int> deletedHeadIds,
			HashSet<int> modifiedHeadIds,
			HashSet<int> insertedHeadIds,
			HashSet<Guid> oldIdentifiers,
			HashSet<Guid> newIdentifiers);
	}
}
