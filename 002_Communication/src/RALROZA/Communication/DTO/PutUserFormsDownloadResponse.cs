/*
 * Protobuf response to a user forms download that carries status, session, protocol id, a
 * notification value and three lists: submissions, form definitions and rejections. Each list is
 * serialized as a concrete list in a numbered backing property, and an interface-typed property
 * wraps it.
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
    public class PutUserFormsDownloadResponse : IPutUserFormsDownloadResponse
    {
        public PutUserFormsDownloadResponse() { }
        /// <summary>
        /// Parameters come as submissions, definitions, rejections, matching fields 5, 6 and 7. The
        /// assignments run in another order, which does no harm because each property writes only
        /// its own list.
        /// </summary>
        public PutUserFormsDownloadResponse(StatusCode status, int protocolId, Guid sessionRef, long notification, IEnumerable<IUserFormSubmission>? submissions, IEnumerable<IUserFormDefinition>? definitions, IEnumerable<IUserFormSubmission>? rejections)
        {
            this.Status = status;
            this.SessionRef = sessionRef;
            this.ProtocolId = protocolId;
            this.Notification = notification;
            this.Submissions = submissions;
            this.Rejections = rejections;
            this.Definitions = definitions;
        }
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        [ProtoMember(3)]
        public int ProtocolId { get; set; }
        [ProtoMember(4)]
        public long Notification { get; set; }
        [ProtoMember(5)]
        public List<UserFormSubmission>? _Submissions { get; set; }
        [ProtoMember(6)]
        public List<UserFormDefinition>? _Definitions { get; set; }
        [ProtoMember(7)]
        public List<UserFormSubmission>? _Rejections { get; set; }
        public IEnumerable<IUserFormSubmission>? Submissions { get =>  _Submissions?.OfType< IUserFormSubmission>() ?? null; set { this._Submissions = value == null ? new List<UserFormSubmission>() : value.ToList().OfType<UserFormSubmission>().ToList(); } }
        /// <summary>
        /// Rejections share the UserFormSubmission type with Submissions but use field 7, so the
        /// two lists stay separate on the wire. As in the other setters, null stores an empty list.
        /// </summary>
        public IEnumerable<IUserFormSubmission>? Rejections { get => _Rejections?.OfType<IUserFormSubmission>() ?? null; set { this._Rejections = value == null ? new List<UserFormSubmission>() : value.ToList().OfType<UserFormSubmission>().ToList(); } }
        public IEnumerable<IUserFormDefinition>? Definitions { get =>  _Definitions?.OfType<IUserFormDefinition>() ?? null; set { this._Definitions = value == null ? new List<UserFormDefinition>() : value.ToList().OfType<UserFormDefinition>().ToList(); } }
    }
}
