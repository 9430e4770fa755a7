/*
 * Holds one title string as a row that SQLite can store and as a protobuf message, where Value is
 * the only serialized field; the Dispose methods and AppendToStringBuilder have empty bodies.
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
    public class TitleResource : ITitleResource
    {
        ~TitleResource()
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
        /// Id has no ProtoMember, so it never goes into the protobuf payload, and SQLite assigns it
        /// on insert.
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
