/*
 * Protobuf request for a title's user forms within a session, carrying a server timestamp value
 * alongside the title reference.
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
    public class PutUserFormsDownload : IPutUserFormsDownload
    {
        public PutUserFormsDownload()
        {

        }
        /// <summary>
        /// Every field is set from an argument. After parameterless construction, ServerTimeStamp
        /// is DateTime.MinValue until it is assigned or deserialized.
        /// </summary>
        public PutUserFormsDownload(int protocol, Guid sessionRef, Guid titleRef, DateTime serverTimeStamp)
        {
            this.TitleRef = titleRef;
            this.ProtocolId = protocol;
            this.SessionRef = sessionRef;
            this.ServerTimeStamp = serverTimeStamp;
        }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public Guid TitleRef { get; set; }
        [ProtoMember(4)]
        public DateTime ServerTimeStamp { get; set; }
    }
}
