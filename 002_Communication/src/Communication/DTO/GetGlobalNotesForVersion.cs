/*
 * Request for the global notes of one version, carrying a protocol id, a session Guid, a version
 * Guid and a LastSync time under protobuf-net tags 1 to 4.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;
using System.Reflection.Emit;

namespace Communication.DTO
{
    [ProtoContractAttribute]
    public class GetGlobalNotesForVersion : IGetGlobalNotesForVersion
    {
        public GetGlobalNotesForVersion() { }
        /// <summary>
        /// The protocol argument is stored as ProtocolId, and lastSync is kept exactly as passed,
        /// with no conversion or comparison in this type.
        /// </summary>
        public GetGlobalNotesForVersion(Int32 protocol, Guid sessionRef, Guid versionRef, DateTime lastSync)
        {
            ProtocolId = protocol;
            SessionRef = sessionRef;
            VersionRef = versionRef;
            LastSync = lastSync;
        }
        #region Mandatory
        [ProtoMemberAttribute(1)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(2)]
        public Guid SessionRef { get; set; }

        [ProtoMemberAttribute(3)]
        public Guid VersionRef { get; set; }

        [ProtoMemberAttribute(4)]
        public DateTime LastSync { get; set; }

        #endregion
    }
}
