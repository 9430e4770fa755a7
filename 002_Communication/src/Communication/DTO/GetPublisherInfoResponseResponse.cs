/*
 * Reply with a publisher's name, Guid and library configuration plus status, protocol id and
 * session, serialized by protobuf-net under tags 1 to 6.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetPublisherInfoResponseResponse : IGetPublisherInfoResponse
    {
        public GetPublisherInfoResponseResponse() { }

        public GetPublisherInfoResponseResponse(StatusCode status, int protocolId, Guid sessionRef, string name, Guid publisherRef, LibraryConfigComm libraryConfig)
        {
            Status = status;
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            Name = name;
            PublisherRef = publisherRef;
            LibraryConfig = libraryConfig;
        }

        #region Mandatory
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public Int32 ProtocolId { get; set; }
        [ProtoMember(3)]
        public Guid SessionRef { get; set; }
        [ProtoMember(4)]
        public string Name { get; set; }
        [ProtoMember(5)]
        public Guid PublisherRef { get; set; }
        /// <summary>
        /// Only this concrete member is tagged, and LibraryConfig just wraps it.
        /// </summary>
        [ProtoMember(6)]
        public LibraryConfigComm _LibraryConfig { get; set; }
        /// <summary>
        /// Setting null stores a new default LibraryConfigComm, so the getter then returns an
        /// object rather than null, while any ILibraryConfig that is not a LibraryConfigComm
        /// becomes null through the as cast.
        /// </summary>
        public ILibraryConfig LibraryConfig { get { return _LibraryConfig; } set { _LibraryConfig = value == null ? new LibraryConfigComm() : value as LibraryConfigComm; } }
        #endregion
    }
}
