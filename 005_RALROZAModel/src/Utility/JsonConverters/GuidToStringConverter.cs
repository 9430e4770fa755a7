using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace RALROZA.Utility.JsonConverters
{
    /// <summary>
    /// Writes a Guid as its string form and reads it back from a string.
    /// </summary>
    public class GuidToStringConverter : JsonConverter<Guid>
    {
        public override Guid Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return Guid.Parse(reader.GetString());
        }

        public override void Write(Utf8JsonWriter writer, Guid value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString());
        }
    }
}
