/*
 * Builds per-user configurations, sync managers and active migrations for the controllers.
 * CreateConfiguration keeps one configuration per user in a concurrent cache keyed by the parsed
 * user UID, and a null user is stored under Guid.Empty. The platform key is fetched once into a
 * byte field that all later calls share. Configurations for real users go through a retrying
 * helper. When building fails with a database-format or SQL logic error, the config file and the
 * Library and Downloads folders are deleted and the configuration is rebuilt.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Common;
using Common.Communication;
using Interfaces.Model.Configuration;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Controllers.Interfaces;
using RALROZA.Controllers.Routing;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.sqlitenet.Configuration;
using RALROZA.Model.sqlitenet.MetaUserContent;
using RALROZA.Presenters.Default;
using RALROZA.Presenters.Interfaces;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers.Utilities
{
	public class CommonFactory : ICommonFactory
	{
		/// <summary>
		/// Entries are only ever added, so each user keeps the same configuration for as long as
		/// this factory lives.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, IConfiguration> existingConfig;
		/// <summary>
		/// Holds the UTF-8 bytes of the platform key once it is fetched; while the array is empty,
		/// the next call fetches the key again.
		/// </summary>
		private byte[] ps;
		public IPlatformFactory PlatformFactory { get; private set; }

		public CommonFactory(IPlatformFactory platformFactory)
		{
			PlatformFactory = platformFactory;
			existingConfig = new ConcurrentDictionary<Guid, IConfiguration>();
		}

		public IConfiguration CreateConfiguration(IUser user)
		{
			IAppBrandingConfiguration appBranding = ReaderApplication.Current.AppBranding;

			try
			{
				if (user != null &&
				    existingConfig.ContainsKey(Guid.Parse(user.UserUID)))
				{
					return existingConfig[Guid.Parse(user.UserUID)];
				}

				if (user == null &&
				    existingConfig.ContainsKey(Guid.Empty))
				{
					return existingConfig[Guid.Empty];
				}

				// An empty key is allowed only on MAUI or in a Test build. There it becomes an
				// empty array, so the fetch is repeated on the next call.
				if (ps == null || ps.Length == 0)
				{
					string keyString = PlatformFactory.CreateCK().GetPlatformString(ReaderApplication.Current.AppBranding.RootPath);

					if (string.IsNullOrWhiteSpace(keyString) &&
						ReaderApplication.Current.Platform != Platform.MAUI &&
						ReaderApplication.Current.BuildConfiguration != SettingsTarget.Test)
					{
						throw new Exception("Could not fetch key from SecureStorage. The keychain could not be reached.");
					}

					ps = Encoding.UTF8.GetBytes(keyString ?? "");
				}

				// The no-user configuration is added without retries; TryAdd keeps any entry
				// another thread stored first.
				if (user == null)
				{
					existingConfig.TryAdd(
						Guid.Empty,
						new Configuration(
							Path.Combine(appBranding.RootPath, appBranding.ConfigurationName),
							Encoding.UTF8.GetString(ps),
							RALROZA.Interfaces.Service.Log,
							PlatformFactory.CreateFileManager(appBranding.RootPath),
							appBranding.DownloadsPath,
							null)
					);
				}
				else
				{
					CreateConfigurationAndSave(user, appBranding);
				}

				return existingConfig[Guid.Parse(user == null ? Guid.Empty.ToString() : user.UserUID)];
			}
			catch (Exception ex)
			{
				// ToLower makes both checks case-insensitive. Every other exception is rethrown
				// unchanged by the bare throw below.
				if (ex.Message.ToLower().Contains("file is not a database") ||
				    ex.Message.ToLower().Contains("sql logic error"))
				{
					RALROZA.Interfaces.Service.Log.Fatal(
						"COULD NOT CONNECT TO CONFIG. File is likely corrupted or not keyable. Must terminate and reset...");

					//Attempt to delete database and associated files
					try
					{
						// Each deletion is tried on its own, so a failure such as a missing folder
						// is logged without stopping the others.
						File.Delete(Path.Combine(appBranding.RootPath, appBranding.ConfigurationName));
					}
					catch (Exception exception)
					{
						RALROZA.Interfaces.Service.Log.Error("Could not delete config DB.", exception);
					}

					try
					{
						Directory.Delete(Path.Combine(appBranding.RootPath, "Library"), true);
					}
					catch (Exception exception)
					{
						RALROZA.Interfaces.Service.Log.Error("Could not delete library folder.", exception);
					}

					try
					{
						Directory.Delete(Path.Combine(appBranding.RootPath, "Downloads"), true);
					}
					catch (Exception exception)
					{
						RALROZA.Interfaces.Service.Log.Error("Could not delete download folder.", exception);
					}

					//This path SHOULD never be hit unless we are a first time startup and hte db has been deleted
					if (ps == null || ps.Length == 0)
					{
						string keyString = PlatformFactory.CreateCK().GetPlatformString(ReaderApplication.Current.AppBranding.RootPath);

						// Unlike the first fetch, an empty key here always throws, with no MAUI or
						// Test exemption.
						if (string.IsNullOrWhiteSpace(keyString))
						{
							throw new Exception("Could not fetch key from SecureStorage. The keychain could not be reached.");
						}

						ps = Encoding.UTF8.GetBytes(keyString);
					}

					// The rebuild uses the retrying helper even for a null user, which it stores
					// under Guid.Empty; an exception here leaves the catch and reaches the caller.
					CreateConfigurationAndSave(user, appBranding);

					return existingConfig[Guid.Parse(user == null ? Guid.Empty.ToString() : user.UserUID)];
				}

				throw;
			}
		}

		/// <summary>
		/// Makes up to 10 attempts and sleeps one second after each of the first nine failures; the
		/// tenth failure is logged and rethrown. The cache is checked before and after
		/// construction, so an entry that another caller added meanwhile wins.
		/// </summary>
		private void CreateConfigurationAndSave(IUser user, IAppBrandingConfiguration appBranding)
		{
			int tries = 0;
			while (true)
			{
				try
				{
					if (user != null &&
						existingConfig.ContainsKey(Guid.Parse(user.UserUID)))
					{
						break;
					}

					Configuration configuration = new Configuration(
						Path.Combine(appBranding.RootPath, appBranding.ConfigurationName),
						Encoding.UTF8.GetString(ps),
						RALROZA.Interfaces.Service.Log,
						PlatformFactory.CreateFileManager(appBranding.RootPath),
						appBranding.DownloadsPath,
						user);

					if (user != null &&
						existingConfig.ContainsKey(Guid.Parse(user.UserUID)))
					{
						break;
					}

					existingConfig.TryAdd(
						Guid.Parse(
							user == null
								? Guid.Empty.ToString()
								: user.UserUID),
						configuration
					);
					break;
				}
				catch (Exception ex)
				{
					tries += 1;
					if (tries >= 10)
					{
						RALROZA.Interfaces.Service.Log.Error("Failed to create Configuration: ", ex);
						throw;
					}
					Thread.Sleep(1000);
				}
			}
		}

		/// <summary>
		/// Creates a new sync manager on every call. The default session is Guid.Empty, and the
		/// client string is the platform, a space, then the branding version.
		/// </summary>
		public ISyncManager CreateSyncManager(bool memoryOnlySaving, Guid session = new Guid())
		{
			IAppBrandingConfiguration appBranding = ReaderApplication.Current.AppBranding;
			return new SyncManager(
				new ProtoCommunicationChannel(
					appBranding.SiteUrl,
					RALROZA.Interfaces.Service.Log),
				ReaderApplication.Current.Platform + " " + appBranding.Version,
				RALROZA.Interfaces.Service.Log,
				session,
				memoryOnlySaving
			);
		}

		public IActiveMigration CreateActiveMigration(
			IConfiguration config,
			IBookClass oldBook,
			IBookClass newBook,
			HashSet<int> deletedHeadIds,
			HashSet<int> modifiedHeadIds,
			HashSet<int> insertedHeadIds,
			HashSet<Guid> oldIdentifiers,
			HashSet<Guid> newIdentifiers)
		{
			return new ActiveMigration(
				config,
				oldBook,
				newBook,
				deletedHeadIds,
				modifiedHeadIds,
				insertedHeadIds,
				oldIdentifiers,
				newIdentifiers);
		}
	}
}
