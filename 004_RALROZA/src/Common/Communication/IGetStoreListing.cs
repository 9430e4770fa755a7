/*
 * Terminal request for one store listing, chosen by its Guid reference rather than by a numeric
 * id.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetStoreListing : ITerminalRequest
    {
        Guid StoreListingRef { get; set; }

        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }
    }
}
