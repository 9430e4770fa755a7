/*
 * One user's annotation kind, stored as a SQLite row and sent as protobuf. It overrides
 * IntValuePair's Id and Value to give them column and wire attributes, with Value indexed for
 * lookup by name.
 */
using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System;
using RALROZA.Model.Interfaces.UserContent;

namespace RALROZA.Model
{
    /// <summary>
    /// A named, coloured kind of highlight or note (Value is the name).
    /// </summary>
    [ProtoContract]
    public class AnnotationType : IntValuePair, IAnnotationType
    {
        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public override int Id { get; set; }

        [ProtoMember(2), Indexed]
        public override string Value { get; set; }

        [ProtoMember(3)]
        public int UserId { get; set; }

        /// <summary>
        /// Indexed Guid kept alongside the local auto-increment Id.
        /// </summary>
        [ProtoMember(4), Indexed]
        public Guid Guid { get; set; }

        [ProtoMember(5)]
        public string Color { get; set; }

        [ProtoMember(6)]
        public DateTime LastUpdate { get; set; }
    }
}
