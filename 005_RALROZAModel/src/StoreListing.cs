/*
 * Store listing row holding product and publisher ids, text, a start and end date, active and
 * spotlight flags and tags, written to protobuf as members 1 to 11.
 */
using ProtoBuf;
namespace RALROZA.Model
{
    [ProtoContract]
    public class StoreListing : global::Common.StoreFront.IStoreListing
    {
        /// <summary>
        /// SQLite primary key without AutoIncrement, so TableId must be set before insert.
        /// </summary>
        [Preserve, SQLite.PrimaryKey, ProtoMember(1)]
        public long TableId { get; set; }
        [Preserve, ProtoMember(2)]
        public Guid TableGuid { get; set; }
        [Preserve, ProtoMember(3)]
        public long PublisherId { get; set; }
        [Preserve, ProtoMember(4)]
        public long ProductId { get; set; }
        [Preserve, ProtoMember(5)]
        public string Name { get; set; }
        [Preserve, ProtoMember(6)]
        public string Description { get; set; }
        [Preserve, ProtoMember(7)]
        public DateTime StartDate { get; set; }
        [Preserve, ProtoMember(8)]
        public DateTime EndDate { get; set; }
        [Preserve, ProtoMember(9)]
        public bool IsActive { get; set; }
        [Preserve, ProtoMember(10)]
        public bool IsSpotlight { get; set; }
        [Preserve, ProtoMember(11)]
        public string[] Tags { get; set; }
    }
}
