/*
 * Terminal request naming one version by VersionRef, which is get-only on this contract.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPostProcessBook : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid VersionRef { get; }
    }
}
