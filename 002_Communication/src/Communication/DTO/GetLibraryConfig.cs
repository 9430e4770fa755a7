/*
 * Request for a brand's library configuration, carrying a protocol id, a BrandKey string, a
 * session Guid and a LastUpdate time under protobuf-net tags 1 to 4.
 */
using Common.Communication;
using Models;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetLibraryConfig : IGetLibraryConfigRequest
    {
        #region Mandatory
        [ProtoMember(1)]
        public int ProtocolId { get; set; }
        [ProtoMember(2)]
        public string BrandKey { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
        [ProtoMember(4)]
        public DateTime LastUpdate { get; set; }
        #endregion

        public GetLibraryConfig() { }
        /// <summary>
        /// The lastUpdated argument goes to LastUpdate, and brandKey is not checked, so null or
        /// empty keys are sent as given.
        /// </summary>
        public GetLibraryConfig(int protocolId, string brandKey, Guid sessionRef, DateTime lastUpdated)
        {
            ProtocolId = protocolId;
            BrandKey = brandKey;
            SessionRef = sessionRef;
            LastUpdate = lastUpdated;
        }
    }
}
