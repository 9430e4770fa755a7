/*
 * Contract carrying a single StatusCode and nothing else.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPostProcessBookR
    {
        StatusCode Status { get; set; }
    }
}
