/*
 * Declares what the native host must supply: file access, purchases, sockets, media, printing,
 * shutdown, single sign-on, options and a file picker. ReaderApplication keeps the one instance
 * and also hands it to CommonFactory.
 */
using System;
using System.Text.RegularExpressions;
using Interfaces.Views;
using Presenter;
using RALROZA.Communication;
using RALROZA.Interfaces;
using RALROZA.Presenters.Default;
using RALROZA.Utility;
using RALROZA.Views.Interfaces;

namespace RALROZA.Controllers.Interfaces
{
	/// <summary>
	/// Builds the platform's own services (files, key, sockets, native views and purchases).
	/// </summary>
	public interface IPlatformFactory
	{
		IFileManager CreateFileManager(string rootPath);

		INativePurchaseHandler CreateNativePurchaseHandler(PurchasePresenter presenter, StorefrontPresenter storefrontPresenter, Guid defaultPublisher, string cultureCode, string storeRoot, ISyncManager syncManager);

		/// <summary>
		/// AppSession calls this through a delegate each time it creates a library session, so each
		/// session gets its own connector.
		/// </summary>
		ISocketConnector CreateSocketConnector();

		ICK CreateCK();

		INativeMediaHandler CreateNativeMediaHandler();

		/// <summary>
		/// This overload also takes a link progress reporter, a payload, a URL prefix and two
		/// regexes; the other overload takes nothing.
		/// </summary>
		INativeMediaHandler CreateNativeMediaHandler(IProgress<ExternalLinkingPayload> externalLinkProg, ExternalLinkingPayload flatPayload, string prefixUrl, Regex vuforia, Regex extLink);

		INativePrintHandler CreateNativePrintHandler();

		IShutdownHandler CreateShutdownHandler(string dataRedirectUrl);

		INativeSsoHandler CreateNativeSsoHandler(string microsoftClientId);

		INativeOptionsHandler CreateNativeOptionsHandler();

		string TriggerNativeFileSelector(string title, string defaultExtension, string filter);
	}
}
