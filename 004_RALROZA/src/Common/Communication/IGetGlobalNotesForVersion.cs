/*
 * Fetches global notes for one version, sending a LastSync time; the response returns a status,
 * the protocol id, the session, the notes and a separate sequence of IGlobalNoteRange entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetGlobalNotesForVersion : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid VersionRef { get; set; }

        DateTime LastSync { get; set; }
    }

    public interface IGetGlobalNotesForVersionResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        IEnumerable<IGlobalNote> Notes { get; set; }

        IEnumerable<IGlobalNoteRange> Ranges { get; set; }
    }
}
