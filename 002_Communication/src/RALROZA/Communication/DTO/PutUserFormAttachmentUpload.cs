/*
 * Protobuf request that uploads attachments for one user form submission under a title, in a
 * session. Attachments are sent from the concrete list _Attachments, field 4, while Attachments
 * offers the interface view.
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
    public class PutUserFormAttachmentUpload : IPutUserFormAttachmentUpload
    {
        public PutUserFormAttachmentUpload()
        {

        }
        /// <summary>
        /// The argument order differs from the field order: titleRef comes last and is field 5,
        /// declared after the Attachments wrapper.
        /// </summary>
        public PutUserFormAttachmentUpload(int protocol, Guid sessionRef, Guid userFormSubmissionRef,IEnumerable<IUserFormSubmissionAttachment> attachments, Guid titleRef)
        {
            this.ProtocolId = protocol;
            this.SessionRef = sessionRef;
            this.Attachments = attachments;
            this.UserFormSubmissionRef = userFormSubmissionRef;
            this.TitleRef = titleRef;
        }
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public Guid UserFormSubmissionRef { get; set; }
        [ProtoMember(4)]
        public List<UserFormSubmissionAttachment>? _Attachments { get; set; }
        /// <summary>
        /// Follows the same rules as the download response: null becomes an empty list, and only
        /// UserFormSubmissionAttachment items are kept.
        /// </summary>
        public IEnumerable<IUserFormSubmissionAttachment>? Attachments { get => _Attachments?.OfType<IUserFormSubmissionAttachment>() ?? null; set => _Attachments = value == null ? new List<UserFormSubmissionAttachment>() : value.ToList().OfType<UserFormSubmissionAttachment>().ToList(); }
        [ProtoMember(5)]
        public Guid TitleRef { get; set; }
    }
}
