/*
 * Opens or creates the configuration file under a key and makes sure each of its tables exists. It
 * then serves all reads and writes, grouped by region, through one SQLite connection. Licence,
 * activity and view stamps are scoped by InitializedUser, so Initialize must be called, directly
 * or through the constructor, before those members are used; until then they use user id 0.
 * Multi-row writes run inside RunInTransaction, so a failure rolls back the whole batch. Every
 * member in the last region throws NotSupportedException.
 */
using Common.Announcement;
using Common.Communication;
using Common.StoreFront;
using Common.Utility;
using Interfaces.Model.Announcement;
using Interfaces.Model.Configuration;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Model.Interfaces.Content;
using RALROZA.Utility.Enums;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// The device's keyed configuration database: local users, permissions, library configurations,
    /// licences, announcements, store listing cells and config pairs. One file serves every user;
    /// each instance is bound to the user it was initialized with. A wrong key fails in the
    /// constructor with SQLite's "file is not a database".
    /// </summary>
    public class Configuration : IConfiguration
    {
        private readonly SQLiteConnection db;
        private readonly ILogManager log;
        private readonly IFileManager fileManager;
        private readonly string downloadsPath;

        public IUser InitializedUser { get; private set; }

        public Configuration(string dbPath, string key, ILogManager log, IFileManager fileManager, string downloadsPath, IUser user)
        {
            this.log = log;
            this.fileManager = fileManager;
            this.downloadsPath = downloadsPath;

            // GetFullPath makes a bare file name resolve against the current directory, so
            // GetDirectoryName does not return the empty string that CreateDirectory would reject.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dbPath)));
            db = SqliteKey.Open(dbPath, key);
            // CreateTable creates each missing table and leaves existing ones with their rows, so
            // opening an existing file keeps its data.
            db.CreateTable<User>();
            db.CreateTable<Device>();
            db.CreateTable<ConfigPair>();
            db.CreateTable<TitleLicense>();
            db.CreateTable<VersionLicense>();
            db.CreateTable<VersionInfoLocal>();
            db.CreateTable<LocalActivity>();
            db.CreateTable<PermissionComm>();
            db.CreateTable<LibraryConfigComm>();
            db.CreateTable<LibraryInternationalizationComm>();
            db.CreateTable<AboutInfoComm>();
            db.CreateTable<StoreListingCell>();
            db.CreateTable<Announcement>();
            db.CreateTable<AnnouncementComment>();
            db.CreateTable<AnnouncementAttachment>();
            db.CreateTable<Tag>();
            db.CreateTable<AnnouncementScore>();
            db.CreateTable<AnnouncementRating>();
            db.CreateTable<AnnouncementConfig>();

            // Without a user, InitializedUser stays null until Initialize is called, and the
            // user-scoped members fall back to id 0.
            if (user != null)
            {
                Initialize(user);
            }
        }

        public void Initialize(IUser user)
        {
            // Replaces this instance's user; later licence and activity calls use the new user's
            // Id.
            InitializedUser = user;
        }

        /// <summary>
        /// Deletes each row's old copy by TableId, then inserts it.
        /// </summary>
        private void Replace<T>(IEnumerable<T> rows, Func<T, long> tableId)
        {
            // The table name comes from sqlite-net's mapping of T and is quoted in the DELETE, so
            // it is the same table Insert writes to.
            string table = db.GetMapping<T>().TableName;
            // All deletes and inserts form one transaction, so if any insert fails the earlier
            // rows of the batch roll back too. Example: rows with TableId 7 and 9 first lose any
            // stored rows with those ids and are then inserted, so a row saved twice is stored
            // once.
            db.RunInTransaction(() =>
            {
                foreach (T row in rows)
                {
                    db.Execute("DELETE FROM \"" + table + "\" WHERE TableId = ?", tableId(row));
                    db.Insert(row);
                }
            });
        }

        #region Users and device

        /// <summary>
        /// The password is kept as "salt:hash" (PBKDF2-SHA256), so it can be checked offline.
        /// </summary>
        private static string Salt(string password, byte[] salt = null)
        {
            // A new 16-byte salt is drawn unless one is passed in, which happens only when a
            // password is being checked.
            salt = salt ?? RandomNumberGenerator.GetBytes(16);
            // PBKDF2 with SHA-256, 10000 iterations and a 32-byte output; the stored string has 24
            // Base64 characters of salt, a colon and 44 of hash, 69 in all.
            byte[] hash = Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 32);
            // The Base64 alphabet has no colon, so Split(':')[0] in IsPassword recovers exactly
            // the salt.
            return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(hash);
        }

        private static bool IsPassword(string password, string salted)
        {
            // Null or empty input, or a stored value without a colon, fails without hashing; this
            // includes the NULL that InvalidateUser leaves.
            if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(salted) || !salted.Contains(':'))
            {
                return false;
            }
            // The salt is read from the stored value, and the whole salt:hash string is rebuilt
            // and compared. A salt part that is not valid Base64 throws FormatException instead of
            // returning false.
            return Salt(password, Convert.FromBase64String(salted.Split(':')[0])) == salted;
        }

        private User FindUser(Func<User, bool> match)
        {
            // The whole User table is read and filtered in memory, so the match can be any
            // delegate.
            return db.Table<User>().ToList().FirstOrDefault(match);
        }

        public IUser GetUser(string userName, Guid serverId, Guid sessionRef, string unSaltedPassword, bool rememberMe, bool isAnonymous, bool isAutomaticUpdatesEnabled, string libraryKey, Guid deviceId, bool isSso, bool isHashed, string displayName = "")
        {
            // A user is identified by name, library key and device together, so the same name in
            // another library or on another device is a separate row.
            User user = FindUser(u => u.Value == userName && u.LibraryKey == libraryKey && u.DeviceId == deviceId)
                ?? new User { Value = userName, LibraryKey = libraryKey, DeviceId = deviceId };
            user.UserUID = serverId.ToString();
            user.SessionUID = sessionRef.ToString();
            // An empty password keeps the stored one, so a login without a password does not clear
            // the offline check.
            if (!string.IsNullOrEmpty(unSaltedPassword))
            {
                // With isHashed the value is stored as given. IsPassword compares in salt:hash
                // form, so a pre-hashed value allows offline login only if it already has that
                // form.
                user.ASaltedPassword = isHashed ? unSaltedPassword : Salt(unSaltedPassword);
            }
            user.RememberMe = rememberMe;
            user.IsAnonymous = isAnonymous;
            user.IsAutomaticUpdatesEnabled = isAutomaticUpdatesEnabled;
            user.LogsInWithSso = isSso;
            // displayName defaults to an empty string, so a call that omits it clears any stored
            // name.
            user.DisplayName = displayName;
            // A user that FindUser did not return has Id 0 and is inserted; a found one is updated
            // in place.
            if (user.Id == 0)
            {
                db.Insert(user);
            }
            else
            {
                db.Update(user);
            }
            return user;
        }

        /// <summary>
        /// Null unless the user has logged in online on this device before with this password.
        /// </summary>
        public IUser GetUserOffline(string userName, string unSaltedPassword, string libraryKey, Guid deviceId, AuthMethodType authMethod)
        {
            User user = FindUser(u => u.Value == userName && u.LibraryKey == libraryKey && u.DeviceId == deviceId);
            // An unknown user and a wrong password both give null, so callers cannot tell them
            // apart.
            return user != null && IsPassword(unSaltedPassword, user.ASaltedPassword) ? user : null;
        }

        public IUser GetLocalUser(int userId, Guid deviceId)
        {
            // Both the id and the device must match; an id from another device gives null.
            return FindUser(u => u.Id == userId && u.DeviceId == deviceId);
        }

        public IUser GetLocalUserByUidAndLibrary(Guid userUid, string libraryKey, Guid deviceId)
        {
            // Matches the UserUID string, which GetUser stores from serverId.
            return FindUser(u => u.UserUID == userUid.ToString() && u.LibraryKey == libraryKey && u.DeviceId == deviceId);
        }

        public IUser GetLocalUserByUsernameAndLibrary(string username, string libKey, Guid deviceId)
        {
            return FindUser(u => u.Value == username && u.LibraryKey == libKey && u.DeviceId == deviceId);
        }

        public IEnumerable<IUser> GetRememberedUsers(Guid deviceId)
        {
            // Only users with RememberMe set and the given device id are returned.
            return db.Table<User>().ToList().Where(u => u.RememberMe && u.DeviceId == deviceId).ToList();
        }

        public int LocalUsersCount()
        {
            // Counts every User row, across all devices and libraries.
            return db.Table<User>().Count();
        }

        /// <summary>
        /// The user can no longer log in offline until the next online login.
        /// </summary>
        public void InvalidateUser(int userId)
        {
            // Clears the stored password and session in SQL without loading the row; an unknown id
            // changes nothing.
            db.Execute("UPDATE User SET ASaltedPassword = NULL, SessionUID = NULL WHERE Id = ?", userId);
        }

        public void ForgetUser(int userId, Guid deviceId)
        {
            User user = FindUser(u => u.Id == userId && u.DeviceId == deviceId);
            if (user != null)
            {
                // Forgetting clears only RememberMe and keeps the row and its password, so offline
                // login still works.
                user.RememberMe = false;
                db.Update(user);
            }
        }

        /// <summary>
        /// A device with no row yet has an empty Guid, for the caller to ask the server for one.
        /// </summary>
        public IDevice GetDevice()
        {
            // Only the first Device row is read; UpdateDevice keeps the table to one row.
            return db.Table<Device>().FirstOrDefault() ?? new Device();
        }

        public void UpdateDevice(IDevice device)
        {
            db.RunInTransaction(() =>
            {
                // Deleting every row before the insert leaves a single device row, and only
                // DeviceGuid is copied from the argument.
                db.DeleteAll<Device>();
                db.Insert(new Device { DeviceGuid = device.DeviceGuid });
            });
        }

        #endregion

        #region Permissions

        public void InsertOrUpdateUserPermissions(long userId, IEnumerable<IPermission> userPermissions)
        {
            db.RunInTransaction(() =>
            {
                // Replaces the user's whole permission set, so rows missing from userPermissions
                // are gone after the transaction.
                db.Execute("DELETE FROM PermissionComm WHERE UserId = ?", userId);
                // Each item is cast to PermissionComm, so any other IPermission implementation
                // throws InvalidCastException and the transaction rolls back.
                foreach (PermissionComm permission in userPermissions)
                {
                    // The given userId is stamped on each item before writing, overriding its own
                    // value.
                    permission.UserId = userId;
                    db.InsertOrReplace(permission);
                }
            });
        }

        public IEnumerable<IPermission> GetUserPermissions(long userId, Guid publisherRef)
        {
            // UserId is filtered by the query, and PublisherRef afterwards in memory.
            return db.Table<PermissionComm>().Where(p => p.UserId == userId).ToList().Where(p => p.PublisherRef == publisherRef).ToList();
        }

        public void DeleteUserPermissions(long userId)
        {
            db.Execute("DELETE FROM PermissionComm WHERE UserId = ?", userId);
        }

        #endregion

        #region Library configurations

        public void InsertOrUpdateLibraryConfig(ILibraryConfig libraryConfig)
        {
            // The argument must be a LibraryConfigComm; InsertOrReplace overwrites a stored row
            // with the same primary key.
            db.InsertOrReplace((LibraryConfigComm)libraryConfig);
        }

        /// <summary>
        /// The configuration comes back with its internationalizations attached.
        /// </summary>
        public ILibraryConfig GetLibraryConfig(string brandKey)
        {
            LibraryConfigComm config = db.Table<LibraryConfigComm>().Where(c => c.BrandKey == brandKey).FirstOrDefault();
            if (config != null)
            {
                // Internationalizations are looked up by the configuration's TableId and attached,
                // so the caller gets one object with its texts.
                config.LibraryInternationalizations = GetLibraryInternationalizations(config.TableId).ToList();
            }
            return config;
        }

        public void DeleteLibraryConfig(string brandKey)
        {
            // Deletes only the LibraryConfigComm row with this BrandKey.
            db.Execute("DELETE FROM LibraryConfigComm WHERE BrandKey = ?", brandKey);
        }

        public void UpdateLibraryPosition(string key1, string key2, int pos1, int pos2)
        {
            // Both positions change in one transaction. Example: to swap A at 1 and B at 2, pass
            // keys A and B with positions 2 and 1; either both updates apply or neither does.
            db.RunInTransaction(() =>
            {
                db.Execute("UPDATE LibraryConfigComm SET Position = ? WHERE BrandKey = ?", pos1, key1);
                db.Execute("UPDATE LibraryConfigComm SET Position = ? WHERE BrandKey = ?", pos2, key2);
            });
        }

        public List<ILibraryConfig> GetAllLibraryConfigs()
        {
            // Sorted ascending by Position, the value UpdateLibraryPosition sets.
            return db.Table<LibraryConfigComm>().OrderBy(c => c.Position).ToList<ILibraryConfig>();
        }

        public void InsertOrUpdateLibraryInternationalizations(long libraryID, IEnumerable<ILibraryInternationalization> internationalizations)
        {
            db.RunInTransaction(() =>
            {
                // Deleting first, inside the same transaction, makes the new list replace the old
                // one completely.
                DeleteLibraryInternationalizations(libraryID);
                foreach (LibraryInternationalizationComm internationalization in internationalizations)
                {
                    // The parent id is stamped on each item before it is written, overriding
                    // whatever it carried.
                    internationalization.LibraryConfigId = libraryID;
                    db.InsertOrReplace(internationalization);
                }
            });
        }

        public IEnumerable<ILibraryInternationalization> GetLibraryInternationalizations(long libraryConfigID)
        {
            return db.Table<LibraryInternationalizationComm>().Where(i => i.LibraryConfigId == libraryConfigID).ToList();
        }

        public void DeleteLibraryInternationalizations(long libraryConfigID)
        {
            db.Execute("DELETE FROM LibraryInternationalizationComm WHERE LibraryConfigId = ?", libraryConfigID);
        }

        public void InsertOrUpdateAboutInfos(long internationalizationID, IEnumerable<IAboutInfo> abtInfos)
        {
            db.RunInTransaction(() =>
            {
                DeleteAboutInfos(internationalizationID);
                foreach (AboutInfoComm aboutInfo in abtInfos)
                {
                    aboutInfo.LibraryInternationalizationTableId = internationalizationID;
                    // A plain Insert is enough, because the delete above has already removed this
                    // internationalization's earlier rows.
                    db.Insert(aboutInfo);
                }
            });
        }

        public IEnumerable<IAboutInfo> GetAboutInfos(long internationalizationID)
        {
            return db.Table<AboutInfoComm>().Where(a => a.LibraryInternationalizationTableId == internationalizationID).ToList();
        }

        public void DeleteAboutInfos(long internationalizationID)
        {
            db.Execute("DELETE FROM AboutInfoComm WHERE LibraryInternationalizationTableId = ?", internationalizationID);
        }

        public void InitBrandingCollection(out List<ILibraryConfig> installedLibraryConfigurations, out List<ILibraryInternationalization> installedLibraryInternationalizations, out List<IAboutInfo> installedAboutInfos)
        {
            // All three collections are loaded unfiltered, the configurations in Position order.
            installedLibraryConfigurations = GetAllLibraryConfigs();
            installedLibraryInternationalizations = db.Table<LibraryInternationalizationComm>().ToList<ILibraryInternationalization>();
            installedAboutInfos = db.Table<AboutInfoComm>().ToList<IAboutInfo>();
        }

        #endregion

        #region Licences

        /// <summary>
        /// Is 0 when no user has been initialized, so the user-scoped queries then match rows
        /// stored with UserId 0.
        /// </summary>
        private int InitializedUserId => InitializedUser?.Id ?? 0;

        /// <summary>
        /// Keyed by licence Id and rebuilt by a query on every read.
        /// </summary>
        public Dictionary<int, ITitleLicense> TitleLicenseInfo =>
            db.Table<TitleLicense>().Where(l => l.UserId == InitializedUserId).ToList().ToDictionary(l => l.Id, l => (ITitleLicense)l);

        public Dictionary<int, IVersionLicense> VersionLicenseInfo =>
            db.Table<VersionLicense>().Where(l => l.UserId == InitializedUserId).ToList().ToDictionary(l => l.Id, l => (IVersionLicense)l);

        private TitleLicense GetTitleLicenseOfVersion(int versionId)
        {
            int userId = InitializedUserId;
            // A version licence of the current user links the version to its title through
            // TitleRef, and the title licence must belong to the same user.
            VersionLicense versionLicense = db.Table<VersionLicense>().Where(l => l.LocalVersionId == versionId && l.UserId == userId).FirstOrDefault();
            // Without a version licence, no title licence is looked up at all.
            if (versionLicense == null)
            {
                return null;
            }
            Guid titleRef = versionLicense.TitleRef;
            return db.Table<TitleLicense>().Where(l => l.TitleRef == titleRef && l.UserId == userId).FirstOrDefault();
        }

        /// <summary>
        /// The version is opened only under a licence of the initialized user for the version and
        /// its title, and only while the title licence runs or allows access after expiration.
        /// </summary>
        public AccessResult CanAccessVersion(int versionId, string storageFolder)
        {
            TitleLicense licence = GetTitleLicenseOfVersion(versionId);
            if (licence == null)
            {
                return AccessResult.NotLicensed;
            }
            // Example: a title licence with EndDate yesterday and AccessAfterExpiration false
            // gives Expired, while setting AccessAfterExpiration gives Granted.
            return VerifyTitleExpiry(versionId) ? AccessResult.Granted : AccessResult.Expired;
        }

        /// <summary>
        /// True while the title licence of the version is in force.
        /// </summary>
        public bool VerifyTitleExpiry(int versionId)
        {
            TitleLicense licence = GetTitleLicenseOfVersion(versionId);
            // EndDate is compared with DateTime.UtcNow, so it is read as a UTC time, and
            // AccessAfterExpiration overrides any date.
            return licence != null && (licence.AccessAfterExpiration || licence.EndDate > DateTime.UtcNow);
        }

        /// <summary>
        /// Stamps the initialized user's licences of the version and of its title as viewed now.
        /// </summary>
        public void UpdateLastViewed(int versionId)
        {
            DateTime now = DateTime.UtcNow;
            // The version licence is stamped in SQL without being loaded; with no matching row
            // nothing changes.
            db.Execute("UPDATE VersionLicense SET LastViewed = ? WHERE LocalVersionId = ? AND UserId = ?", now, versionId, InitializedUserId);
            // The title licence is loaded and saved whole with the same now, so both stamps are
            // equal.
            TitleLicense licence = GetTitleLicenseOfVersion(versionId);
            if (licence != null)
            {
                licence.LastViewed = now;
                db.Update(licence);
            }
        }

        #endregion

        #region Library versions and activities

        /// <summary>
        /// Keyed by local version Id over all rows, regardless of user.
        /// </summary>
        public Dictionary<int, IVersionInfoLocal> VersionInfo =>
            db.Table<VersionInfoLocal>().ToList().ToDictionary(v => v.Id, v => (IVersionInfoLocal)v);

        /// <summary>
        /// Stores the version under a local id, or updates it where its VersionRef is stored
        /// already. The versions of one title share the title's local id.
        /// </summary>
        public IVersionInfoLocal ParseVersion(ISubscribedPublisherInfo publisher, ITitleInfo title, IVersionInfo version)
        {
            Guid versionRef = version.VersionRef;
            Guid titleRef = title.TitleRef;
            // VersionRef identifies the row: an existing one is updated, and otherwise a new row
            // with Id 0 is built.
            VersionInfoLocal local = db.Table<VersionInfoLocal>().Where(v => v.VersionRef == versionRef).FirstOrDefault()
                ?? new VersionInfoLocal { VersionRef = versionRef };
            // TitleId comes from any stored version with the same TitleRef, which may be this row
            // itself. A new title gets one more than the highest TitleId, or 1 in an empty table.
            // Example: stored TitleIds 1 and 3 and an unseen title give 4.
            local.TitleId = db.Table<VersionInfoLocal>().Where(v => v.TitleRef == titleRef).FirstOrDefault()?.TitleId
                ?? db.ExecuteScalar<int>("SELECT IFNULL(MAX(TitleId), 0) + 1 FROM VersionInfoLocal");
            local.TitleRef = titleRef;
            // PublisherRef, status and metadata are overwritten on every call, even for an
            // existing row.
            local.PublisherRef = publisher.PublisherRef;
            local.VersionStatus = version.VersionStatus;
            local.MetaData = version.MetaData;
            // Id 0 marks a row not yet stored, so it is inserted; otherwise it is updated.
            if (local.Id == 0)
            {
                db.Insert(local);
            }
            else
            {
                db.Update(local);
            }
            return local;
        }

        public IVersionInfoLocal GetVersionForTitle(int titleId, int versionId)
        {
            // Null unless the version exists and belongs to that title.
            return db.Table<VersionInfoLocal>().Where(v => v.Id == versionId && v.TitleId == titleId).FirstOrDefault();
        }

        /// <summary>
        /// Records a reading session of the initialized user, kept until DeleteCurrentActivities.
        /// </summary>
        public void PutLocalActivity(DateTime startTime, int duration, string ipAddr, int titleId)
        {
            // First throws InvalidOperationException when no stored version has this TitleId, so
            // the title must have been parsed before an activity is recorded.
            Guid titleRef = db.Table<VersionInfoLocal>().Where(v => v.TitleId == titleId).First().TitleRef;
            // Start time, duration and address are stored as given, under the initialized user's
            // id.
            db.Insert(new LocalActivity { UserId = InitializedUserId, TitleRef = titleRef, StartTime = startTime, Duration = duration, IPAddr = ipAddr });
        }

        public ICollection<IActivity> GetCurrentActivities()
        {
            int userId = InitializedUserId;
            // Returns every activity stored for the initialized user.
            return db.Table<LocalActivity>().Where(a => a.UserId == userId).ToList<IActivity>();
        }

        public void DeleteCurrentActivities()
        {
            // Removes only the initialized user's activities; other users' rows stay.
            db.Execute("DELETE FROM LocalActivity WHERE UserId = ?", InitializedUserId);
        }

        #endregion

        #region Announcements

        public void SaveAnnouncements(IEnumerable<IAnnouncement> announcement)
        {
            // Each item must be an Announcement; an earlier row with the same TableId is replaced.
            Replace(announcement.Cast<Announcement>(), a => a.TableId);
        }

        public void UpdateAnnouncements(IEnumerable<IAnnouncement> announcements)
        {
            // Updating is the same replace as saving.
            SaveAnnouncements(announcements);
        }

        public void UpdateAnnouncementConfig(AnnouncementConfigKey key, string value)
        {
            // Overwrites the stored value of the key.
            db.InsertOrReplace(new AnnouncementConfig { Key = key, Value = value });
        }

        /// <summary>
        /// DateTime.MinValue until announcements have been synced once.
        /// </summary>
        public DateTime GetLastAnnouncementSync()
        {
            AnnouncementConfig config = db.Find<AnnouncementConfig>(AnnouncementConfigKey.LastParsedDate);
            // The value is parsed with RoundtripKind, so a value in round-trip format keeps its
            // UTC or local kind; text that does not parse throws FormatException.
            return config == null ? DateTime.MinValue : DateTime.Parse(config.Value, null, System.Globalization.DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// The publisher's announcements, newest first, each with its tags, counts and score.
        /// </summary>
        public IEnumerable<IAnnouncementViewModel> GetAllAnnouncements(Guid publisherRef)
        {
            // Scores are loaded once and matched by each announcement's TableGuid; an announcement
            // without a score shows 0.
            Dictionary<Guid, int> scores = GetScores(publisherRef);
            // The ordering runs in the query. Each announcement then costs three more queries, one
            // for its tags and one each for its comment and attachment counts, all matched on
            // TableId.
            return db.Table<Announcement>().Where(a => a.PublisherRef == publisherRef).OrderByDescending(a => a.CreationDate).ToList().Select(a => new global::Model.Announcement.AnnouncementViewModel
            {
                Announcement = a,
                Score = scores.TryGetValue(a.TableGuid, out int score) ? score : 0,
                Tags = db.Table<Tag>().Where(t => t.AnnouncementId == a.TableId).ToList(),
                NumberOfComments = db.Table<AnnouncementComment>().Where(c => c.AnnouncementId == a.TableId).Count(),
                NumberOfAttachments = db.Table<AnnouncementAttachment>().Where(t => t.AnnouncementId == a.TableId).Count()
            }).ToList();
        }

        public void RemoveRejectedAnnouncements(IEnumerable<IAnnouncement> respRejections)
        {
            db.RunInTransaction(() =>
            {
                foreach (IAnnouncement rejection in respRejections)
                {
                    // Only the announcement row itself is deleted, by TableId.
                    db.Execute("DELETE FROM Announcement WHERE TableId = ?", rejection.TableId);
                }
            });
        }

        /// <summary>
        /// Those of the given announcements that are not stored yet.
        /// </summary>
        public IEnumerable<IAnnouncement> GetAnnouncementsToNotify(IEnumerable<IAnnouncement> announcements)
        {
            // Compares against the TableIds stored now, so it must run before SaveAnnouncements
            // stores the same batch, or it returns nothing.
            HashSet<long> stored = new HashSet<long>(db.Table<Announcement>().ToList().Select(a => a.TableId));
            return announcements.Where(a => !stored.Contains(a.TableId)).ToList();
        }

        public void MarkAnnouncementAsRead(Guid announcementRef)
        {
            // Clears IsNew by TableGuid; an unknown ref changes nothing.
            db.Execute("UPDATE Announcement SET IsNew = 0 WHERE TableGuid = ?", announcementRef);
        }

        public IEnumerable<IAnnouncementAttachment> GetAttachments(Guid announcementRef)
        {
            Announcement announcement = db.Table<Announcement>().Where(a => a.TableGuid == announcementRef).FirstOrDefault();
            if (announcement == null)
            {
                // An unknown announcement gives an empty list, not null.
                return new List<IAnnouncementAttachment>();
            }
            // Attachments link to the announcement through its TableId, not its TableGuid.
            return db.Table<AnnouncementAttachment>().Where(t => t.AnnouncementId == announcement.TableId).ToList();
        }

        public IAnnouncementAttachment GetAttachment(Guid attachmentRef)
        {
            // Null when no attachment has this TableGuid.
            return db.Table<AnnouncementAttachment>().Where(t => t.TableGuid == attachmentRef).FirstOrDefault();
        }

        public void SaveAttachments(IEnumerable<IAnnouncementAttachment> attachments, Guid announcementRef)
        {
            // Rows are replaced by their own TableId, and each must be an AnnouncementAttachment.
            Replace(attachments.Cast<AnnouncementAttachment>(), t => t.TableId);
        }

        public void SaveComments(IEnumerable<IAnnouncementComment> comments)
        {
            Replace(comments.Cast<AnnouncementComment>(), c => c.TableId);
        }

        public void SaveComment(IAnnouncementComment comment)
        {
            // A single comment goes through the same transactional replace.
            SaveComments(new[] { comment });
        }

        public void RemoveRejectedComments(IEnumerable<IAnnouncementComment> respComments)
        {
            db.RunInTransaction(() =>
            {
                foreach (IAnnouncementComment comment in respComments)
                {
                    db.Execute("DELETE FROM AnnouncementComment WHERE TableId = ?", comment.TableId);
                }
            });
        }

        public IEnumerable<IAnnouncementComment> GetAnnouncementComments(long announcementId)
        {
            // Oldest first, by CreationDate.
            return db.Table<AnnouncementComment>().Where(c => c.AnnouncementId == announcementId).OrderBy(c => c.CreationDate).ToList();
        }

        /// <summary>
        /// The tags of each announcement replace those stored before.
        /// </summary>
        public void SaveTags(Dictionary<Guid, IEnumerable<ITag>> tagsDict)
        {
            db.RunInTransaction(() =>
            {
                // Every delete runs before any insert, so two tags of one announcement in the same
                // batch cannot delete each other. Deletion follows each tag's AnnouncementId, so
                // an announcement given an empty list keeps its stored tags.
                foreach (ITag tag in tagsDict.Values.SelectMany(t => t))
                {
                    db.Execute("DELETE FROM Tag WHERE AnnouncementId = ?", tag.AnnouncementId);
                }
                foreach (Tag tag in tagsDict.Values.SelectMany(t => t))
                {
                    // InsertOrReplace overwrites a tag whose primary key is already stored.
                    db.InsertOrReplace(tag);
                }
            });
        }

        public Dictionary<Guid, int> GetScores(Guid publisherRef)
        {
            // AnnouncementRef is the primary key, so ToDictionary meets no duplicate keys.
            return db.Table<AnnouncementScore>().Where(s => s.PublisherRef == publisherRef).ToList().ToDictionary(s => s.AnnouncementRef, s => s.Score);
        }

        public void SaveScores(Dictionary<Guid, int> scores, Guid publisherRef)
        {
            db.RunInTransaction(() =>
            {
                foreach (KeyValuePair<Guid, int> score in scores)
                {
                    // Each given score is overwritten, and scores of announcements missing from
                    // the dictionary stay as they were.
                    db.InsertOrReplace(new AnnouncementScore { AnnouncementRef = score.Key, PublisherRef = publisherRef, Score = score.Value });
                }
            });
        }

        /// <summary>
        /// Adds the user's rating to the stored score until the next score sync.
        /// </summary>
        public void UpdateAnnouncementScore(int rating, Guid announcementId, Guid publisherRef)
        {
            // Found by AnnouncementRef, the primary key, and a new score starts at 0. Example: a
            // stored 7 and rating 1 give 8, while rating -1 on an unknown announcement gives -1.
            AnnouncementScore score = db.Find<AnnouncementScore>(announcementId) ?? new AnnouncementScore { AnnouncementRef = announcementId, PublisherRef = publisherRef };
            score.Score += rating;
            db.InsertOrReplace(score);
        }

        /// <summary>
        /// False when the user has already rated the announcement; otherwise the rating is recorded.
        /// </summary>
        public bool SubmitAnnouncementRating(string userUID, Guid announcementRef)
        {
            // A user counts as having rated when any row has the same UserUID and AnnouncementRef.
            if (db.Table<AnnouncementRating>().Where(r => r.UserUID == userUID && r.AnnouncementRef == announcementRef).Count() > 0)
            {
                return false;
            }
            db.Insert(new AnnouncementRating { UserUID = userUID, AnnouncementRef = announcementRef });
            return true;
        }

        #endregion

        #region Config pairs and store listing cells

        public string GetConfigPairValue(ConfigPairType type, int userId, string defaultValue)
        {
            // Each type holds one value per user id; without a row, the caller's default is
            // returned.
            ConfigPair pair = db.Table<ConfigPair>().Where(p => p.Type == type && p.UserId == userId).FirstOrDefault();
            return pair == null ? defaultValue : pair.Value;
        }

        public string AddOrUpdateConfigPairValue(ConfigPairType type, int userId, string newValue)
        {
            // The pair is found by type and user, or else created with Id 0 and then inserted.
            ConfigPair pair = db.Table<ConfigPair>().Where(p => p.Type == type && p.UserId == userId).FirstOrDefault()
                ?? new ConfigPair { Type = type, UserId = userId };
            pair.Value = newValue;
            if (pair.Id == 0)
            {
                db.Insert(pair);
            }
            else
            {
                db.Update(pair);
            }
            // Returns the value written, not the previous one.
            return newValue;
        }

        public IEnumerable<IStoreListingCell> GetStoreListingCells(IEnumerable<IStoreListingProductInfo> productInfos)
        {
            // Cells are built from the product infos, and Thumbnail is null when ProductDefinition
            // is null.
            List<StoreListingCell> cells = productInfos.Select(p => new StoreListingCell
            {
                StoreListingRef = p.StoreListing.TableGuid,
                Name = p.StoreListing.Name,
                Description = p.StoreListing.Description,
                Thumbnail = p.ProductDefinition?.Thumbnail
            }).ToList();
            // All cells are written in one transaction, each replacing any stored cell with the
            // same primary key.
            db.RunInTransaction(() =>
            {
                foreach (StoreListingCell cell in cells)
                {
                    db.InsertOrReplace(cell);
                }
            });
            // Returns the cells just built, not rows read back from the table.
            return cells;
        }

        #endregion

        #region Members no caller reaches

        /// <summary>
        /// From here on, every member throws NotSupportedException when called.
        /// </summary>
        public Dictionary<int, IPublisherInfoLocal> PublisherInfo => throw new NotSupportedException();
        public Dictionary<int, ITitleInfoLocal> TitleInfo => throw new NotSupportedException();
        public void AddAboutListResource(int versionId, IEnumerable<IResource> list) => throw new NotSupportedException();
        public void AddAboutListResource(int versionId, int resourceId, string content) => throw new NotSupportedException();
        public IA GetA(int b) => throw new NotSupportedException();
        public void InsertA(IA b) => throw new NotSupportedException();
        public void InsertA(int a, string b) => throw new NotSupportedException();
        public void InsertALots(IEnumerable<IA> b) => throw new NotSupportedException();
        public void DeleteA(int b) => throw new NotSupportedException();
        public KeyValuePair<bool, string> IsA(int c) => throw new NotSupportedException();
        public void ValidateA(int versionId) => throw new NotSupportedException();
        public bool AddIncompleteTransactionRecord(string transactionId, Guid sessionRef) => throw new NotSupportedException();
        public void DeleteDownloadState(int versionId) => throw new NotSupportedException();
        public bool DeleteIncompleteTransactionRecord(string transactionId) => throw new NotSupportedException();
        public void DeleteMigrationSets(int version) => throw new NotSupportedException();
        public void DeleteUserContent(int versionId, string filePath) => throw new NotSupportedException();
        public void DeleteVersion(int versionId) => throw new NotSupportedException();
        public int FindMostRecentVersion(int versionId) => throw new NotSupportedException();
        public bool FindTitleDownloadedRelative(int versionId, out int titleRelativeId) => throw new NotSupportedException();
        public IAboutListResources GetAboutListResource(int versionId, int resourceId) => throw new NotSupportedException();
        public DateTime GetCurrentEndDate(int titleId) => throw new NotSupportedException();
        public IDownloadStateInfoLocal GetDownloadState(int versionId) => throw new NotSupportedException();
        public IActivity GetLastActivity() => throw new NotSupportedException();
        public DateTime GetLastServerDateTime() => throw new NotSupportedException();
        public IEnumerable<IMigrationSet> GetMigrationSet(int toVersion) => throw new NotSupportedException();
        public IDownloadStateInfoLocal GetPartialDownload(int versionId, string fromVersion = "") => throw new NotSupportedException();
        public bool GetPartialDownloadState(int versionId) => throw new NotSupportedException();
        public Guid GetSessionForIncompleteTransaction(string transactionId) => throw new NotSupportedException();
        public Tuple<bool, bool> HandleOfflineMode(int currentTitleId) => throw new NotSupportedException();
        public void InsertMigrationSet(IMigrationSet mig) => throw new NotSupportedException();
        public void InsertMigrationSet(KeyValuePair<int, int> fromTo) => throw new NotSupportedException();
        public void InsertMigrationSet(int versionFrom, int versionTo) => throw new NotSupportedException();
        public bool IsDownloadPaused(int versionId) => throw new NotSupportedException();
        public void RemoveLocalDownloadState(int versionId) => throw new NotSupportedException();
        public void ResetUcSyncTimeForUser(int versionId) => throw new NotSupportedException();
        public void SetCurrentVersionWhenOffline(int titleId) => throw new NotSupportedException();
        public void SetDownloadAsPaused(int versionId) => throw new NotSupportedException();
        public void SetDownloadAsUnpaused(int versionId) => throw new NotSupportedException();
        public void SetLastServerDateTime(DateTime serverTime) => throw new NotSupportedException();
        public void SetLocalDownloaded(int versionId) => throw new NotSupportedException();
        public void SetLocalDownloadState(IDownloadStateInfoLocal download, IProgress<IDownloadStateInfoLocal> progress, ISocket socket, bool memoryOnly = false) => throw new NotSupportedException();
        public void SetTitleCurrentVersion(int titleId, int newVersionId) => throw new NotSupportedException();
        public void SetUcSyncTimestamp(DateTime timestamp, int versionId) => throw new NotSupportedException();
        public void StoreAndConfigure(IEnumerable<ISubscribedPublisherInfo> publisherInfo, DateTime serverTime, IUser user, bool enforceTitleDeletion, IPaidSubscriptionDefinition userPlan) => throw new NotSupportedException();
        public void UpdateOfflineTime(int titleId) => throw new NotSupportedException();
        public void UpdateSplashpage(int titleId, IRequestSplashResponse resp) => throw new NotSupportedException();
        public void UpdateVersion(int versionId, string aboutList) => throw new NotSupportedException();
        public string DisableAutomaticUpdates(string val) => throw new NotSupportedException();
        public IEnumerable<ILibraryCell> GetLibraryCells() => throw new NotSupportedException();
        public IEnumerable<ILibraryCell> GetLibraryCells(ISubscribedPublisherInfo pubInfo, ITitleLicense titleLicense, LibraryCellType type = LibraryCellType.Normal) => throw new NotSupportedException();
        public ILibraryCell GetLibraryCell(int titleId, LibraryCellType type = LibraryCellType.Normal) => throw new NotSupportedException();
        public IUser AddOpenedVersion(int versionId) => throw new NotSupportedException();
        public IEnumerable<int> GetValidOpenedVersions() => throw new NotSupportedException();
        public IUser RemoveOpenedVersion(int versionId) => throw new NotSupportedException();
        public IUser ClearOpenedVersions() => throw new NotSupportedException();
        public void ResetOfflineAccessValues() => throw new NotSupportedException();
        public void DecrementOfflineLogins(int versionId) => throw new NotSupportedException();
        public void DeleteLicensing(int versionId, bool enforceDeletion) => throw new NotSupportedException();
        public Tuple<byte[], byte[]> GetSplashPages(int versionId) => throw new NotSupportedException();
        public void UpdateCopyLicense(int remainingTerms, int titleId) => throw new NotSupportedException();
        public void SetMigrationCompleted(int currentMigVersionId, int versionId) => throw new NotSupportedException();
        public void DeleteMigrationSet(IMigrationSet set) => throw new NotSupportedException();
        public IAppSettings GetSettings(Guid deviceId, Platform platform) => throw new NotSupportedException();
        public void SaveSettings(IAppSettings settings) => throw new NotSupportedException();
        public ITitleInfoLocal ParseTitle(ISubscribedPublisherInfo publisher, ISubscribedInfo title) => throw new NotSupportedException();
        public ILibraryCell GetLibraryCell(ITitleInfoLocal title, ITitleLicense titleLicense, LibraryCellType type = LibraryCellType.Normal) => throw new NotSupportedException();
        public void InsertOrUpdatePublisherSync(Dictionary<Guid, DateTime> results) => throw new NotSupportedException();
        public void InsertOrUpdatePublisherSync(Guid publisherRef, DateTime lastSync) => throw new NotSupportedException();
        public Dictionary<Guid, DateTime> GetAvailablePublisherDates(IEnumerable<Guid> publisherRefs) => throw new NotSupportedException();
        public void InsertTitle(ITitleInfoLocal title) => throw new NotSupportedException();
        public Guid GetUserFormSubmissionRef(long userFormSubmissionId) => throw new NotSupportedException();
        public bool CreateUserFavouriteTitle(int titleId) => throw new NotSupportedException();
        public bool DeleteUserFavouriteTitle(int titleId) => throw new NotSupportedException();
        public string AbsorbBranding(string brandPath) => throw new NotSupportedException();
        public IEnumerable<IUserUploadedTitle> GetUserUploadedTitles() => throw new NotSupportedException();
        public IEnumerable<IUserUploadedTitle> HandleProcessingUserUploadedTitles(IEnumerable<IUserUploadedTitle> respUploadedTitles) => throw new NotSupportedException();
        public void HandleDeleteUserUploadedTitle(Guid dataUserUploadedTitleRef) => throw new NotSupportedException();
        public IPaidSubscriptionDefinition GetUserSubscriptionPlan() => throw new NotSupportedException();

        #endregion
    }
}
