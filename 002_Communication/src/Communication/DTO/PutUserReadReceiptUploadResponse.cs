/*
 * Reply to a read-receipt upload, holding a status code, the session reference, the protocol id
 * and a notification value under tags 1 to 4.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO;

[ProtoContract]
public class PutUserReadReceiptUploadResponse : IPutUserReadReceiptUploadResponse
{
    /// <summary>
    /// Parameter order puts the protocol id before the session reference, while the tags put
    /// SessionRef at 2 and ProtocolId at 3. Only the tags decide the wire layout.
    /// </summary>
    public PutUserReadReceiptUploadResponse (StatusCode status, int protocolId, Guid sessionRef, long notification)
    {
        Status       = status;
        SessionRef   = sessionRef;
        ProtocolId   = protocolId;
        Notification = notification;
    }
    public PutUserReadReceiptUploadResponse (){    }

    [ProtoMember(1)] public StatusCode Status { get; set; }

    [ProtoMember(2)] public Guid SessionRef { get; set; }
    [ProtoMember(3)] public int ProtocolId { get; set; }
    [ProtoMember(4)] public long Notification { get; set; }
}
