/*
 * One user's short-valued rating of one announcement, serialized by protobuf-net as three tagged
 * fields.
 */
using ProtoBuf;

namespace RALROZA.Model;

[ProtoContract]
public class Rating : global::Common.Announcement.IRating
{
    public Rating()
    { }

    [ProtoMember(1)]
    public long UserId { get; set; }
    [ProtoMember(2)]
    public long AnnouncementId { get; set; }
    [ProtoMember(3)]
    public short Value { get; set; }
}
