/*
 * Holds the product part of a build manifest, read from JSON. Deserialize turns the text into a
 * ProductManifest that carries a list of products. Each product stores its conflict action,
 * content permissions and offline duration type as enums. Each of these enums is also exposed
 * through a string property, which converts both ways. Any unrecognised text maps to a fixed
 * default value.
 */
using RALROZA.Common;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace RALROZA.Communication.BuildManifestModels;

[JsonSerializable(typeof(ProductManifest))]
public class ProductManifest
{

    /// <summary>
    /// Names in the JSON match properties regardless of case, so "products" fills Products. A new
    /// options object is built on every call.
    /// </summary>
    public static ProductManifest Deserialize(string jsonData)
    {
        return JsonSerializer.Deserialize<ProductManifest>(jsonData, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
    }

    /// <summary>
    /// Starts empty, so JSON that lacks this key leaves an empty list and not null.
    /// </summary>
    public List<ProductManifestProduct> Products { get; set; } = new List<ProductManifestProduct>();
}

[JsonSerializable(typeof(ProductManifestProduct))]
public class ProductManifestProduct
{
    public Guid ProductRef { get; set; } = Guid.Empty;

    public Guid PublisherRef { get; set; } = Guid.Empty;

    /// <summary>
    /// UtcNow is read when the object is constructed, so JSON that omits StartDate gets the moment
    /// of reading. A missing EndDate becomes DateTime.MaxValue.
    /// </summary>
    public DateTime StartDate { get; set; } = DateTime.UtcNow;
    public DateTime EndDate { get; set; } = DateTime.MaxValue;

    public bool AccessAfterExpiration { get; set; }

    /// <summary>
    /// These defaults of 1 and 100 stay when the JSON omits the values.
    /// </summary>
    public int OfflineAccessDuration { get; set; } = 1;
    public int OfflineLogins { get; set; } = 100;

    /// <summary>
    /// The setter parses the enum name case-sensitively. It falls back to doNothing on null or
    /// unknown text. A numeric string such as "3" parses to that number even if no member has it.
    /// </summary>
    public string OnProductConflict { 
        get {return OnProductConflictEnum.ToString();}
        set 
        {
            bool success = Enum.TryParse(value, out ConflictAction result);
            OnProductConflictEnum = (success) ? result : ConflictAction.doNothing;
        }
    }
    
    
    /// <summary>
    /// The getter returns "None" for any enum value other than the three listed.
    /// </summary>
    public string ContentPermissions
    {
        get
        {
            switch (ContentPermissionsEnum)
            {
                case Common.SubscriptionContentPermissions.AllowAll: return "All";
                case Common.SubscriptionContentPermissions.AllowCopy: return "Copy";
                case Common.SubscriptionContentPermissions.AllowPrint: return "Print";
                default: return "None";
            };
        }
        set
        {
            // Any other word, null included, selects AllowAll.
            switch (value)
            {
                case "All": ContentPermissionsEnum = Common.SubscriptionContentPermissions.AllowAll; break;
                case "Copy": ContentPermissionsEnum = Common.SubscriptionContentPermissions.AllowCopy; break;
                case "Print": ContentPermissionsEnum = Common.SubscriptionContentPermissions.AllowPrint; break;
                default: ContentPermissionsEnum = Common.SubscriptionContentPermissions.AllowAll; break;
            }
        }
    }

    public ConflictAction OnProductConflictEnum { get; set; }

	public SubscriptionContentPermissions ContentPermissionsEnum { get; set; }

    /// <summary>
    /// Works like OnProductConflict, but its fallback on text that fails to parse is Years.
    /// </summary>
    public string OfflineAccessDurationType { 
        get {
            return OfflineAccessDurationTypeEnum.ToString();
        }
        set {
            bool success = Enum.TryParse(value, out DurationType result);
            OfflineAccessDurationTypeEnum = (success) ? result : DurationType.Years;
        }
    }

    /// <summary>
    /// JsonIgnore keeps this enum out of the JSON, so the duration type is read and written only
    /// through its string form.
    /// </summary>
    [JsonIgnore]
    public DurationType OfflineAccessDurationTypeEnum { get; set; } = DurationType.Years;
    public string MasterCode { get; set; } = String.Empty;

    public string ProductCode {get;set;} = String.Empty;

    public string Name {get;set;} = String.Empty;

    public string Description {get;set;} = String.Empty;

    public bool AvailableForSale {get;set;} = true;

    public string Thumbnail {get;set;} = String.Empty;

    public List<Guid> Titles { get; set; } = new List<Guid>();

}
