/*
 * Builds a reply in one step from a StatusCode, a ProtocolId and a session Guid;
 * PurchaseUnitProduct decodes this type from ReturnPackage.
 */
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    public partial class PurchaseUnitProductResponse
    {
        public PurchaseUnitProductResponse(StatusCode status, int protocolId, Guid sessionRef)
        {
            Status = status;
            ProtocolId = protocolId;
            SessionRef = sessionRef;
        }
    }
}
