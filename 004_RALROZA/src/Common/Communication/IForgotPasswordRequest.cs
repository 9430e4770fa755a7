/*
 * Password-reset exchange: the request carries only the account email plus protocol id and
 * session, and the response returns a status, both ids and a notification value.
 */
using RALROZA.Common;
using System;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IForgotPasswordRequest : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        String Email { get; set; }
        
        Guid SessionRef { get; set; }
    }

    public interface IForgotPasswordResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long Notification { get; set; }
    }
}
