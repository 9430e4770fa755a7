/*
 * A publisher and its subscribed titles as a protobuf message. It holds the publisher's Guid and
 * name, its titles, the user-uploaded titles with their upload details, and a total count.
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
public class SubscribedPublisherInfo : ISubscribedPublisherInfo
{
    [ProtoMember(1)] public Guid PublisherRef { get; set; }
    [ProtoMember(2)] public string Name { get; set; }
    /// <summary>
    /// Each interface-typed setter filters with OfType to its concrete type, dropping other
    /// implementations without error, and stores null when given null. Only the backing lists are
    /// serialized.
    /// </summary>
    public IEnumerable<ISubscribedInfo> Titles
    {
        get => _Titles;
        set => _Titles = value?.OfType<SubscribedInfo>().ToList();
    }
    [ProtoMember(3)] public List<SubscribedInfo> _Titles { get; set; } = new List<SubscribedInfo>();
    public IEnumerable<ISubscribedInfo> UserUploadedTitles
    {
        get => _UserUploadedTitles;
        set => _UserUploadedTitles = value?.OfType<SubscribedInfo>().ToList();
    }
    [ProtoMember(4)] public List<SubscribedInfo> _UserUploadedTitles { get; set; } = new List<SubscribedInfo>();
    public IEnumerable<IUserUploadedTitle> UserUploadedTitleInfos
    {
        get => _UserUploadedTitleInfos;
        set => _UserUploadedTitleInfos = value?.OfType<UserUploadedTitle>().ToList();
    }
    [ProtoMember(5)] public List<UserUploadedTitle> _UserUploadedTitleInfos { get; set; } = new List<UserUploadedTitle>();
    /// <summary>
    /// TotalTitles is set on its own and is not computed from the lists' lengths.
    /// </summary>
    [ProtoMember(6)] public int TotalTitles { get; set; }
}
