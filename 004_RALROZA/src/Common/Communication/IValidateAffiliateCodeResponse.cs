/*
 * Validation result in which the id, ReductionAmount and ReductionType are all nullable.
 * AffiliateCodeId has the same long? type as IPurchaseProduct.AffiliateCodeId.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IValidateAffiliateCodeResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long Notification { get; set; }

        long? AffiliateCodeId { get; set; }

        int? ReductionAmount { get; set; }

        int? ReductionType { get; set; }
    }
}
