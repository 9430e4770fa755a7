using System;
using System.Linq;
using Common.Communication;
using Common.Utility;
using Interfaces.Model.Configuration;
using RALROZA.Common;
using RALROZA.Controllers.Interfaces;
using RALROZA.Controllers.Routing;
using RALROZA.Controllers.Utilities;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.sqlitenet.Configuration;
using RALROZA.Utility.Enums;

namespace RALROZA.Controllers
{
	/// <summary>
	/// The running reader: its branding, factories, router and sessions. The native host builds
	/// one, creates the configuration, then calls Launch.
	/// </summary>
	public class ReaderApplication
	{
		public static ReaderApplication Current { get; private set; }

		public IBrandingProvider BrandingProvider { get; }
		public IAppBrandingConfiguration AppBranding { get; }
		public Platform Platform { get; }
		public SettingsTarget BuildConfiguration { get; } = SettingsTarget.Player;
		public IPlatformFactory PlatformFactory { get; }
		public ICommonFactory CommonFactory { get; }
		public Router Router { get; }
		public IReachability Reachability { get; }
		public AppSession AppSession { get; }
		public string MicrosoftSSOProLibroClientId { get; set; }
		public int AppHeight { get; }
		public int AppWidth { get; }

		/// <summary>
		/// The library configuration of the app's own brand.
		/// </summary>
		public ILibraryConfig ActiveBrand
		{
			get { return BrandingProvider.InstalledLibraryConfigurations.FirstOrDefault(c => c.BrandKey == AppBranding.BrandKey); }
		}

		public ReaderApplication(Platform platform, IPlatformFactory platformFactory, string brandingRepositoryPath, string cacheRoot, string deviceType,
			string appVersion, string versionCode, int height, int width, bool isProlibroBranding)
		{
			Current = this;
			Platform = platform;
			PlatformFactory = platformFactory;
			AppHeight = height;
			AppWidth = width;

			BrandingProvider = new BrandingProvider(brandingRepositoryPath, deviceType, cacheRoot, appVersion, versionCode);
			AppBranding = BrandingProvider.ApplicationBranding;

			((Log4NetManager)Log4NetManager.Instance).Init(deviceType, AppBranding.LogPath, BuildConfiguration,
				AppBranding.FormattedAppVersion + Environment.NewLine, platform);
			Service.Log = Log4NetManager.Instance;

			CommonFactory = new CommonFactory(platformFactory);
			Router = new Router();
			Reachability = new Reachability(() => AppBranding.SiteUrl);
			AppSession = new AppSession(() => ActiveBrand.GetPublisherRef(), () => PlatformFactory.CreateSocketConnector());
		}

		/// <summary>
		/// Starts the app on its configuration: the device id is read from it, and asked from the
		/// server the first time.
		/// </summary>
		public void Launch()
		{
			IConfiguration configuration = CommonFactory.CreateConfiguration(null);
			IDevice device = configuration.GetDevice();
			if (device.DeviceGuid == Guid.Empty)
			{
				device.DeviceGuid = CommonFactory.CreateSyncManager(false).RequestDeviceIdentifier();
				configuration.UpdateDevice(device);
			}

			AppSession.DeviceId = device.DeviceGuid;
			Service.Log.Info("Launched " + Platform + " " + AppBranding.FormattedAppVersion);
		}

		public int GetBookOpens()
		{
			return int.Parse(CommonFactory.CreateConfiguration(null).GetConfigPairValue(ConfigPairType.BookOpens, 0, "0"));
		}

		/// <summary>
		/// Anonymous users keep no content of their own.
		/// </summary>
		public bool GetIsContentManipulationAllowed(IUser user)
		{
			return !user.IsAnonymous;
		}

		public bool GetIsLibraryDragAndDropAllowed(IUser user)
		{
			return !user.IsAnonymous;
		}

		/// <summary>
		/// An anonymous user never has local data, so its missing local data is a plain success.
		/// </summary>
		public StatusCode ToLoginResult(StatusCode code, bool isAnonymous)
		{
			return isAnonymous && code == StatusCode.LoginNoLocalData ? StatusCode.Success : code;
		}

		/// <summary>
		/// Logs an error the app cannot start past and tries to send the log to the server.
		/// </summary>
		public static void AttemptConnectFatalError(Exception exception, Platform platform)
		{
			try
			{
				Service.Log?.Fatal("Fatal error on " + platform, exception);
				Current?.CommonFactory.CreateSyncManager(false).PutLogs(Current.AppBranding.LogPath, Current.BuildConfiguration,
					exception.ToString(), Current.ActiveBrand?.GetPublisherRef() ?? Guid.Empty, true);
			}
			catch (Exception)
			{
			}
		}
	}
}
