/*
 * Reply to an offline package registration, returning the status, protocol id, notification value,
 * a pass phrase and a license Guid under tags 1 to 5.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class RegisterOfflinePackageResponse : IRegisterOfflinePackageResponse
    {
        public RegisterOfflinePackageResponse() { }
        /// <summary>
        /// Parameter order is status, protocol, pass phrase, license, notification, which differs
        /// from the tag order that puts Notification at 3 and License at 5. Only the tags decide
        /// the wire layout.
        /// </summary>
        public RegisterOfflinePackageResponse(StatusCode status, int protocolId, string passPhrase, Guid license, long notification)
        {
            Status       = status;
            ProtocolId   = protocolId;
            Notification = notification;
            PassPhrase   = passPhrase;
            License      = license;
        }

        [ProtoMember(1)] public StatusCode Status       { get; set; }
        [ProtoMember(2)] public int        ProtocolId   { get; set; }
        [ProtoMember(3)] public long       Notification { get; set; }
        [ProtoMember(4)] public string     PassPhrase   { get; set; }
        [ProtoMember(5)] public Guid       License      { get; set; }
    }
}
