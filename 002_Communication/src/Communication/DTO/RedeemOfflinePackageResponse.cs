/*
 * Reply to a license redemption, holding the status, protocol id, notification value and a pass
 * phrase string under tags 1 to 4. Unlike the request, it carries no session reference.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class RedeemOfflinePackageResponse : IRedeemOfflinePackageRegistrationResponse
    {
        public RedeemOfflinePackageResponse() { }
        /// <summary>
        /// Copies every value the class holds from any IRedeemOfflinePackageRegistrationResponse,
        /// so a response from another implementation can be turned into this serializable form. A
        /// null argument throws on the first read.
        /// </summary>
        public RedeemOfflinePackageResponse(IRedeemOfflinePackageRegistrationResponse offlinePackageReq)
        {
            Status       = offlinePackageReq.Status;
            ProtocolId   = offlinePackageReq.ProtocolId;
            Notification = offlinePackageReq.Notification;
            PassPhrase   = offlinePackageReq.PassPhrase;
        }
        /// <summary>
        /// Takes the protocol id before the status, the reverse of the other response constructors
        /// shown here, so check the argument order at call sites.
        /// </summary>
        public RedeemOfflinePackageResponse(int protocolId, StatusCode status, long notification, string passPhrase)
        {
            Status       = status;
            ProtocolId   = protocolId;
            Notification = notification;
            PassPhrase   = passPhrase;
        }

        [ProtoMember(1)] public StatusCode Status       { get; set; }
        [ProtoMember(2)] public int        ProtocolId   { get; set; }
        [ProtoMember(3)] public long       Notification { get; set; }
        [ProtoMember(4)] public String     PassPhrase   { get; set; }
    }
}
