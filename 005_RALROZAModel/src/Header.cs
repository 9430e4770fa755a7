/*
 * A table-of-contents node that is both a protobuf message and a SQLite row. Only its first four
 * members are serialized and stored; the search members, marked Ignore, exist only in memory.
 * Ordering and equality against another header use Id alone, as the base pair does.
 */
using System;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.MetaContent;

namespace RALROZA.Model
{
    /// <summary>
    /// One node of the table of contents; Value is its title and Parent is 0 at the top level.
    /// The search fields are not stored.
    /// </summary>
    [ProtoContract]
    public class Header : IntValuePair, IExtendedHeader
    {
        /// <summary>
        /// Holds no resources, so disposing does nothing.
        /// </summary>
        public void Dispose()
        {
        }

        [ProtoMember(1), PrimaryKey]
        public override int Id { get; set; }

        [ProtoMember(2)]
        public override string Value { get; set; }

        /// <summary>
        /// Parent is indexed so a node's children can be found by looking up rows with that Parent
        /// value.
        /// </summary>
        [ProtoMember(3), Indexed]
        public int Parent { get; set; }

        [ProtoMember(4)]
        public int ChildCount { get; set; }

        [Ignore]
        public int HitCount { get; set; }
        [Ignore]
        public bool IsHit { get; set; }
        [Ignore]
        public int ChildrenHitCount { get; set; }
        [Ignore]
        public double Score { get; set; }
        [Ignore]
        public int Rank { get; set; }
        [Ignore]
        public int SpineId { get; set; }

        /// <summary>
        /// A null other sorts first, so this instance compares greater than it.
        /// </summary>
        public int CompareTo(IHeader other)
        {
            return other == null ? 1 : Id.CompareTo(other.Id);
        }

        public bool Equals(IHeader other)
        {
            return other != null && Id == other.Id;
        }

        /// <summary>
        /// The copy is shallow, and it includes the unstored search fields.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
