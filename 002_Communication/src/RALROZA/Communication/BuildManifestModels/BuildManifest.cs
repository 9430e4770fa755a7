/*
 * Defines the data shapes for two JSON manifests: a publication manifest describing one title
 * version, and a store listing manifest holding listings that each carry priced terms. Conflict
 * and finish actions travel as text and are parsed into enums through paired properties.
 * Unrecognised text falls back to the enum's zero member. StoreListingManifest.Deserialize reads
 * store manifests.
 */
using RALROZA.Communication;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace RALROZA.Communication.BuildManifestModels
{
    #region Publication Manifest

    [JsonSerializable(typeof(PublicationManifestPublication))]
    public class PublicationManifestPublication
    {        
        /// <summary>
        /// These hold the parsed values behind the string properties below. JsonIgnore keeps them
        /// out of the JSON, so only the text form is read and written.
        /// </summary>
        [JsonIgnore] public ConflictAction OnTitleConflictEnum { get; set; }
        [JsonIgnore] public ConflictAction OnVersionConflictEnum { get; set; }
        [JsonIgnore] public OnFinishState OnVersionFinishedStateEnum { get; set; }
        public string OnVersionFinishedState 
        { 
            get { return this.OnVersionFinishedStateEnum.ToString(); }
            set
            {
                OnFinishState result;
                // Enum.TryParse is case-sensitive here and also accepts numeric text: "Review"
                // gives Review, while "review", an empty string or null leaves Inactive, the zero
                // member.
                this.OnVersionFinishedStateEnum = Enum.TryParse<OnFinishState>(value, out result) ? result : default;
            }
        }
        public string OnTitleConflict 
        { 
            get { return this.OnTitleConflictEnum.ToString(); }
            set
            {
                ConflictAction result;
                // Text that fails to parse becomes Skip, the zero member of ConflictAction.
                this.OnTitleConflictEnum = Enum.TryParse<ConflictAction>(value, out result) ? result : default;
            }
        }
        public string OnVersionConflict 
        { 
            get { return this.OnVersionConflictEnum.ToString(); }
            set
            {
                ConflictAction result;
                this.OnVersionConflictEnum = Enum.TryParse<ConflictAction>(value, out result) ? result : default;
            }
        }
        public string BookFile { get; set; } = string.Empty;
        public Guid TitleRef { get; set; } = Guid.Empty;
        public Guid PublisherRef { get; set; } = Guid.Empty;
        /// <summary>
        /// As a public field rather than a property, this is skipped by System.Text.Json unless
        /// IncludeFields is enabled.
        /// </summary>
        public DateTime TitleExpirationDate = DateTime.MaxValue;
        public string TitleName { get; set; } = string.Empty;
        public Guid PublicationPackRef { get; set; } = Guid.Empty;
        public Guid VersionRef { get; set; } = Guid.Empty;
        public string VersionName { get; set; } = string.Empty;
        /// <summary>
        /// The default is taken when the object is built, so a manifest that omits this value gets
        /// the moment it was deserialized.
        /// </summary>
        public DateTime VersionEffectiveStart { get; set; } = DateTime.UtcNow;
        public DateTime VersionEffectiveEnd { get; set; } = DateTime.MaxValue;
        public PublicationManifestVersionMeta VersionMeta { get; set; } = new PublicationManifestVersionMeta();

    }

    
    #endregion

    #region Store Manifest

    [JsonSerializable(typeof(StoreListingManifest))]
    public class StoreListingManifest
    {                
        public List<StoreListingManifestStoreListing> StoreListings { get; set; } = new List<StoreListingManifestStoreListing>();

        public static StoreListingManifest Deserialize(string jsonData)
        {
            
            // Property names match regardless of case. A JSON literal null returns null, and
            // malformed JSON makes JsonSerializer throw.
            var output = JsonSerializer.Deserialize<StoreListingManifest>(jsonData, new JsonSerializerOptions {PropertyNameCaseInsensitive = true });
            return output;
        }

    }

    [JsonSerializable(typeof(StoreListingManifestStoreListing))]
    public class StoreListingManifestStoreListing
    {
        /// <summary>
        /// This enum is not JsonIgnore'd, so it is serialized as a number beside its string form.
        /// When reading, both write the same value, and whichever appears later in the JSON wins.
        /// </summary>
        public ConflictAction OnStoreListingConflictEnum { get; set; }
                
        public string OnStoreListingConflict 
        { 
            get { return this.OnStoreListingConflictEnum.ToString(); }
            set
            {
                ConflictAction result;
                this.OnStoreListingConflictEnum = Enum.TryParse<ConflictAction>(value, out result) ? result : default;
            }
        }
        public Guid StoreListingRef { get; set; } = Guid.Empty;
        public Guid PublisherRef { get; set; } = Guid.Empty;
        public Guid ProductRef { get; set; } = Guid.Empty;        
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public DateTime StartDate { get; set; } = DateTime.UtcNow;
        public DateTime EndDate { get; set; } = DateTime.MaxValue;
        public bool IsActive { get; set; } = true;
        public List<string> Tags { get; set; } = new List<string>();
        public List<StoreListingManifestTermLength> StoreListingTerms { get; set; } = new List<StoreListingManifestTermLength>();                

    }

    [JsonSerializable(typeof(StoreListingManifestTermLength))]
    public class StoreListingManifestTermLength
    {
        public int Price { get; set; }
        public int TermLength { get; set; }
        public bool IsActive { get; set; } = true;
        
    }

    #endregion
    
    public enum ConflictAction
    {
          Skip,
          Overwrite,
          New,
          /// <summary>
          /// An alias sharing Skip's value 0, so parsing either name gives the same action.
          /// </summary>
          doNothing = Skip
    }

    public enum OnFinishState
    {
        Inactive,
        Review,
    }
}
