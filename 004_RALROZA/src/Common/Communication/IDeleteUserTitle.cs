/*
 * Request to delete a user-uploaded title identified by GUID; the response returns the protocol id
 * and session with a status, and has no notification field.
 */
using RALROZA.Common;
using System;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IDeleteUserTitle : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        Guid UserUploadedTitleRef { get; set; }
    }

    public interface IDeleteUserTitleResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }
    }
}
