/*
 * Protobuf response to an attachment upload with status, session reference, protocol id and a
 * notification value, but no attachment data.
 */
using RALROZA.Common;
using Common.Utility;
using RALROZA.Model;
using ProtoBuf;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public class PutUserFormAttachmentUploadResponse : IPutUserFormAttachmentUploadResponse
    {
        public PutUserFormAttachmentUploadResponse() { }
        /// <summary>
        /// Uses the same field layout as the announcement responses. The parameterless constructor
        /// leaves every field at its type default.
        /// </summary>
        public PutUserFormAttachmentUploadResponse(StatusCode status, int protocolId, Guid sessionRef, long notification)
        {
            this.Status = status;
            this.SessionRef = sessionRef;
            this.ProtocolId = protocolId;
            this.Notification = notification;
        }
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public int ProtocolId { get; set; }
        [ProtoMember(4)]
        public long Notification { get; set; }
    }
}
