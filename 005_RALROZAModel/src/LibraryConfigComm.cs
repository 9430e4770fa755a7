/*
 * Holds one library's configuration as a record that protobuf-net serializes by the numbered
 * ProtoMember tags and SQLite stores as a table row keyed by TableId. Most members are plain
 * settings: limits, keys and store addresses, login and sign-in switches, image bytes and theme
 * text. The localized texts hang off LibraryInternationalizations, which neither serializer
 * touches, so they must be loaded and sent separately. The two methods satisfy ILibraryConfig
 * without any logic of their own.
 */
using Common.Communication;
using ProtoBuf;
using SQLite;
using System;
using System.Collections.Generic;

namespace RALROZA.Model;

[ProtoContract]
public class LibraryConfigComm : ILibraryConfig
{
    /// <summary>
    /// Tag numbers identify fields on the wire, so changing or reusing one breaks the reading of
    /// messages and caches written with the old numbering; the highest tag in use here is 35.
    /// </summary>
    [ProtoMember(1), Preserve]
    [PrimaryKey]
    public long TableId { get; set; }

    [ProtoMember(2), Preserve]
    public long PublisherId { get; set; }

    [ProtoMember(3), Preserve]
    public int PrintMaxWordCount { get; set; }
    [ProtoMember(4), Preserve]
    public int CopyMaxWordCountDaily { get; set; }

    [ProtoMember(5), Preserve]
    public string BrandKey { get; set; }
    [ProtoMember(6), Preserve]
    public string Version { get; set; }
    [ProtoMember(7), Preserve]
    public string ProductIdPrefix { get; set; }
    [ProtoMember(8), Preserve]
    public string StripePublicKey { get; set; }
    [ProtoMember(9), Preserve]
    public string StripePublicKeyTest { get; set; }
    [ProtoMember(10), Preserve]
    public string StripeStoreUrl { get; set; }
    [ProtoMember(11), Preserve]
    public string StripeStoreUrlTest { get; set; }
    [ProtoMember(12), Preserve]
    public bool HideRegistrationLink { get; set; }
    [ProtoMember(13), Preserve]
    public bool IsIapenabled { get; set; }
    [ProtoMember(14), Preserve]
    public bool IsAnonymousEnabled { get; set; }
    /// <summary>
    /// If true, login is filled with e-mail and password. If false, login and password fields.
    /// </summary>
    [ProtoMember(15), Preserve]
    public bool IsLoginEmailBased { get; set; }

    [ProtoMember(16), Preserve]
    public bool IsServerUrlOverrideable { get; set; }
    [ProtoMember(17), Preserve]
    public bool AnonymousRequiresToken { get; set; }
    [ProtoMember(18), Preserve]
    public bool IsRememberMeAllowed { get; set; }

    [ProtoMember(19), Preserve]
    public int AuthorizationId { get; set; }
    [ProtoMember(20), Preserve]
    public int AuthorizationMethod { get; set; }
    [ProtoMember(21), Preserve]
    public string Urlprefix { get; set; }
    [ProtoMember(22), Preserve]
    public DateTime LastModified { get; set; }
    /// <summary>
    /// Each image travels as raw bytes inside every serialized configuration and row, so a large
    /// image makes each of them that much bigger.
    /// </summary>
    [ProtoMember(23), Preserve]
    public byte[] LoginLogo { get; set; }
    [ProtoMember(24), Preserve]
    public byte[] DefaultBookSplash { get; set; }
    [ProtoMember(25), Preserve]
    public byte[] LibraryIcon { get; set; }

    [ProtoMember(26), Preserve]
    public string Theme { get; set; }

    [ProtoMember(27), Preserve]
    public string BuiltInLinkingOverride { get; set; }
    [ProtoMember(28), Preserve]
    public string BuiltInServerOverride { get; set; }
    [ProtoMember(29), Preserve]
    public string MicrosoftTenantOverride { get; set; }

    [ProtoMember(30), Preserve]
    public bool IsMicrosoftSsoEnabled { get; set; }

    /// <summary>
    /// When false, the section showing available titles will not be displayed. When true, it will.
    /// </summary>
    [ProtoMember(31), Preserve]
    public bool AvailableTitlesSectionDisabled { get; set; }


    /// <summary>
    /// When false, the list of titles within the library will be shown expanded by default. When true, default collapsed state.
    /// </summary>
    [ProtoMember(32),Preserve]
    public bool AvailableTitlesSectionDefaultsCollapsed { get; set; }
    
    [ProtoMember(33), Preserve]
    public Guid PublisherRef { get; set; }

    [ProtoMember(34), Preserve]
    public int Position { get; set; }

    [ProtoMember(35), Preserve]
    public bool UserTitlesEnabled { get; set; }

    /// <summary>
    /// Returns the stored PublisherRef unchanged; an unset reference reads as Guid.Empty.
    /// </summary>
    public Guid GetPublisherRef()
    {
        return PublisherRef;
    }

    /// <summary>
    /// SQLite ignores this property and it has no ProtoMember tag, so the collection is neither
    /// stored in the row nor serialized; a loaded or deserialized instance has it null until it is
    /// filled separately.
    /// </summary>
    [Ignore]
    public ICollection<ILibraryInternationalization> LibraryInternationalizations { get; set; }

    /// <summary>
    /// Returns Guid.Empty for every target, so callers get no default publisher from this type.
    /// </summary>
    public Guid GetDefaultPublisher(RALROZA.Common.SettingsTarget target) => Guid.Empty;
}
