/*
 * Reply to a form upload, carrying a status code, the protocol id, the session reference and a
 * notification value, which protobuf-net writes under tags 1 to 4.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO;

[ProtoContract]
public class PutUserFormsUploadResponse : IPutUserFormsUploadResponse
{
    
    /// <summary>
    /// Gives protobuf-net a parameterless constructor to build instances with before it fills the
    /// tagged properties.
    /// </summary>
    public PutUserFormsUploadResponse(){}
    public PutUserFormsUploadResponse (StatusCode status, int protocolId, Guid sessionRef, long notification)
    {
        Status    = status;
        SessionRef = sessionRef;
        ProtocolId = protocolId;
        Notification= notification;
    }
    [ProtoMember(1)] public StatusCode Status { get; set; }
    [ProtoMember(2)] public Guid       SessionRef { get; set; }
    [ProtoMember(3)]public int            ProtocolId { get; set; }
    [ProtoMember(4)] public long Notification { get; set; }
}
