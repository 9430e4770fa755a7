/*
 * Wraps an ICommunicationChannel so that each server request is sent with the channel's protocol
 * id and, for most requests, the current Session. Most public calls build a lambda matching
 * ChannelCall and pass it to Call, which runs it, times and logs it, and reads the status from the
 * response through a selector. Call turns a null response or an exception into COMM_ERROR. Session
 * is shared state: LoginPresenter sets it after a login and clears it on logout. The lambdas here
 * read it when they run, except where a sessionRef argument is passed explicitly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Common.Communication;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.ComPipeline;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.Interfaces.MetaUserContent;
using RALROZA.Model.Interfaces.UserContent;

namespace RALROZA.Presenters.Default
{
	/// <summary>
	/// The channel, the session and the calls that forward straight to the channel call of the same
	/// purpose. Each call is timed and logged; a failing status is logged and handed back, an
	/// exception gives null.
	/// </summary>
	public partial class SyncManager : ISyncManager
	{
		private readonly ICommunicationChannel channel;
		private readonly string clientVersion;
		private readonly bool memoryOnlySaving;

		/// <summary>
		/// Read by every call that takes no explicit session argument; changing it affects all
		/// later requests from this instance.
		/// </summary>
		public Guid Session { get; set; }

		/// <summary>
		/// No value is kept here; reads and writes go directly to the channel.
		/// </summary>
		public string ServerConnectionString
		{
			get { return channel.ServerConnectionString; }
			set { channel.ServerConnectionString = value; }
		}

		public SyncManager(ICommunicationChannel channel, string clientVersion, ILogManager log, Guid session, bool memoryOnlySaving)
		{
			this.channel = channel;
			this.clientVersion = clientVersion;
			this.memoryOnlySaving = memoryOnlySaving;
			Session = session;
		}

		/// <summary>
		/// Matches the channel methods' shape: a response returned, plus the raw wire status and
		/// session info as out values. This lets Call run any of them the same way.
		/// </summary>
		private delegate T ChannelCall<T>(out StatCode wireStat, out UserSessionStatusValues sessionInfo);

		/// <summary>
		/// The selector statusOf reads the status from a non-null response; it is never called with
		/// null. Failing statuses are only logged, and the response is still returned, so callers
		/// must check status before trusting the contents.
		/// </summary>
		private T Call<T>(string name, ChannelCall<T> call, Func<T, StatusCode> statusOf, out StatusCode status) where T : class
		{
			// A starting value for the out parameter; every path below overwrites it before
			// returning.
			status = StatusCode.UNKOWN;
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				// The session info from the channel is discarded; only the wire status is kept,
				// and only for the log message.
				T r = call(out StatCode code, out _);
				stopWatch.Stop();

				// Logging is skipped silently when no log is configured, since Service.Log is read
				// with the null-conditional operator.
				Service.Log?.InfoFormat("{0} request took {1} ms", name, stopWatch.ElapsedMilliseconds);

				// Example: if the channel returns null, status becomes COMM_ERROR without statusOf
				// being called. Otherwise it is whatever the response reports.
				status = r == null ? StatusCode.COMM_ERROR : statusOf(r);
				// BCAST is treated like SUCCESS for logging purposes, so it is not written as an
				// error.
				if (status != StatusCode.SUCCESS && status != StatusCode.BCAST)
				{
					Service.Log?.Error("Could not " + name + ". Status was " + status + ", wire status was " + code);
				}

				return r;
			}
			catch (Exception ex)
			{
				// An exception from the channel is swallowed here: the caller sees null and
				// COMM_ERROR, and only the log keeps the exception.
				Service.Log?.Error("Could not " + name + ". Exception was: ", ex);
				status = StatusCode.COMM_ERROR;
				return null;
			}
		}

		public StatusCode RequestAccess(Guid titleRef, Guid versionRef)
		{
			// The response itself is dropped; only its status is returned.
			Call("RequestAccess", (out StatCode w, out UserSessionStatusValues s) => channel.RequestAccess(channel.ProtocolId, titleRef, versionRef, Session, out w, out s), r => r.Status, out StatusCode status);
			return status;
		}

		public StatusCode CheckAccess(Guid versionRef)
		{
			Call("CheckAccess", (out StatCode w, out UserSessionStatusValues s) => channel.PutCheckAccessRequest(channel.ProtocolId, versionRef, Session, out w, out s), r => r.Status, out StatusCode status);
			return status;
		}

		public StatusCode DeleteHistory(Guid versionRef)
		{
			Call("DeleteHistory", (out StatCode w, out UserSessionStatusValues s) => channel.DeleteHistoryRequest(channel.ProtocolId, Session, versionRef, out w, out s), r => r.Status, out StatusCode status);
			return status;
		}

		public IGetChatTitleStateResponse GetChatTitleState(Guid versionRef)
		{
			// The status is discarded. Callers get the response even when it reports a failure,
			// and null only when the request failed outright.
			return Call("GetChatTitleState", (out StatCode w, out UserSessionStatusValues s) => channel.GetChatTitleProcessingState(channel.ProtocolId, Session, versionRef, out w, out s), r => r.Status, out _);
		}

		public IRequestProductsResponse GetIAPProducts(Guid publisherRef, string language, out StatusCode status)
		{
			return Call("GetIAPProducts", (out StatCode w, out UserSessionStatusValues s) => channel.ProductsRequest(channel.ProtocolId, Session, publisherRef, language, out w, out s), r => r.Status, out status);
		}

		public IRequestSubscribedResponse GetIAPSubscriptions(Guid publisherRef, string language, string token, DateTime lastUpdate, out DateTime serverTimestamp, out StatusCode status)
		{
			IRequestSubscribedResponse response = Call("GetIAPSubscriptions", (out StatCode w, out UserSessionStatusValues s) => channel.SubscribedRequest(channel.ProtocolId, Session, publisherRef, language, token, lastUpdate, out w, out s), r => r.Status, out status);
			// Falls back to the caller's lastUpdate only when there is no response. A response
			// with a failing status still supplies its own Timestamp.
			serverTimestamp = response?.Timestamp ?? lastUpdate;
			return response;
		}

		public IPutActivityResponse PutActivities(IEnumerable<IActivity> actList, out StatCode wireStat, out UserSessionStatusValues sessionInfo)
		{
			// Defaults are assigned first so that the catch path, which returns null, also leaves
			// both out values set.
			wireStat = default;
			sessionInfo = default;
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				// Unlike the other calls, this one bypasses Call: the raw wire status and session
				// info go back to the caller unchanged, and no status is derived or logged as
				// failing.
				var response = channel.PutActivity(channel.ProtocolId, Session, actList, out wireStat, out sessionInfo);
				stopWatch.Stop();
				Service.Log?.InfoFormat("PutActivities request took {0} ms", stopWatch.ElapsedMilliseconds);
				return response;
			}
			catch (Exception ex)
			{
				Service.Log?.Error("Could not PutActivities. Exception was: ", ex);
				return null;
			}
		}

		public IPutCancelIntentResponse PutCancelIntent(Guid sessionRef, Guid transactionRef, out StatusCode status)
		{
			return Call("PutCancelIntent", (out StatCode w, out UserSessionStatusValues s) => channel.PutCancelIntentRequest(channel.ProtocolId, sessionRef, transactionRef, out w, out s), r => r.Status, out status);
		}

		public void PutOperation(Operation op, object jsonArgs)
		{
			// Fire and forget: the status is discarded, and a failure shows only in the log.
			Call("PutOperation", (out StatCode w, out UserSessionStatusValues s) => channel.PutOperation(channel.ProtocolId, Session, op, jsonArgs, out w, out s), r => r.Status, out _);
		}

		public IPutPurchaseResponse PutPurchase(Guid publisherRef, int storeId, string transactionId, string masterCode, string productCode, float price, string locale, int quantity, DateTime startDate, DateTime endDate, short subscriptionDuration, int durationInterval, byte[] receipt, Guid sessionRef, out StatusCode status)
		{
			// The session used is the sessionRef argument, not the Session property.
			return Call("PutPurchase", (out StatCode w, out UserSessionStatusValues s) => channel.PutPurchaseRequest(channel.ProtocolId, sessionRef, publisherRef, storeId, transactionId, masterCode, productCode, price, locale, quantity, startDate, endDate, receipt, out w, out s), r => r.Status, out status);
		}

		public IPutPurchaseConfirmResponse PutPurchaseConfirm(Guid sessionRef, Guid transactionRef, int storeId, string transactionId, byte[] receipt, out StatusCode status)
		{
			return Call("PutPurchaseConfirm", (out StatCode w, out UserSessionStatusValues s) => channel.PutPurchaseConfirmRequest(channel.ProtocolId, sessionRef, transactionRef, storeId, transactionId, receipt, out w, out s), r => r.Status, out status);
		}

		public IPutPurchaseIntentResponse PutPurchaseIntent(Guid sessionRef, Guid publisherRef, int storeId, string productCode, out StatusCode status)
		{
			return Call("PutPurchaseIntent", (out StatCode w, out UserSessionStatusValues s) => channel.PutPurchaseIntentRequest(channel.ProtocolId, sessionRef, publisherRef, storeId, productCode, out w, out s), r => r.Status, out status);
		}

		public global::Common.Communication.IPutCreditPurchaseIntentResponse PutCreditPurchaseIntent(Guid sessionRef, Guid publisherRef, int storeId, string creditPackId, out StatusCode status)
		{
			return Call("PutCreditPurchaseIntent", (out StatCode w, out UserSessionStatusValues s) => channel.PutCreditPurchaseIntentRequest(channel.ProtocolId, sessionRef, publisherRef, storeId, creditPackId, out w, out s), r => r.Status, out status);
		}

		public IPutHashResponse PutSession(Guid sessionRef, string saltedPassword, out StatusCode status)
		{
			return Call("PutSession", (out StatCode w, out UserSessionStatusValues s) => channel.PutHash(channel.ProtocolId, sessionRef, saltedPassword, out w, out s), r => r.Status, out status);
		}

		/// <summary>
		/// Guid.Empty when the server gives no device id.
		/// </summary>
		public Guid RequestDeviceIdentifier()
		{
			IRequestDevIdResponse response = Call("RequestDeviceIdentifier", (out StatCode w, out UserSessionStatusValues s) => channel.DeviceIdRequest(channel.ProtocolId, out w, out s), r => r.Status, out StatusCode status);
			// A SUCCESS status implies a non-null response, because Call maps null to COMM_ERROR.
			// Reading DeviceId is therefore reached only when a response exists.
			return status == StatusCode.SUCCESS ? response.DeviceId : Guid.Empty;
		}

		public IRequestPreUserResponse RequestPreUser(Guid publisherRef, out StatusCode status)
		{
			return Call("RequestPreUser", (out StatCode w, out UserSessionStatusValues s) => channel.RequestPreUser(channel.ProtocolId, publisherRef, out w, out s), r => r.Status, out status);
		}

		public IPutAppReceiptResponse RestorePurchases(int storeId, byte[] receipt, Guid publisherRef, out StatusCode status)
		{
			return Call("RestorePurchases", (out StatCode w, out UserSessionStatusValues s) => channel.PutAppReceiptRequest(channel.ProtocolId, Session, publisherRef, storeId, receipt, out w, out s), r => r.Status, out status);
		}

		public IRequestTransactionRefResponse TransactionReferenceRequest(Guid publsherRef, int storeID, string productCode, out StatusCode status)
		{
			return Call("TransactionReferenceRequest", (out StatCode w, out UserSessionStatusValues s) => channel.TransactionReferenceRequest(channel.ProtocolId, Session, storeID, publsherRef, productCode, out w, out s), r => r.Status, out status);
		}

		public IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntent(Guid sessionRef, string paymentMethod, string paymentIntentId, string creditPackId, Marketplace market, out StatusCode status)
		{
			return Call("ExecuteCreditPurchaseIntent", (out StatCode w, out UserSessionStatusValues s) => channel.ExecuteCreditPurchaseIntentRequest(channel.ProtocolId, sessionRef, paymentMethod, paymentIntentId, creditPackId, market, out w, out s), r => r.Status, out status);
		}

		public IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntent(Guid sessionRef, string creditPackId, string transactionId, Marketplace market, out StatusCode status)
		{
			return Call("ExecuteCreditPurchaseIntent", (out StatCode w, out UserSessionStatusValues s) => channel.ExecuteCreditPurchaseIntentRequest(channel.ProtocolId, sessionRef, creditPackId, transactionId, market, out w, out s), r => r.Status, out status);
		}

		/// <summary>
		/// The platform and app version go to the server as the app configuration id, in the same
		/// "platform version" form as the client version.
		/// </summary>
		public IProviderLoginResponse RunLogin(Guid sessionRef, string username, string password, string deviceId, int width, int height, string deviceDescription, out StatusCode status, AuthProviderType provider, string? token, string? platform, string? appVersion)
		{
			// The platform and app version are joined with one space; for example "iOS" and "5.2"
			// give "iOS 5.2". Null parts concatenate as empty strings, so two nulls send a single
			// space.
			return Call("RunLogin", (out StatCode w, out UserSessionStatusValues s) => channel.ProvLoginRequest(channel.ProtocolId, sessionRef, deviceId, deviceDescription, username, password, width, height, platform + " " + appVersion, token, out w, out s, provider), r => r.Status, out status);
		}

		public IProviderLoginResponse RunLogin(string username, string? password, string deviceId, int width, int height, string deviceDescription, string? token, out StatusCode status, AuthProviderType provider, string? platform, string? appVersion)
		{
			// Uses the current Session for callers that have no separate session to log in under.
			return RunLogin(Session, username, password, deviceId, width, height, deviceDescription, out status, provider, token, platform, appVersion);
		}

		public ISsoLoginResponse RunSsoLogin(Guid sessionRef, string username, string deviceId, int width, int height, string deviceDescription, out StatusCode status, string authToken, Guid publisherRef, string? tenantOverride, string? platform, string? appVersion)
		{
			// The provider is fixed to AuthUndefined and no password is sent; the identity comes
			// from authToken and publisherRef.
			return Call("RunSsoLogin", (out StatCode w, out UserSessionStatusValues s) => channel.SsoLoginRequest(channel.ProtocolId, sessionRef, deviceId, deviceDescription, username, width, height, platform + " " + appVersion, authToken, out w, out s, AuthProviderType.AuthUndefined, publisherRef, tenantOverride), r => r.Status, out status);
		}

		/// <summary>
		/// Sends the comments followed by the log file's text.
		/// </summary>
		public StatusCode PutLogs(string pathToLogs, SettingsTarget currentConfig, string comments, Guid publisherRef, bool isFatal)
		{
			// The body is the comments, a newline, the configuration target's string form, a
			// newline, then the whole log file read into memory. A missing log file adds nothing
			// after the second newline.
			string body = comments + Environment.NewLine + currentConfig + Environment.NewLine + (File.Exists(pathToLogs) ? File.ReadAllText(pathToLogs) : "");
			// Only the status comes back; the response is dropped.
			Call("PutLogs", (out StatCode w, out UserSessionStatusValues s) => channel.PutAppLog(channel.ProtocolId, Session, body, publisherRef, isFatal, out w, out s), r => r.Status, out StatusCode status);
			return status;
		}

		public IPutUserFormAttachmentUploadResponse UploadUserFormAttachments(Guid titleRef, Guid userFormSubmissionRef, IEnumerable<IUserFormSubmissionAttachment> attachments)
		{
			return Call("UploadUserFormAttachments", (out StatCode w, out UserSessionStatusValues s) => channel.PutUserFormAttachmentUploadRequest(channel.ProtocolId, Session, userFormSubmissionRef, titleRef, attachments, out w, out s), r => r.Status, out _);
		}

		public StatusCode UploadUserFormSubmissions(IEnumerable<IUserFormSubmission> submissions, Dictionary<Guid, IEnumerable<Guid>> submissionToTitles, Dictionary<Guid, Guid> submissionToVersionRef, Dictionary<Guid, Guid> userFormDefinitionRef)
		{
			Call("UploadUserFormSubmissions", (out StatCode w, out UserSessionStatusValues s) => channel.PutUserFormSubmissionsRequest(channel.ProtocolId, submissions, submissionToTitles, submissionToVersionRef, Session, userFormDefinitionRef, out w, out s), r => r.Status, out StatusCode status);
			return status;
		}

		public IPutUserFormAttachmentDownloadResponse DownloadUserFormAttachments(Guid titleRef, Guid userFormSubmissionRef)
		{
			return Call("DownloadUserFormAttachments", (out StatCode w, out UserSessionStatusValues s) => channel.PutUserFormAttachmentDownloadRequest(channel.ProtocolId, Session, userFormSubmissionRef, titleRef, out w, out s), r => r.Status, out _);
		}

		public IPutUserFormsDownloadResponse DownloadUserFormSubmissions(Guid titleRef, DateTime lastCommunitySync)
		{
			return Call("DownloadUserFormSubmissions", (out StatCode w, out UserSessionStatusValues s) => channel.PutUserFormSubmissionsDownloadRequest(channel.ProtocolId, titleRef, lastCommunitySync, Session, out w, out s), r => r.Status, out _);
		}

		public StatusCode UploadUserReadReceipt(Guid userFormSubmissionRef, Guid titleRef)
		{
			Call("UploadUserReadReceipt", (out StatCode w, out UserSessionStatusValues s) => channel.PutUserReadReceiptUploadRequest(channel.ProtocolId, Session, userFormSubmissionRef, titleRef, out w, out s), r => r.Status, out StatusCode status);
			return status;
		}

		public IRequestSplashResponse SplashRequest(Guid TitleRef)
		{
			throw new NotSupportedException();
		}

		public StatusCode DownloadTitle(ref IDownloadStateInfoLocal download, string pathToDownload, IConfiguration config, IFileManager mngr, IProgress<IDownloadStateInfoLocal> progress, ISocket socket)
		{
			throw new NotSupportedException();
		}

		public Task<StatusCode> DownloadTitleDangerous(IDownloadStateInfoLocal download, Guid versionRef, string targetFolder, IFileManager fmngr, IConfiguration config, IProgress<IDownloadStateInfoLocal> progress, ISocket socket, Guid titleRef)
		{
			throw new NotSupportedException();
		}

		public void FetchTitleMappings(IComPipeLine com, Guid TitleRef, bool overrideHasRows)
		{
			throw new NotSupportedException();
		}

		public StatusCode GetBookShell(IDownloadStateInfoLocal download, Guid versionRef)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// One request per publisher, each for the titles changed since its own last request date.
		/// </summary>
		public IEnumerable<ISubscribedPublisherInfo> GetAvailableTitles(IEnumerable<Guid> publisherRefs, Dictionary<Guid, DateTime> lastRequestDates, string language, out Dictionary<Guid, StatusCode> status, out Dictionary<Guid, DateTime> serverTimestamp)
		{
			status = new Dictionary<Guid, StatusCode>();
			serverTimestamp = new Dictionary<Guid, DateTime>();
			List<ISubscribedPublisherInfo> publishers = new List<ISubscribedPublisherInfo>();
			foreach (Guid publisherRef in publisherRefs)
			{
				// A publisher with no stored date gets default(DateTime), which is
				// DateTime.MinValue.
				lastRequestDates.TryGetValue(publisherRef, out DateTime lastRequestDate);
				IRequestPublisherTitlesResponse response = Call("GetAvailableTitles", (out StatCode w, out UserSessionStatusValues s) =>
				{
					// The titles request has no session-info output, so the lambda assigns a
					// default value to satisfy the ChannelCall shape.
					s = default;
					return channel.PublisherTitlesRequest(channel.ProtocolId, Session, publisherRef, lastRequestDate, language, out w);
				}, r => r.Status, out StatusCode publisherStatus);

				// Every publisher gets a status entry, including failed ones, and a failure does
				// not stop the loop for the remaining publishers.
				status[publisherRef] = publisherStatus;
				// Only successful publishers add titles and a server timestamp, so the timestamp
				// dictionary can have fewer keys than the status dictionary.
				if (publisherStatus == StatusCode.SUCCESS)
				{
					serverTimestamp[publisherRef] = response.Timestamp;
					publishers.AddRange(response.AvailablePublishers);
				}
			}

			// The titles of all successful publishers, concatenated in the order of publisherRefs.
			return publishers;
		}

		public IUpdateInstructionCollection GetUpdateDataAndSetHashes(Guid oldBookRef, Guid newBookRef, out HashSet<int> Insert, out HashSet<int> Delete, out HashSet<int> Modify)
		{
			throw new NotSupportedException();
		}

		public IDownloadStateInfoLocal HandleNextChunk(IDownloadStateInfoLocal download, IComPipeLine com, Guid versionRef, out StatusCode status)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The file request answers with the version's key phrase and the checksum to verify it.
		/// </summary>
		public StatusCode RequestKey(Guid versionRef, out string iebKey, out string checksum)
		{
			// The session is passed after the version ref in this request, unlike most calls here.
			IRequestFileResponse response = Call("RequestKey", (out StatCode w, out UserSessionStatusValues s) => channel.FileRequest(channel.ProtocolId, versionRef, Session, 0, out w, out s), r => r.Status, out StatusCode status);
			// Both out values are null unless the status is SUCCESS, which also guarantees a
			// non-null response.
			iebKey = status == StatusCode.SUCCESS ? response.Phrase : null;
			checksum = status == StatusCode.SUCCESS ? response.ExpectedChecksum : null;
			return status;
		}

		public void StartUpdate(IComPipeLine com, IDownloadStateInfoLocal download, IConfiguration config, out StatusCode status, IProgress<IDownloadStateInfoLocal> progress, ISocket socket)
		{
			throw new NotSupportedException();
		}

		public Task<StatusCode> StartUpdateDangerous(IComPipeLine com, IDownloadStateInfoLocal download, IConfiguration config, IProgress<IDownloadStateInfoLocal> progress, ISocket socket, string targetFolder, IFileManager fmngr)
		{
			throw new NotSupportedException();
		}

		public StatusCode UploadNewActions(IDownloadStateInfoLocal downloadInfo, IProgress<IDownloadStateInfoLocal> progress, IConfiguration config, IMetaUserContent metaUserContent, IUserContent userContent, IUser user, List<IMetaActionsData> endList = null, List<IMetaActionsData> initialList = null)
		{
			throw new NotSupportedException();
		}

		public bool IsMigrationAvailable(Guid oldVersion, Guid newVersion, out IRequestMigratableUCDownloadResponse newVerResponse)
		{
			throw new NotSupportedException();
		}

		public bool IsMigrationAvailable(Guid oldVersion, IRequestMigratableUCDownloadResponse newVersionResponse)
		{
			throw new NotSupportedException();
		}

		public HashSet<Guid> GetUcIdentifiers(Guid versionRed)
		{
			throw new NotSupportedException();
		}

		public ISubscribedPublisherInfo FlowNextNAvailableTitles(Guid publisherRef, ObdevexBatch batch, out StatusCode status)
		{
			throw new NotSupportedException();
		}
	}
}
