/*
 * One user's submission against a form definition, as a protobuf message. It holds row keys, the
 * user and optional version, approver and segment ids, dates, a state, the submission text, a deep
 * link and a breadcrumb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using Common.Announcement;
using Common.StoreFront;
using Common.Utility;

namespace RALROZA.Model;

[ProtoContract]
public class UserFormSubmission : IUserFormSubmission
{
    [ProtoMember(1)] public Int64 TableId { get; set; }
    [ProtoMember(2)] public Guid TableGuid { get; set; }
    [ProtoMember(3)] public Int64 UserId { get; set; }
    /// <summary>
    /// The nullable ids and dates let an unset value stay null rather than zero.
    /// </summary>
    [ProtoMember(4)] public Int64? VersionId { get; set; }
    [ProtoMember(5)] public Int64? ApproverUserId { get; set; }
    [ProtoMember(6)] public Int64? SegmentId { get; set; }
    [ProtoMember(7)] public bool? UserReadReceiptNeeded { get; set; }
    [ProtoMember(8)] public DateTime? CreationDate { get; set; }
    [ProtoMember(9)] public DateTime? LastModificationDate { get; set; }
    [ProtoMember(10)] public Int64? LastModificationUserId { get; set; }
    /// <summary>
    /// The state is a raw short; nothing here converts it to an enum, unlike FormType on the
    /// definition.
    /// </summary>
    [ProtoMember(11)] public Int16 SubmissionState { get; set; }
    [ProtoMember(12)] public string Submission { get; set; }
    [ProtoMember(13)] public Int64 UserFormDefinitionId { get; set; }
    [ProtoMember(14)] public string DeepLink { get; set; }
    [ProtoMember(15)] public string BreadCrumb { get; set; }
}
