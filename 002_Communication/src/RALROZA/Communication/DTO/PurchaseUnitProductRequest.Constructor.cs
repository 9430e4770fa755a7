/*
 * Convenience constructor that fills ProtocolId, session, TransactionType and Quantity, ready for
 * PurchaseUnitProduct to send as PURCHASE_UNIT_PRODUCT_REQUEST.
 */
using Common.Utility;
using System;

namespace Communication.DTO
{
    public partial class PurchaseUnitProductRequest
    {
        public PurchaseUnitProductRequest(int protocolId, Guid sessionRef, TransactionType transactionType, int quantity)
        {
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            TransactionType = transactionType;
            Quantity = quantity;
        }
    }
}
