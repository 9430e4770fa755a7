/*
 * Tag value attached to an announcement by a user, with an active flag, keyed in SQLite by TableId
 * without AutoIncrement and written to protobuf as members 1 to 5.
 */
namespace RALROZA.Model
{
    [ProtoBuf.ProtoContract]
    public class Tag : global::Common.Announcement.ITag
    {
        [Preserve, SQLite.PrimaryKey, ProtoBuf.ProtoMember(1)]
        public long TableId { get; set; }
        [Preserve, ProtoBuf.ProtoMember(2)]
        public long UserId { get; set; }
        [Preserve, ProtoBuf.ProtoMember(3)]
        public long AnnouncementId { get; set; }
        [Preserve, ProtoBuf.ProtoMember(4)]
        public string Value { get; set; }
        [Preserve, ProtoBuf.ProtoMember(5)]
        public bool Active { get; set; }
    }
}
