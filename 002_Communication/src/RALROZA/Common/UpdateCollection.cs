/*
 * Protobuf message carrying a byte array of instructions between a starting and a resulting
 * version id, with a protocol id.
 */
using ProtoBuf;
using System;

namespace RALROZA.Common
{
    [ProtoContract]
    public class UpdateCollection : ICommonUpdateCollection
    {
        [ProtoMember(4)]
        public Guid StartingVersionUId { get; set; }
        [ProtoMember(1)]
        public Guid ResultingVersinUId { get; set; }
        [ProtoMember(2)]
        public int ProtocallId { get; set; }
        [ProtoMember(3)]
        public byte[] Instructions { get; set; }
    }
}
