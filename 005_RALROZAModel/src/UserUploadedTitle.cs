/*
 * A book uploaded by one user, as a protobuf message. It holds row keys, user and title ids, an
 * upload state as a raw short, modification and creation dates, and the book's name.
 * SubscribedPublisherInfo lists these in UserUploadedTitleInfos.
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
public class UserUploadedTitle : IUserUploadedTitle
{
    [ProtoMember(1)] public Int64 TableId { get; set; }
    [ProtoMember(2)] public Guid TableGuid { get; set; }
    [ProtoMember(3)] public Int64 UserId { get; set; }
    [ProtoMember(4)] public Int64 TitleId { get; set; }
    [ProtoMember(5)] public Int16 UploadState { get; set; }
    [ProtoMember(6)] public DateTime LastModified { get; set; }
    [ProtoMember(7)] public DateTime CreationDate { get; set; }
    [ProtoMember(8)] public string BookName { get; set; }
}
