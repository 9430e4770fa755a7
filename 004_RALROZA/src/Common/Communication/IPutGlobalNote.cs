/*
 * Uploads notes and note ranges for one version, identified by VersionRef. The notes and the
 * ranges go as two separate collections.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IPutGlobalNote : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid VersionRef { get; set; }

        IEnumerable<IGlobalNote> Notes { get; set; }

        IEnumerable<IGlobalNoteRange> Ranges { get; set; }
    }
}
