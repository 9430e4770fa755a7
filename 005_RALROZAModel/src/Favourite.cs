/*
 * A bookmark stored as a SQLite row and sent as protobuf, overriding IntValuePair's Id and Value
 * to carry their attributes. It ties the bookmark to a document through the indexed DocumentId and
 * keeps a vertical offset, document height and spine, with text for folder, section and location.
 */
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
    public class Favourite : IntValuePair, IFavourite
    {
        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public override int Id { get; set; }

        [ProtoMember(2)]
        public override string Value { get; set; }

        [ProtoMember(3), Indexed]
        public int DocumentId { get; set; }

        [ProtoMember(4)]
        public DateTime LastUpdate { get; set; }

        [ProtoMember(5)]
        public int YDocHeight { get; set; }

        [ProtoMember(6)]
        public int YOffset { get; set; }

        /// <summary>
        /// Indexed Guid kept alongside the local auto-increment Id.
        /// </summary>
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
    }
}
