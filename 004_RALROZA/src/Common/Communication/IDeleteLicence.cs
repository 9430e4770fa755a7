/*
 * Licence deletion exchange: the request names a licence by numeric id, and the response returns a
 * status, the protocol id, the session and a notification value.
 */
using RALROZA.Common;
using System;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IDeleteLicence : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long LicenceId { get; set; }
    }

    public interface IDeleteLicenceResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long Notification { get; set; }
    }
}
