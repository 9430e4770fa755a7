/*
 * Terminal request carrying the protocol id, the session and the user id for an offline package
 * registration.
 */
using RALROZA.Common;
using System;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    // Termianl Request
    public interface ICreateOfflinePackageRegistration : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        public long UserId { get; set; }
    }
}
