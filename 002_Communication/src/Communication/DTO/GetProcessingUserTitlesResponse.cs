/*
 * Reply listing uploaded titles along with status, protocol id and session. The titles travel as a
 * tagged List<UserUploadedTitle> at tag 4, and UploadedTitles is the interface-typed view that
 * callers use.
 */
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetProcessingUserTitlesResponse : IGetProcessingUserTitlesResponse
    {
        public GetProcessingUserTitlesResponse() { }
        public GetProcessingUserTitlesResponse(int protocolId, Guid sessionRef, StatusCode status, IEnumerable<IUserUploadedTitle> uploadedTitles)
        {
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            Status = status;
            UploadedTitles = uploadedTitles;
        }
        #region Mandatory
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        #endregion

        /// <summary>
        /// The Mandatory regions only group code, so ProtocolId and SessionRef sit outside them but
        /// are tagged and serialized just the same.
        /// </summary>
        [ProtoMember(2)]
        public Int32 ProtocolId { get; set; }

        [ProtoMember(3)]
        public Guid SessionRef { get; set; }

        #region Mandatory
        [ProtoMember(4)]
        public List<UserUploadedTitle> _UploadedTitles { get; set; }
        public IEnumerable<IUserUploadedTitle> UploadedTitles
        {
            get => _UploadedTitles == null ? null : _UploadedTitles.OfType<IUserUploadedTitle>();
            // Null becomes an empty list, and items of any other IUserUploadedTitle class are
            // dropped without an error.
            set => _UploadedTitles = value == null ? new List<UserUploadedTitle>() : value.OfType<UserUploadedTitle>().ToList();
        }
        #endregion
    }
}
