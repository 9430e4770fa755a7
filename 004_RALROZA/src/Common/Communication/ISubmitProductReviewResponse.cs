/*
 * Review submission result: status, protocol id and session reference.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface ISubmitProductReviewResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }
    }
}
