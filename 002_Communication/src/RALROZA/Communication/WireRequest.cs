using ProtoBuf;
using RALROZA.Common;

namespace RALROZA.Communication;

/// <summary>
/// The envelope of every request: the server reads it first and dispatches on RequestType;
/// RequestPackage holds the protobuf bytes of the typed request.
/// </summary>
[ProtoContract]
public class WireRequest
{
    [ProtoMember(1)] public WireCommunicationType RequestType { get; set; }
    [ProtoMember(2)] public int ProtocolId { get; set; }
    [ProtoMember(3)] public byte[] RequestPackage { get; set; }
}
