/*
 * Request for library configuration by brand key, with a last-update time, the protocol id and the
 * session.
 */
using RALROZA.Common;
using System;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IGetLibraryConfigRequest : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        String BrandKey { get; set; }

        Guid SessionRef { get; set; }

        DateTime LastUpdate { get; set; }
    }
}
