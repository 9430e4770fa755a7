/*
 * Opens a keyed Configuration database and a branding repository as ReaderApplication,
 * CommonFactory and the presenters use them. Open reopens the same file with a key, so values are
 * read back from disk by a fresh instance rather than from the writer. BuildBrandingRepository
 * runs the shipped SQL script into a new database for ReaderApplication. The tests cover a reset
 * of a database keyed differently, offline logins and permissions, announcement sync read through
 * AnnouncementPresenter, and version licensing.
 */
using Common.Announcement;
using Common.Utility;
using Presenter;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Controllers;
using RALROZA.Interfaces;
using RALROZA.Model;
using RALROZA.Model.sqlitenet;
using RALROZA.Model.sqlitenet.Configuration;
using RALROZA.Utility.Enums;
using Xunit;

namespace RALROZA.Tests
{
    /// <summary>
    /// The keyed configuration database and the branding repository, as ReaderApplication,
    /// CommonFactory and the presenters use them.
    /// </summary>
    [Collection("ReaderApplication")]
    public class ConfigurationTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid());
        private readonly Guid device = Guid.NewGuid();

        public ConfigurationTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        private Configuration Open(string key = "key")
        {
            // Every call uses the same path under this test's root, with the given key.
            return new Configuration(Path.Combine(root, "Configuration.db"), key, null, null, Path.Combine(root, "Downloads"), null);
        }

        /// <summary>
        /// Builds BrandingRepository.db from the shipped script, with SiteUrl pointed at this machine.
        /// </summary>
        private string BuildBrandingRepository()
        {
            string path = Path.Combine(root, "BrandingRepository.db");
            using (var repository = SqliteKey.Open(path, null))
            {
                // The source folder is tests/RALROZA.Tests, so two folders up is the repository
                // root.
                string script = File.ReadAllText(Path.Combine(SourceFolder(), "..", "..", "001_Android", "Assets", "BrandingRepository.sql"));
                // sqlite3_exec returns 0, SQLITE_OK, only when the whole script runs without
                // error.
                Assert.Equal(0, SQLitePCL.raw.sqlite3_exec(repository.Handle, script));
                // Only the obrefen row is changed, which is the brand passed to ReaderApplication
                // below.
                repository.Execute("UPDATE AppBranding SET SiteUrl = ? WHERE DeviceType = ?", "http://127.0.0.1:1/", "obrefen");
            }
            return path;
        }

        private static string SourceFolder([System.Runtime.CompilerServices.CallerFilePath] string file = null) => Path.GetDirectoryName(file);

        [Fact]
        public void CommonFactoryResetsAConfigurationKeyedWithAnotherKey()
        {
            var app = new ReaderApplication(Platform.Android, new RoutingTests.TestPlatformFactory(), BuildBrandingRepository(), root, "obrefen", "4.0.11", "5410", 800, 600, false);
            Assert.Equal("http://127.0.0.1:1/", app.AppBranding.SiteUrl);
            Assert.Equal("obrefen", app.ActiveBrand.BrandKey);

            string dbPath = Path.Combine(app.AppBranding.RootPath, app.AppBranding.ConfigurationName);
            // A database written with a different key holds BookOpens 7, and a Library folder sits
            // beside it.
            new Configuration(dbPath, "an earlier device key", null, null, null, null)
                .AddOrUpdateConfigPairValue(ConfigPairType.BookOpens, 0, "7");
            Directory.CreateDirectory(Path.Combine(app.AppBranding.RootPath, "Library"));

            var configuration = app.CommonFactory.CreateConfiguration();

            // CreateConfiguration could not open the file with the app's key and started over.
            // BookOpens reads 0 instead of 7, and the Library folder is gone.
            Assert.Equal(0, app.GetBookOpens());
            Assert.False(Directory.Exists(Path.Combine(app.AppBranding.RootPath, "Library")));
            configuration.AddOrUpdateConfigPairValue(ConfigPairType.BookOpens, 0, "3");
            Assert.Equal(3, app.GetBookOpens());
            // After the reset the file belongs to the app's key, so the earlier key no longer
            // opens it.
            Assert.Throws<SQLite.SQLiteException>(() => new Configuration(dbPath, "an earlier device key", null, null, null, null));
        }

        [Fact]
        public void UsersAndPermissionsAreKeptForOfflineLogin()
        {
            var configuration = Open();
            var user = configuration.GetUser("ann", Guid.NewGuid(), Guid.NewGuid(), "secret-pw", true, false, true, "obrefen", device, false, false, "Ann");
            var publisher = Guid.NewGuid();
            configuration.InsertOrUpdateUserPermissions(user.Id, new[] { new PermissionComm { TableId = 5, ManageTips = true, PublisherRef = publisher } });

            // Reopened so that the checks below read what was stored, not state held by the
            // writing instance.
            configuration = Open();
            Assert.Equal("Ann", configuration.GetUserOffline("ann", "secret-pw", "obrefen", device, AuthMethodType.AuthRegularLogin).DisplayName);
            Assert.Null(configuration.GetUserOffline("ann", "wrong-pw", "obrefen", device, AuthMethodType.AuthRegularLogin));
            Assert.Single(configuration.GetRememberedUsers(device));
            Assert.True(Assert.Single(configuration.GetUserPermissions(user.Id, publisher)).ManageTips);
            // Permissions are filtered by publisher, so an unknown publisher gets none.
            Assert.Empty(configuration.GetUserPermissions(user.Id, Guid.NewGuid()));

            configuration.InvalidateUser(user.Id);
            // After InvalidateUser, the correct password no longer signs in offline.
            Assert.Null(configuration.GetUserOffline("ann", "secret-pw", "obrefen", device, AuthMethodType.AuthRegularLogin));
        }

        [Fact]
        public void AnnouncementsSyncedAreReadBackThroughThePresenter()
        {
            var configuration = Open();
            var publisher = Guid.NewGuid();
            var kept = new Announcement { TableId = 1, TableGuid = Guid.NewGuid(), Title = "kept", PublisherRef = publisher };
            // This announcement has no PublisherRef and is removed again at 385, so it does not
            // appear at 394.
            var rejected = new Announcement { TableId = 2, TableGuid = Guid.NewGuid(), Title = "rejected" };
            configuration.SaveAnnouncements(new IAnnouncement[] { kept, rejected });
            configuration.UpdateAnnouncementConfig(AnnouncementConfigKey.LastParsedDate, new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc).ToString("o"));
            configuration.RemoveRejectedAnnouncements(new IAnnouncement[] { rejected });
            configuration.SaveTags(new Dictionary<Guid, IEnumerable<ITag>> { [kept.TableGuid] = new ITag[] { new Tag { TableId = 3, AnnouncementId = 1, Value = "news" } } });
            var comments = new IAnnouncementComment[] { new AnnouncementComment { TableId = 4, AnnouncementId = 1, Content = "ok" }, new AnnouncementComment { TableId = 5, AnnouncementId = 1, CommentState = 2 } };
            configuration.SaveComments(comments);
            // The comment with CommentState 2 is removed, which leaves one comment for kept
            // (AnnouncementId 1, its TableId).
            configuration.RemoveRejectedComments(comments.Where(c => c.CommentState == 2));
            configuration.SaveScores(new Dictionary<Guid, int> { [kept.TableGuid] = 9 }, publisher);
            configuration.SaveAttachments(new IAnnouncementAttachment[] { new AnnouncementAttachment { TableId = 6, TableGuid = Guid.NewGuid(), AnnouncementId = 1, AttachmentData = new byte[] { 1, 2 } } }, kept.TableGuid);

            // The presenter gets its own fresh instance, so it reads everything back from disk.
            var presenter = new AnnouncementPresenter(Open(), null);
            var view = Assert.Single(presenter.GetAllAnnouncements(publisher));
            Assert.Equal("kept", view.Announcement.Title);
            Assert.Equal(9, view.Score);
            Assert.Equal("news", Assert.Single(view.Tags).Value);
            Assert.Equal(1, view.NumberOfComments);
            Assert.Equal(new byte[] { 1, 2 }, Assert.Single(presenter.GetAttachments(kept.TableGuid)).AttachmentData);
            // The sync time was stored as a round-trip "o" string and is compared after conversion
            // to UTC.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc), configuration.GetLastAnnouncementSync().ToUniversalTime());
            // Of the two announcements passed in, only one is to be notified.
            Assert.Single(presenter.GetAnnouncementsToNotify(new IAnnouncement[] { kept, rejected }));
            Assert.True(configuration.SubmitAnnouncementRating("uid", kept.TableGuid));
            // A second rating from the same uid for the same announcement is refused.
            Assert.False(configuration.SubmitAnnouncementRating("uid", kept.TableGuid));
        }

        [Fact]
        public void OnlyALicensedUnexpiredVersionCanBeAccessed()
        {
            var configuration = Open();
            var user = configuration.GetUser("ann", Guid.NewGuid(), Guid.NewGuid(), "secret-pw", false, false, true, "obrefen", device, false, false);
            // Initialize makes the user current before any access checks.
            configuration.Initialize(user);
            // With no VersionLicense row, version 10 is not licensed.
            Assert.Equal(AccessResult.NotLicensed, configuration.CanAccessVersion(10, root));
            Assert.False(configuration.VerifyTitleExpiry(10));

            // Opened directly with the same key to insert the license rows that CanAccessVersion
            // reads.
            using (var db = SqliteKey.Open(Path.Combine(root, "Configuration.db"), "key"))
            {
                var title = Guid.NewGuid();
                db.Insert(new VersionLicense { LocalVersionId = 10, UserId = user.Id, TitleRef = title });
                // A valid title license that belongs to another user id does not count.
                db.Insert(new TitleLicense { TitleRef = title, UserId = user.Id + 1, EndDate = DateTime.UtcNow.AddDays(1) });
                Assert.Equal(AccessResult.NotLicensed, configuration.CanAccessVersion(10, root));
                // The user's own license ended a day ago, so the result is Expired rather than
                // NotLicensed.
                db.Insert(new TitleLicense { TitleRef = title, UserId = user.Id, EndDate = DateTime.UtcNow.AddDays(-1) });
                Assert.Equal(AccessResult.Expired, configuration.CanAccessVersion(10, root));
                // EndDate is written as ticks and moved to tomorrow, which grants access once the
                // connection is closed.
                db.Execute("UPDATE TitleLicense SET EndDate = ? WHERE UserId = ?", DateTime.UtcNow.AddDays(1).Ticks, user.Id);
            }
            Assert.Equal(AccessResult.Granted, configuration.CanAccessVersion(10, root));
        }
    }
}
