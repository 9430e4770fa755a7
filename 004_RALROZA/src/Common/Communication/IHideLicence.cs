/*
 * Terminal request naming one licence by its numeric LicenceId, within a protocol id and session.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IHideLicence : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long LicenceId { get; set; }
    }
}
