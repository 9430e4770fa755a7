/*
 * A protobuf message that uploads log text for a session and publisher, with a flag saying whether
 * it is a fatal crash report.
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
public class PutLog : IPutLog
{
    public PutLog() { }

    public PutLog(int protocolId, Guid sessionRef, string logBody, Guid publisherRef, Boolean isFatalCrash)
    {
        ProtocolId = protocolId;
        SessionRef = sessionRef;
        LogBody = logBody;
        PublisherRef = publisherRef;
        IsFatalCrash = isFatalCrash;
    }

    [ProtoMember(1)] public int ProtocolId { get; set; }
    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public string LogBody { get; set; }
    [ProtoMember(4)] public Guid PublisherRef { get; set; }
    /// <summary>
    /// The flag is false unless it is set, because a bool defaults to false under the parameterless
    /// constructor.
    /// </summary>
    [ProtoMember(5)] public Boolean IsFatalCrash { get; set; }
}
