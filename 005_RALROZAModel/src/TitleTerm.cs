/*
 * Stores a single term string for SQLite, indexed and capped at 256 characters, and for protobuf
 * as field 1, with empty Dispose and AppendToStringBuilder bodies.
 */
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;

using ProtoBuf;
using SQLite;

using RALROZA.Common;
using RALROZA.Model.Interfaces.Content;

namespace RALROZA.Model
{
    [ProtoContract]
    public class TitleTerm : ITitleTerm
    {
        ~TitleTerm()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// SQLite fills in this auto-increment key on insert; protobuf leaves it out, so a
        /// deserialized instance keeps the default of zero.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [ProtoMember(1), Indexed, MaxLength(256)]
        public string Value { get; set; } = default!;

        public void AppendToStringBuilder(StringBuilder sb)
        {
        }
    }
}
