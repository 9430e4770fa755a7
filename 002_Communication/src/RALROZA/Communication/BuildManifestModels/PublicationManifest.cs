/*
 * Wraps a list of publication entries read from JSON. Deserialize matches property names
 * regardless of case, and Publications stays an empty list when the document omits it.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using RALROZA.Common;

namespace RALROZA.Communication.BuildManifestModels;

[JsonSerializable(typeof(PublicationManifest))]
public class PublicationManifest
{
    public static PublicationManifest Deserialize(string jsonData) {
        return JsonSerializer.Deserialize<PublicationManifest>(jsonData, new JsonSerializerOptions{PropertyNameCaseInsensitive = true});
    }

    public List<PublicationManifestPublication> Publications { get; set; } = new List<PublicationManifestPublication>();
}
