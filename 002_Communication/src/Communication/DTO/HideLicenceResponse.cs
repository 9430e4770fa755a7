/*
 * Reply to a hide licence request with a status, a protocol id, a session Guid and a long
 * notification value, serialized by protobuf-net under tags 1 to 4.
 */
using Common.Communication;
using Common.StoreFront;
using Models;
using ProtoBuf;
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    [ProtoContractAttribute]
    public class HideLicenceResponse : IHideLicenceResponse
    {
        public HideLicenceResponse() { }

        /// <summary>
        /// All four values are stored as given, and the assignment order has no effect on the wire,
        /// where only the tag numbers set the layout.
        /// </summary>
        public HideLicenceResponse(StatusCode status, Int32 protocolId, Guid sessionRef, long notification)
        {
            Status = status;
            SessionRef = sessionRef;
            ProtocolId = protocolId;
            Notification = notification;
        }

        #region Mandatory

        [ProtoMemberAttribute(1)]
        public StatusCode Status { get; set; }

        [ProtoMemberAttribute(2)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(3)]
        public Guid SessionRef { get; set; }

        [ProtoMemberAttribute(4)]
        public long Notification { get; set; }

        #endregion

    }
}
