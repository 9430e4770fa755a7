/*
 * Purchase result carrying only a status, a protocol id and a session reference.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPurchaseProductResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }
    }
}
