/*
 * A highlight or note that is both a SQLite row and a protobuf message. Identity rests on the
 * auto-increment Id alone: equality, ordering and hash code all use only it, so two unsaved rows
 * that both have Id 0 compare equal.
 */
using System.Text;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using System;
using System.Collections.Generic;
using RALROZA.Model.Interfaces.UserContent;

namespace RALROZA.Model
{
    /// <summary>
    /// A highlight, or a note when Note holds text; its ranges are AnnotationRange rows.
    /// </summary>
    [ProtoContract]
    public class Annotation : IAnnotation
    {
        [ProtoMember(1), PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(2)]
        public int UserId { get; set; }

        [ProtoMember(3)]
        public string Note { get; set; }

        [ProtoMember(4)]
        public DateTime LastUpdate { get; set; }

        [ProtoMember(5), Indexed]
        public Guid Guid { get; set; }

        [ProtoMember(6), Indexed]
        public int AnnotationTypeId { get; set; }

        [ProtoMember(7)]
        public Guid AnnotationTypeGuid { get; set; }

        [ProtoMember(8)]
        public string Preview { get; set; }

        /// <summary>
        /// SQLite ignores it and it is not in the protobuf contract, so it stays null after loading
        /// until something sets it.
        /// </summary>
        [Ignore]
        public IEnumerable<IAnnotationRange> Ranges { get; set; }

        public int CompareTo(IAnnotation other)
        {
            // A null other sorts before this one.
            return other == null ? 1 : Id.CompareTo(other.Id);
        }

        public bool Equals(IAnnotation other)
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
