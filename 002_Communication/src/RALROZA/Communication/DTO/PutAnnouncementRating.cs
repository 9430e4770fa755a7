/*
 * Protobuf request that submits a short rating for an announcement identified by Guid, within a
 * session.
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
    public class PutAnnouncementRating : IPutAnnouncementRating
    {
        public PutAnnouncementRating()
        {

        }
        /// <summary>
        /// rating is passed before announcementRef but is field 3. No range is checked here, so any
        /// short value is sent as given.
        /// </summary>
        public PutAnnouncementRating(int protocol, Guid sessionRef, short rating, Guid announcementRef)
        {
            this.ProtocolId = protocol;
            this.SessionRef = sessionRef;
            this.AnnouncementRef = announcementRef;
            this.Rating = rating;
        }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public short Rating { get; set; }
        [ProtoMember(4)]
        public Guid AnnouncementRef { get; set; }
    }
}
