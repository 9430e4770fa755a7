/*
 * Validation request for an affiliate code string, scoped to one publisher by its numeric
 * PublisherId.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IValidateAffiliateCode : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        string AffiliateCode { get; set; }

        long PublisherId { get; set; }
    }
}
