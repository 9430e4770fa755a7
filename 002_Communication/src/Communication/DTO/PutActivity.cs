/*
 * A protobuf message that sends a batch of title activity records for a protocol and session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model;

namespace Communication.DTO;

[ProtoContract]
public class PutActivity : IPutActivity
{
    public PutActivity() { }

    public PutActivity(int protocolId, Guid sessionRef, IEnumerable<ITitleActivity> activity)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        Activity = activity;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    /// <summary>
    /// The setter keeps only TitleActivity instances, so items of any other ITitleActivity type are
    /// dropped without notice. A null activity passed to the constructor leaves the backing list
    /// null.
    /// </summary>
    public IEnumerable<ITitleActivity> Activity
    {
        get => _Activity;
        set => _Activity = value?.OfType<TitleActivity>().ToList();
    }
    [ProtoMember(3)] public List<TitleActivity> _Activity { get; set; } = new List<TitleActivity>();
}
