/*
 * Request for the user's store balance, holding a protocol id and a session Guid at protobuf-net
 * tags 1 and 2. It has only a parameterless constructor, so senders set both properties
 * afterwards.
 */
using Common.Communication;
using Common.StoreFront;
using ProtoBuf;
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    [ProtoContractAttribute]
    public class GetUserStoreBalanceRequest : IGetUserStoreBalanceRequest
    {
        public GetUserStoreBalanceRequest()
        {

        }

        #region Mandatory
        [ProtoMemberAttribute(1)]
        public Int32 ProtocolId { get; set; }
        [ProtoMemberAttribute(2)]
        public Guid SessionRef { get; set; }
        #endregion
    }
}
