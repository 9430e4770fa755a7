/*
 * Protobuf request that asks for the attachments of one user form submission under a title, within
 * a session.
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
    public class PutUserFormAttachmentDownload : IPutUserFormAttachmentDownload
    {
        public PutUserFormAttachmentDownload()
        {

        }
        /// <summary>
        /// userFormSubmission is stored as UserFormSubmissionRef. TitleRef is set first, though the
        /// field numbering puts it third and the assignment order has no effect.
        /// </summary>
        public PutUserFormAttachmentDownload(int protocol, Guid sessionRef, Guid titleRef, Guid userFormSubmission)
        {
            this.TitleRef = titleRef;
            this.ProtocolId = protocol;
            this.SessionRef = sessionRef;
            this.UserFormSubmissionRef = userFormSubmission;
        }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public Guid TitleRef { get; set; }
        [ProtoMember(4)]
        public Guid UserFormSubmissionRef { get; set; }
    }
}
