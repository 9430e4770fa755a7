using ProtoBuf;
using RALROZA.Common;

namespace RALROZA.Communication;

/// <summary>
/// The envelope of every reply: ReturnPackage holds the protobuf bytes of the typed response,
/// and SessionStatus is what the channel hands back as sessionInfo.
/// </summary>
[ProtoContract]
public class WireResponse
{
    [ProtoMember(1)] public StatCode StatID { get; set; }
    [ProtoMember(2)] public byte[] ReturnPackage { get; set; }
    [ProtoMember(3)] public UserSessionStatusValues SessionStatus { get; set; }
}
