/*
 * Reply to a store search, carrying the status, protocol id, session reference and the matching
 * listings. The listings travel as a concrete StoreListing list under tag 4. Callers read and
 * write them through the interface-typed StoreListings property.
 */
using Common.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StoreFront;
using Communication.DTO;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;

namespace Communication.DTO
{
    [ProtoContract]
    public class SearchStoreListingsResponse : ISearchStoreListingsResponse
    {
        public SearchStoreListingsResponse() { }
        public SearchStoreListingsResponse(StatusCode status, int protocolId, Guid sessionRef, IEnumerable<IStoreListing> storeListings)
        {
            Status = status;
            ProtocolId = protocolId;
            SessionRef = sessionRef;
            StoreListings = storeListings;
        }
        [ProtoMember(1)] public StatusCode                           Status        { get; set; }
        [ProtoMember(2)] public int                                  ProtocolId    { get; set; }
        [ProtoMember(3)] public Guid                                 SessionRef    { get; set; }
        [ProtoMember(4)] public List<StoreListing> _StoreListings   { get; set; }
        public IEnumerable<IStoreListing> StoreListings { 
            // Returns null only when the backing list is null. OfType is deferred, so a sequence
            // read here reflects later changes to _StoreListings when it is enumerated.
            get => _StoreListings != null ? _StoreListings.OfType<IStoreListing>() : null;
            // Drops elements that are not StoreListing and turns null into an empty list. For
            // example, three listings of which one is another IStoreListing type yield a list of
            // two.
            set => _StoreListings = value == null ? new List<StoreListing>() :  value.OfType<StoreListing>().ToList();
        }
    }
}
