/*
 * One version of a subscribed title: its Guid, a status as a raw short, and an opaque metadata
 * byte array, serialized as protobuf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using Common.Announcement;
using Common.StoreFront;
using Common.Utility;

namespace RALROZA.Model;

[ProtoContract]
public class VersionInfo : IVersionInfo
{
    [ProtoMember(1)] public Guid VersionRef { get; set; }
    [ProtoMember(2)] public Int16 VersionStatus { get; set; }
    [ProtoMember(3)] public byte[] MetaData { get; set; }
}
