/*
 * Protobuf record of an about page with its title and HTML body; members 1 to 4 fix the wire
 * layout, so their numbers must stay as they are.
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
public class AboutInfoComm : IAboutInfo
{
    [ProtoMember(1)] public long TableId { get; set; }
    [ProtoMember(2)] public long LibraryInternationalizationTableId { get; set; }
    [ProtoMember(3)] public string Title { get; set; }
    [ProtoMember(4)] public string Html { get; set; }
}
