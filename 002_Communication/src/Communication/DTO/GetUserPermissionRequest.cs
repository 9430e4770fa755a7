/*
 * Request for the session user's permissions, holding a protocol id and a session Guid at
 * protobuf-net tags 1 and 2.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetUserPermissionRequest : IGetUserPermissionsRequest
    {
        #region Mandatory
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public Guid SessionRef { get; set; }
        #endregion

        /// <summary>
        /// Lets protobuf-net create an empty instance before it fills the two members.
        /// </summary>
        public GetUserPermissionRequest() { }
        public GetUserPermissionRequest(int protocolId, Guid sessionRef)
        {
            ProtocolId = protocolId;
            SessionRef = sessionRef;
        }
    }
}
