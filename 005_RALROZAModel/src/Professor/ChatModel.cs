/*
 * A chat model entry as a protobuf message. It holds numeric and Guid row keys, a string id and
 * name, an optional creation date and an active flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Common.Professor;

namespace RALROZA.Model.Professor;

[ProtoContract]
public class ChatModel : IChatModel
{
    [ProtoMember(1)] public long TableId { get; set; }
    [ProtoMember(2)] public Guid TableGuid { get; set; }
    [ProtoMember(3)] public string Id { get; set; }
    [ProtoMember(4)] public string Name { get; set; }
    [ProtoMember(5)] public DateTime? CreationDate { get; set; }
    [ProtoMember(6)] public bool IsActive { get; set; }
}
