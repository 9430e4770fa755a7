using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System;
using RALROZA.Model.Interfaces.UserContent;

namespace RALROZA.Model
{
    /// <summary>
    /// A bookmark (Value is its name).
    /// </summary>
    [ProtoContract]
    public class Favourite : IFavourite
    {
        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Value { get; set; }

        [ProtoMember(3), Indexed]
        public int DocumentId { get; set; }

        [ProtoMember(4)]
        public DateTime LastUpdate { get; set; }

        [ProtoMember(5)]
        public int YDocHeight { get; set; }

        [ProtoMember(6)]
        public int YOffset { get; set; }

        [ProtoMember(7), Indexed]
        public Guid Guid { get; set; }

        [ProtoMember(8)]
        public string Folder { get; set; }

        [ProtoMember(9)]
        public string Section { get; set; }

        [ProtoMember(10)]
        public string Location { get; set; }

        [ProtoMember(11)]
        public int Spine { get; set; }

        public int CompareTo(IIntValuePair other)
        {
            return other == null ? 1 : Id.CompareTo(other.Id);
        }

        public bool Equals(IIntValuePair other)
        {
            return other != null && Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
