/*
 * Access check result carrying only a StatusCode value.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IRequestAccessCheckResponse
    {
        StatusCode Status { get; set; }
    }
}
