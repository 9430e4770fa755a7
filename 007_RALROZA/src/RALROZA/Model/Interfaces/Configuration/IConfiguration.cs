/*
 * Declares the central configuration contract. It covers int-keyed dictionaries of publisher,
 * title, version and licence records, and several user lookup and sign-in variants. Per version it
 * tracks download state and pausing, migration sets, licensing and offline-access counters. It
 * also builds library and store cells for display and holds branding configs with their
 * internationalizations and about infos. Further groups cover user permissions, uploaded titles,
 * announcements with comments, attachments, tags and scores, and per-user config pairs. Most
 * members take a local int versionId or titleId, while Guids identify publishers, sessions,
 * devices and announcements.
 */
using Common.Announcement;
using Common.Communication;
using Common.StoreFront;
using Common.Utility;
using Interfaces.Model.Announcement;
using Interfaces.Model.Configuration;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Utility.Enums;
using System;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IConfiguration
    {
        IUser InitializedUser { get; }
        /// <summary>
        /// These dictionaries are get-only properties, but Dictionary is mutable, so any holder of
        /// a reference can add or remove entries.
        /// </summary>
        Dictionary<int, IPublisherInfoLocal> PublisherInfo { get; }
        Dictionary<int, ITitleInfoLocal> TitleInfo { get; }
        Dictionary<int, IVersionInfoLocal> VersionInfo { get; }
        Dictionary<int, ITitleLicense> TitleLicenseInfo { get; }
        Dictionary<int, IVersionLicense> VersionLicenseInfo { get; }
        /// <summary>
        /// One overload stores a sequence of IResource for a version; the other stores a single
        /// resource id with its string content.
        /// </summary>
        void AddAboutListResource(int versionId, IEnumerable<IResource> list);
        void AddAboutListResource(int versionId, int resourceId, string content);
        bool AddIncompleteTransactionRecord(string transactionId, Guid sessionRef);
        void DeleteA(int b);
        void DeleteCurrentActivities();
        void DeleteDownloadState(int versionId);
        bool DeleteIncompleteTransactionRecord(string transactionId);
        void DeleteMigrationSets(int version);
        void DeleteUserContent(int versionId, string filePath);
        void DeleteVersion(int versionId);
        int FindMostRecentVersion(int versionId);
        /// <summary>
        /// The result comes back both as the bool and through the out int. The implementation must
        /// assign titleRelativeId on every return, including when it returns false.
        /// </summary>
        bool FindTitleDownloadedRelative(int versionId, out int titleRelativeId);
        void ForgetUser(int userId, Guid deviceId);
        /// <summary>
        /// The A members take three inputs for insertion: an IA, an int and string pair, or a
        /// sequence of IA. They take an int for lookup and deletion. IsA packs a bool and a string
        /// into one KeyValuePair.
        /// </summary>
        IA GetA(int b);
        IAboutListResources GetAboutListResource(int versionId, int resourceId);
        System.Collections.Generic.ICollection<IActivity> GetCurrentActivities();
        DateTime GetCurrentEndDate(int titleId);
        IDevice GetDevice();
        IDownloadStateInfoLocal GetDownloadState(int versionId);
        IActivity GetLastActivity();
        DateTime GetLastServerDateTime();
        IUser GetLocalUser(int userId, Guid deviceId);
        IUser GetLocalUserByUidAndLibrary(Guid userUid, string libraryKey, Guid deviceId);
        IUser GetLocalUserByUsernameAndLibrary(string username, string libKey, Guid deviceId);
        System.Collections.Generic.IEnumerable<IMigrationSet> GetMigrationSet(int toVersion);
        /// <summary>
        /// fromVersion is optional, so callers may pass versionId alone.
        /// </summary>
        IDownloadStateInfoLocal GetPartialDownload(int versionId, string fromVersion = "");
        bool GetPartialDownloadState(int versionId);
        IEnumerable<IUser> GetRememberedUsers(Guid deviceId);
        Guid GetSessionForIncompleteTransaction(string transactionId);
        /// <summary>
        /// Takes twelve parameters, of which only displayName is optional and must stay last. The
        /// bool flags sit next to each other: rememberMe, isAnonymous and
        /// isAutomaticUpdatesEnabled, then isSso and isHashed. Positional callers can swap them
        /// without a compile error, so named arguments are safer.
        /// </summary>
        IUser GetUser(string userName, Guid serverId, Guid sessionRef, string unSaltedPassword, bool rememberMe, bool isAnonymous, bool isAutomaticUpdatesEnabled, string libraryKey, Guid deviceId, bool isSso, bool isHashed, string displayName = "");
        IUser GetUserOffline(string userName, string unSaltedPassword, string libraryKey, Guid deviceId, AuthMethodType authMethod);
        IVersionInfoLocal GetVersionForTitle(int titleId, int versionId);
        /// <summary>
        /// The two flags return as Item1 and Item2, with no names in the signature to tell them
        /// apart.
        /// </summary>
        Tuple<bool, bool> HandleOfflineMode(int currentTitleId);
        void Initialize(IUser user);
        void InsertA(IA b);
        void InsertA(int a, string b);
        void InsertALots(IEnumerable<IA> b);
        /// <summary>
        /// Three overloads accept a whole IMigrationSet, a KeyValuePair&lt;int,int&gt;, or two
        /// separate ints; DeleteMigrationSet takes the whole IMigrationSet.
        /// </summary>
        void InsertMigrationSet(IMigrationSet mig);
        void InsertMigrationSet(KeyValuePair<int, int> fromTo);
        void InsertMigrationSet(int versionFrom, int versionTo);
        void InvalidateUser(int userId);
        KeyValuePair<bool, string> IsA(int c);
        bool IsDownloadPaused(int versionId);
        int LocalUsersCount();
        void PutLocalActivity(DateTime startTime, int duration, string ipAddr, int titleId);
        void RemoveLocalDownloadState(int versionId);
        void ResetUcSyncTimeForUser(int versionId);
        void SetCurrentVersionWhenOffline(int titleId);
        void SetDownloadAsPaused(int versionId);
        AccessResult CanAccessVersion(int versionId, string storageFolder);
        void SetDownloadAsUnpaused(int versionId);
        void SetLastServerDateTime(DateTime serverTime);
        void SetLocalDownloaded(int versionId);
        /// <summary>
        /// memoryOnly defaults to false; the method also takes an IProgress for the same download
        /// type and an ISocket.
        /// </summary>
        void SetLocalDownloadState(IDownloadStateInfoLocal download, IProgress<IDownloadStateInfoLocal> progress, ISocket socket, bool memoryOnly = false);
        void SetTitleCurrentVersion(int titleId, int newVersionId);
        void SetUcSyncTimestamp(DateTime timestamp, int versionId);
        void StoreAndConfigure(IEnumerable<ISubscribedPublisherInfo> publisherInfo, DateTime serverTime, IUser user, bool enforceTitleDeletion, IPaidSubscriptionDefinition userPlan);
        void UpdateDevice(IDevice device);
        void UpdateOfflineTime(int titleId);
        void UpdateSplashpage(int titleId, IRequestSplashResponse resp);
        void UpdateVersion(int versionId, string aboutList);
        /// <summary>
        /// Both takes and returns a string.
        /// </summary>
        string DisableAutomaticUpdates(string val);
        void ValidateA(int versionId);
        bool VerifyTitleExpiry(int versionId);
        IEnumerable<ILibraryCell> GetLibraryCells();
        /// <summary>
        /// Every library cell overload defaults type to LibraryCellType.Normal. The parameterless
        /// GetLibraryCells takes no filter. The others take publisher info with a licence, a title
        /// id, or a title record with a licence.
        /// </summary>
        IEnumerable<ILibraryCell> GetLibraryCells(ISubscribedPublisherInfo pubInfo, ITitleLicense titleLicense, LibraryCellType type = LibraryCellType.Normal);
        ILibraryCell GetLibraryCell(int titleId, LibraryCellType type = LibraryCellType.Normal);
        /// <summary>
        /// AddOpenedVersion, RemoveOpenedVersion and ClearOpenedVersions each return an IUser,
        /// while GetValidOpenedVersions returns only int ids.
        /// </summary>
        IUser AddOpenedVersion(int versionId);
        IEnumerable<int> GetValidOpenedVersions();
        IUser RemoveOpenedVersion(int versionId);
        IUser ClearOpenedVersions();
        void ResetOfflineAccessValues();
        void DecrementOfflineLogins(int versionId);
        void DeleteLicensing(int versionId, bool enforceDeletion);
        /// <summary>
        /// The two byte arrays return as Item1 and Item2, with no names in the signature.
        /// </summary>
        Tuple<byte[], byte[]> GetSplashPages(int versionId);
        void UpdateLastViewed(int versionId);
        void UpdateCopyLicense(int remainingTerms, int titleId);
        void SetMigrationCompleted(int currentMigVersionId, int versionId);
        void DeleteMigrationSet(IMigrationSet set);
        IAppSettings GetSettings(Guid deviceId, Platform platform);
        void SaveSettings(IAppSettings settings);
        ITitleInfoLocal ParseTitle(ISubscribedPublisherInfo publisher, ISubscribedInfo title);
        IVersionInfoLocal ParseVersion(ISubscribedPublisherInfo publisher, ITitleInfo title, IVersionInfo version);
        ILibraryCell GetLibraryCell(ITitleInfoLocal title, ITitleLicense titleLicense, LibraryCellType type = LibraryCellType.Normal);
        /// <summary>
        /// The dictionary overload takes Guid to DateTime, the same type GetAvailablePublisherDates
        /// returns, so that result can be passed straight back in.
        /// </summary>
        void InsertOrUpdatePublisherSync(Dictionary<System.Guid, System.DateTime> results);
        void InsertOrUpdatePublisherSync(System.Guid publisherRef, DateTime lastSync);
        Dictionary<System.Guid, System.DateTime> GetAvailablePublisherDates(IEnumerable<System.Guid> publisherRefs);
        void InsertTitle(ITitleInfoLocal title);
        System.Guid GetUserFormSubmissionRef(long userFormSubmissionId);
        bool CreateUserFavouriteTitle(int titleId);
        bool DeleteUserFavouriteTitle(int titleId);
        /// <summary>
        /// Fills three out lists in a single call, and all three must be assigned before the method
        /// returns.
        /// </summary>
        void InitBrandingCollection(
            out System.Collections.Generic.List<ILibraryConfig> installedLibraryConfigurations,
            out System.Collections.Generic.List<ILibraryInternationalization> installedLibraryInternationalizations,
            out System.Collections.Generic.List<IAboutInfo> installedAboutInfos);
        void InsertOrUpdateLibraryConfig(ILibraryConfig libraryConfig);
        ILibraryConfig GetLibraryConfig(string brandKey);
        void DeleteLibraryConfig(string brandKey);
        /// <summary>
        /// Takes two brand keys and two positions in one call.
        /// </summary>
        void UpdateLibraryPosition(string key1, string key2, int pos1, int pos2);
        System.Collections.Generic.List<ILibraryConfig> GetAllLibraryConfigs();
        /// <summary>
        /// Internationalizations and about infos are each addressed by a long id, while library
        /// configs are fetched and deleted by string brand key.
        /// </summary>
        void InsertOrUpdateLibraryInternationalizations(long libraryID, System.Collections.Generic.IEnumerable<ILibraryInternationalization> internationalizations);
        System.Collections.Generic.IEnumerable<ILibraryInternationalization> GetLibraryInternationalizations(long libraryConfigID);
        void DeleteLibraryInternationalizations(long libraryConfigID);
        void InsertOrUpdateAboutInfos(long internationalizationID, System.Collections.Generic.IEnumerable<IAboutInfo> abtInfos);
        System.Collections.Generic.IEnumerable<IAboutInfo> GetAboutInfos(long internationalizationID);
        void DeleteAboutInfos(long internationalizationID);
        /// <summary>
        /// User ids here are long, while ForgetUser, GetLocalUser and InvalidateUser take an int
        /// userId. Values passed between them need a conversion, and narrowing to int is explicit.
        /// </summary>
        void InsertOrUpdateUserPermissions(long userId, IEnumerable<IPermission> userPermissions);
        IEnumerable<IPermission> GetUserPermissions(long userId, System.Guid publisherRef);
        void DeleteUserPermissions(long userId);
        string AbsorbBranding(string brandPath);
        System.Collections.Generic.IEnumerable<IUserUploadedTitle> GetUserUploadedTitles();
        System.Collections.Generic.IEnumerable<IUserUploadedTitle> HandleProcessingUserUploadedTitles(System.Collections.Generic.IEnumerable<IUserUploadedTitle> respUploadedTitles);
        void HandleDeleteUserUploadedTitle(Guid dataUserUploadedTitleRef);
        IPaidSubscriptionDefinition GetUserSubscriptionPlan();
        void SaveAnnouncements(IEnumerable<IAnnouncement> announcement);
        void UpdateAnnouncements(IEnumerable<IAnnouncement> announcements);
        void UpdateAnnouncementConfig(AnnouncementConfigKey key, string value);
        DateTime GetLastAnnouncementSync();
        IEnumerable<IAnnouncementViewModel> GetAllAnnouncements(Guid publisherRef);
        void RemoveRejectedAnnouncements(IEnumerable<IAnnouncement> respRejections);
        IEnumerable<IAnnouncementAttachment> GetAttachments(Guid announcementRef);
        /// <summary>
        /// Scores travel as a Dictionary&lt;Guid, int&gt; with a separate publisherRef in both
        /// GetScores and SaveScores.
        /// </summary>
        Dictionary<Guid, int> GetScores(Guid publisherRef);
        void SaveAttachments(IEnumerable<IAnnouncementAttachment> attachments, Guid announcementRef);
        void SaveComments(IEnumerable<IAnnouncementComment> comments);
        void SaveComment(IAnnouncementComment comment);
        void RemoveRejectedComments(IEnumerable<IAnnouncementComment> respComments);
        void SaveScores(Dictionary<Guid, int> scores, Guid publisherRef);
        void SaveTags(Dictionary<Guid, IEnumerable<ITag>> tagsDict);
        void MarkAnnouncementAsRead(Guid announcementRef);
        IAnnouncementAttachment GetAttachment(Guid attachmentRef);
        IEnumerable<IAnnouncementComment> GetAnnouncementComments(long announcementId);
        /// <summary>
        /// announcementId is a Guid here, whereas GetAnnouncementComments takes a long
        /// announcementId.
        /// </summary>
        void UpdateAnnouncementScore(int rating, Guid announcementId, Guid publisherRef);
        bool SubmitAnnouncementRating(string userUID, Guid announcementRef);
        IEnumerable<IAnnouncement> GetAnnouncementsToNotify(IEnumerable<IAnnouncement> announcements);
        /// <summary>
        /// The get form takes a defaultValue; the add-or-update form returns a string.
        /// </summary>
        string GetConfigPairValue(ConfigPairType type, int userId, string defaultValue);
        string AddOrUpdateConfigPairValue(ConfigPairType type, int userId, string newValue);
        IEnumerable<IStoreListingCell> GetStoreListingCells(IEnumerable<IStoreListingProductInfo> productInfos);
    }
}
