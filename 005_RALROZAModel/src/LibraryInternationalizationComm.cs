/*
 * Holds one language's texts and links for a library as a protobuf-net message and a SQLite row
 * keyed by TableId. Language is a plain int and LibraryConfigId a plain long; nothing in this type
 * checks either value or ties it to a configuration.
 */
using Common.Communication;
using ProtoBuf;
using SQLite;
using System.Collections.Generic;

namespace RALROZA.Model;

[ProtoContract]
public class LibraryInternationalizationComm : ILibraryInternationalization
{
    [ProtoMember(1)]
    [PrimaryKey]
    public long TableId { get; set; }
    [ProtoMember(2), Preserve]
    public long LibraryConfigId { get; set; }
    [ProtoMember(3), Preserve]
    public int Language { get; set; }
    [ProtoMember(4), Preserve]
    public string Name { get; set; }
    [ProtoMember(5), Preserve]
    public string ResetPasswordUrl { get; set; }
    [ProtoMember(6), Preserve]
    public string RegistrationUrl { get; set; }
    [ProtoMember(7), Preserve]
    public string AccountNotActiveMessage { get; set; }
    [ProtoMember(8), Preserve]
    public string LoginCustomPlaceholder { get; set; }
    [ProtoMember(9), Preserve]
    public string LibraryNoTitlesMessage { get; set; }
    [ProtoMember(10), Preserve]
    public string LicenseAgreementLink { get; set; }
    [ProtoMember(11), Preserve]
    public string PrivacyPolicyLink { get; set; }
    [ProtoMember(12), Preserve]
    public string LoginFlavourText { get; set; }
    /// <summary>
    /// Neither stored nor serialized, so it is null after loading until filled separately.
    /// </summary>
    [Ignore]
    public ICollection<IAboutInfo> AboutInfos { get; set; }
}
