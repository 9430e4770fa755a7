/*
 * Protobuf request that marks an announcement, named by Guid, as read within a session.
 */
using RALROZA.Common;
using Common.Communication;
using Common.Utility;
using RALROZA.Model;
using ProtoBuf;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Communication.DTO
{
    [ProtoContract]
    public class PutAnnouncementReadReceiptUpload : IPutAnnouncementReadReceiptUpload
    {
        public PutAnnouncementReadReceiptUpload()
        {

        }
        /// <summary>
        /// Fills all three fields. Unlike the comment and rating requests, it carries nothing
        /// beyond the announcement reference.
        /// </summary>
        public PutAnnouncementReadReceiptUpload(int protocol, Guid sessionRef, Guid announcementRef)
        {
            this.ProtocolId = protocol;
            this.SessionRef = sessionRef;
            this.AnnouncementRef = announcementRef;
        }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public Guid AnnouncementRef { get; set; }
    }
}
