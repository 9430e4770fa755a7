/*
 * Update from one version Guid to another, with a protocol id and instructions carried as raw
 * bytes.
 */
using System;

namespace RALROZA.Common
{
    public interface ICommonUpdateCollection
    {
        Guid StartingVersionUId { get; set; }
        Guid ResultingVersinUId { get; set; }
        int ProtocallId { get; set; }
        byte[] Instructions { get; set; }
    }
}
