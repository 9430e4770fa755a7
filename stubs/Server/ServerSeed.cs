// Stands in for the remote server's database: the shape of seed.json, read once at start.
using System.Text.Json;
using Models;
using RALROZA.Model;
using RALROZA.Model.Professor;

namespace Server;

public class ServerSeed
{
    public class Publisher
    {
        public long Id { get; set; }
        public Guid Ref { get; set; }
        public string Name { get; set; }
        public LibraryConfigComm LibraryConfig { get; set; }
        public List<AboutInfoComm> About { get; set; } = new();
    }

    public class Account
    {
        public long UserId { get; set; }
        public Guid UserRef { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SsoToken { get; set; }
        public string Hash { get; set; }
        public int Balance { get; set; }
        public int TitleSlots { get; set; }
        public int SavvyQueries { get; set; }
        public List<PermissionComm> Permissions { get; set; } = new();
    }

    public class Version
    {
        public Guid VersionRef { get; set; }
        public long ListingId { get; set; }
        public string Title { get; set; }
        public string File { get; set; }
        /// <summary>Sent with the version as VersionInfo.MetaData, in RowSerializer's VersionMeta form.</summary>
        public VersionMeta Meta { get; set; }
    }

    public class AffiliateCode
    {
        public long Id { get; set; }
        public string Code { get; set; }
        public long PublisherId { get; set; }
        public int ReductionAmount { get; set; }
        public int ReductionType { get; set; }
    }

    public List<Publisher> Publishers { get; set; } = new();
    public List<StoreListing> Listings { get; set; } = new();
    public List<StoreListingTermLength> Terms { get; set; } = new();
    public List<ProductDefinition> Products { get; set; } = new();
    public List<Version> Versions { get; set; } = new();
    public List<CreditPack> CreditPacks { get; set; } = new();
    public List<AffiliateCode> AffiliateCodes { get; set; } = new();
    public List<ChatModel> ChatModels { get; set; } = new();
    public Account User { get; set; }
    public List<Announcement> Announcements { get; set; } = new();
    public List<AnnouncementAttachment> AnnouncementAttachments { get; set; } = new();
    public int TitleSlotPrice { get; set; }
    public int SavvyQueryPrice { get; set; }

    public static ServerSeed Load(string path)
    {
        return JsonSerializer.Deserialize<ServerSeed>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
    }
}
