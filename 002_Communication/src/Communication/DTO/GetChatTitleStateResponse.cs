/*
 * Reply to the chat title state request, serialized by protobuf-net under tags 1 to 4: a status
 * code, a ProfessorProcessingState, the version Guid and a count of remaining user queries.
 */
using Common.Communication;
using Common.Utility;
using ProtoBuf;
using RALROZA.Common;
using System;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetChatTitleStateResponse : IGetChatTitleStateResponse
    {
        public GetChatTitleStateResponse() { }

        /// <summary>
        /// The state argument goes to ProfessorProcessingState, and nothing is checked or clamped,
        /// so a negative remainingUserQueries is sent as given.
        /// </summary>
        public GetChatTitleStateResponse(StatusCode status, ProfessorProcessingState state, Guid versionRef, int remainingUserQueries)
        {
            Status = status;
            ProfessorProcessingState = state;
            VersionRef = versionRef;
            RemainingUserQueries = remainingUserQueries;
        }

        #region Mandatory
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public ProfessorProcessingState ProfessorProcessingState { get; set; }
        [ProtoMember(3)]
        public Guid VersionRef { get; set; }
        [ProtoMember(4)]
        public int RemainingUserQueries { get; set; }
        #endregion
    }
}
