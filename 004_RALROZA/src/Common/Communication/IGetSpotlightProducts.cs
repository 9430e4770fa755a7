/*
 * Spotlight request. PublisherId is nullable, so a request may name no publisher at all.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetSpotlightProducts : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long? PublisherId { get; set; }
    }
}
