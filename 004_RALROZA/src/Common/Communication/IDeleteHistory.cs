/*
 * Request to delete history for the version named by VersionRef within a session; the response
 * carries only a status.
 */
using System;
using System.Diagnostics.Contracts;
using RALROZA.Common;

namespace Common.Communication
{
    public interface IDeleteHistory : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid VersionRef { get; set; }
    }

    public interface IDeleteHistoryResponse
    {
        StatusCode Status { get; set; }
    }
}
