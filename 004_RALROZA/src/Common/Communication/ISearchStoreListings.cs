/*
 * Store search request carrying a Query string, with a protocol id and session.
 */
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface ISearchStoreListings : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        string Query { get; set; }
    }
}
