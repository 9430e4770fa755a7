using System;
using System.Collections.Generic;

namespace RALROZA.Utility
{
    /// <summary>
    /// A link into the app (a deep link, or a link in a media page) read as its sections: the
    /// operation after the prefix or scheme, then one query parameter per section, such as
    /// prolibro-obrefen://nav?hit=12&amp;block=abc.
    /// </summary>
    public class ExternalLinkingPayload
    {
        public Dictionary<ExternalLinkingSection, string> PayloadDict { get; set; } = new Dictionary<ExternalLinkingSection, string>();

        /// <summary>
        /// Query parameters that name no section are dropped.
        /// </summary>
        public static ExternalLinkingPayload ExternalLinkingPayloadWithParse(string url, string prefixUrl)
        {
            var payload = new ExternalLinkingPayload();
            var scheme = url.IndexOf("://", StringComparison.Ordinal);
            var rest = !string.IsNullOrEmpty(prefixUrl) && url.StartsWith(prefixUrl, StringComparison.OrdinalIgnoreCase)
                ? url.Substring(prefixUrl.Length)
                : scheme >= 0 ? url.Substring(scheme + 3) : url;

            var parts = rest.Split(new[] { '?' }, 2);
            payload.PayloadDict[ExternalLinkingSection.Operation] = parts[0].Trim('/');
            if (parts.Length > 1)
            {
                foreach (var parameter in parts[1].Split('&'))
                {
                    var pair = parameter.Split(new[] { '=' }, 2);
                    if (pair.Length == 2 && Enum.TryParse(pair[0], true, out ExternalLinkingSection section))
                        payload.PayloadDict[section] = Uri.UnescapeDataString(pair[1]);
                }
            }
            return payload;
        }
    }
}
