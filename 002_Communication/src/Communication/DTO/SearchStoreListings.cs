/*
 * Terminal request carrying a free-text query for store listings, plus the protocol id and the
 * session reference, under tags 1 to 3.
 */
using System;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace Communication.DTO
{
    [ProtoContract]
    public class SearchStoreListings : ISearchStoreListings, ITerminalRequest
    {
        public SearchStoreListings() { }

        /// <summary>
        /// The query is stored exactly as given, so a null or empty string is passed on unchanged.
        /// </summary>
        public SearchStoreListings(int protocolId, Guid sessionRef, string query)
        {
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            Query = query;
        }

        [ProtoMember(1)] public int   ProtocolId { get; set; }
        [ProtoMember(2)] public Guid  SessionRef { get; set; }
        [ProtoMember(3)] public string  Query      { get; set; }
    }
}
