/*
 * Asks for the processing state of one version within a session; the response returns a status, a
 * ProfessorProcessingState value and the VersionRef it applies to.
 */
using System;
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetChatTitleStateRequest : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid VersionRef { get; set; }

        Guid SessionRef { get; set; }
    }

    public interface IGetChatTitleStateResponse
    {
        StatusCode Status { get; set; }

        Utility.ProfessorProcessingState ProfessorProcessingState { get; set; }

        Guid VersionRef { get; set; }
    }
}
