/*
 * Request pairing a TransactionType value from Common.Utility with an integer Quantity, within a
 * protocol id and session.
 */
using Common.Utility;
using RALROZA.Common;
using System;

namespace Common.Communication
{
    public interface IPurchaseUnitProductRequest : ITerminalRequest
    {
        int ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        TransactionType TransactionType { get; set; }

        int Quantity { get; set; }
    }
}
