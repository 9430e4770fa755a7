/*
 * Terminal request for a read-receipt upload that names one form submission and one title by Guid,
 * alongside the protocol id and the session reference.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO;

[ProtoContract]
public class PutUserReadReceiptUpload : IPutUserReadReceiptUpload, ITerminalRequest
{
    public PutUserReadReceiptUpload (){ }



    /// <summary>
    /// Argument order is protocol, session, submission, title. The last three are all Guids, so
    /// swapping any two of them still compiles.
    /// </summary>
    public PutUserReadReceiptUpload (int protocol, Guid sessionRef, Guid userFormSubmissionRef, Guid titleRef)
    {
        ProtocolId   = protocol;
        SessionRef   =  sessionRef;
        UserFormSubmissionRef = userFormSubmissionRef;
        TitleRef      = titleRef;
    }
    [ProtoMember(1)] public int   ProtocolId { get; set; }
    [ProtoMember(2)] public Guid  SessionRef { get; set; }
    [ProtoMember(3)] public Guid  UserFormSubmissionRef { get; set; }
    [ProtoMember(4)] public Guid   TitleRef { get; set; }
}
