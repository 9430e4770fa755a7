/*
 * Request to hide one licence, identified by a long LicenceId, alongside a protocol id and a
 * session Guid at protobuf-net tags 1 to 3.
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
    public class HideLicence : IHideLicence
    {
        public HideLicence() { }

        /// <summary>
        /// The licenceId is stored without a range check.
        /// </summary>
        public HideLicence(Int32 protocolId, Guid sessionRef, long licenceId)
        {
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            LicenceId = licenceId;
        }

        #region Mandatory

        [ProtoMemberAttribute(1)]
        public Int32 ProtocolId { get; set; }

        [ProtoMemberAttribute(2)]
        public Guid SessionRef { get; set; }

        [ProtoMemberAttribute(3)]
        public long LicenceId { get; set; }
        #endregion

    }
}
