/*
 * Result of a unit purchase, carrying only a StatusCode.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPurchaseUnitProductResponse
    {
        StatusCode Status { get; set; }
    }
}
