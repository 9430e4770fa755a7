/*
 * Reply with a user's permissions, a notification value, status, protocol id and session,
 * serialized by protobuf-net under tags 1 to 5.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;
using System.Collections.Generic;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetUserPermissionResponse : IGetUserPermissionsResponse
    {
        #region Mandatory
        [ProtoMember(1)]
        public StatusCode Status { get; set; }

        [ProtoMember(2)]
        public List<PermissionComm> _UserPermissions { get; set; }
        /// <summary>
        /// A read-only view of the same list, with no null-to-empty conversion as in the sibling
        /// responses, so a null _UserPermissions yields null.
        /// </summary>
        public IEnumerable<IPermission> UserPermissions => _UserPermissions;

        [ProtoMember(3)]
        public long Notification { get; set; }

        #endregion

        [ProtoMember(4)]
        public Int32 ProtocolId { get; set; }

        [ProtoMember(5)]
        public Guid SessionRef { get; set; }

        public GetUserPermissionResponse() { }
        /// <summary>
        /// The list is stored as passed, not copied or filtered by type.
        /// </summary>
        public GetUserPermissionResponse(StatusCode status, List<PermissionComm> userPermissions, long notification, int protocolId, Guid sessionRef)
        {
            Status = status;
            _UserPermissions = userPermissions;
            Notification = notification;
            SessionRef = sessionRef;
            ProtocolId = protocolId;
        }

    }
}
