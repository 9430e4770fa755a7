/*
 * Internal reply to a login, returning the status, protocol id, session reference, user reference,
 * a notification value and the user's permissions. Permissions travel as a concrete PermissionComm
 * list under tag 6 and are read and written through the interface-typed UserPermissions property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;

namespace Communication.DTO
{
    [ProtoContract]
    internal class SsoLoginResponse : ISsoLoginResponse
    {
        public SsoLoginResponse() { }
        /// <summary>
        /// This constructor does not assign permissions, so UserPermissions reads as null until it
        /// is set.
        /// </summary>
        public SsoLoginResponse (ILoginResponse loginResponse)
        {
            Status     = loginResponse.Status;
            SessionRef = loginResponse.SessionRef;
            Status     = loginResponse.Status;
            UserRef    = loginResponse.UserRef;
            Notification = loginResponse.Notification; 
        }

        public SsoLoginResponse(
            StatusCode status,
            Int32 protocolId,
            Guid sessionRef,
            Guid userRef,
            Int64 notification,
            IEnumerable<IPermission> userPermissions)
        {
            Status           = status;
            ProtocolId       = protocolId;
            SessionRef       = sessionRef;
            UserRef          = userRef;
            Notification     = notification;
            UserPermissions  = userPermissions;
        }

        [ProtoMember(1)] public StatusCode Status { get; set; }
        [ProtoMember(2)] public Int32 ProtocolId { get; set; }
        [ProtoMember(3)] public Guid SessionRef { get; set; }
        [ProtoMember(4)] public Guid UserRef { get; set; }
        [ProtoMember(5)] public Int64 Notification { get; set; }
        [ProtoMember(6)] public List<PermissionComm> _UserPermissions {get; set; }
        public IEnumerable<IPermission> UserPermissions {
            // Returns null only when the backing list is null, for example after the copy
            // constructor or after deserializing a message without tag 6. Callers of the interface
            // property must handle null.
            get => _UserPermissions != null ? _UserPermissions.OfType<IPermission>() : null;
            // Keeps only PermissionComm items and turns null into an empty list. For example,
            // assigning two PermissionComm and one other IPermission stores two.
            set => _UserPermissions = value == null ?new List<RALROZA.Model.PermissionComm>() : (value.OfType<PermissionComm>().ToList());
        }
    }
}
