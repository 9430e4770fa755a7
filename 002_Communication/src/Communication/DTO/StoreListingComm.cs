/*
 * Groups the data for one store listing: price terms, sales, reviews, the product definition,
 * associated and already-owned titles, an ownership flag, the listing itself and a publisher name.
 * Each complex member lives in a concrete, tagged backing property that protobuf-net serializes.
 * An interface-typed property converts to and from it on every get and set. Collection setters
 * filter by concrete type and turn null into an empty list, while single-object setters turn null
 * into a fresh default object.
 */
using Common.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StoreFront;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Common.Product;
using RALROZA.Communication;
using RALROZA.Model;

namespace Communication.DTO
{
    [ProtoContract]
    [ComTransform]
    public class StoreListingComm : IStoreListingComm
    {
       [ProtoMember(1)]public List<StoreListingTermLength> _Terms { get; set; }

        public IEnumerable<IStoreListingTermLength> Terms {
            // Returns null only when _Terms is null. An instance built with the parameterless
            // constructor reports null, while one built through the full constructor with null
            // terms reports an empty sequence.
            get=> _Terms == null ? null : _Terms.OfType<IStoreListingTermLength>();
            set=> _Terms = value == null ? new List<StoreListingTermLength>() : value.OfType<StoreListingTermLength>().ToList();
        }
        [ProtoMember(2)]public List<StoreListingReview>     _Reviews { get; set; }

        public IEnumerable<IStoreListingReview> Reviews {
            get=> _Reviews == null ? null : _Reviews.OfType<IStoreListingReview>();
            set=> _Reviews = value == null ? new List<StoreListingReview>() : value.OfType<StoreListingReview>().ToList();
        }
        [ProtoMember(3)] public List<StoreListingTermSale>   _Sales { get; set; }

        public IEnumerable<IStoreListingTermSale> Sales {
            get=> _Sales == null ? null : _Sales.OfType<IStoreListingTermSale>();
            set=> _Sales = value == null ? new List<StoreListingTermSale>() : value.OfType<StoreListingTermSale>().ToList();
        }
        [ProtoMember(4)] public ProductDefinition _Product { get; set; }

        public IProductDefinition Product {
            get=> _Product ?? null;
            // Null becomes a new ProductDefinition. A non-null value of another IProductDefinition
            // type fails the as cast, which leaves _Product null.
            set => _Product = value == null ? new ProductDefinition() : value as ProductDefinition;
        }
        [ProtoMember(5)] public List<SubscribedInfo>         _AssociatedTitles { get; set; }

        public IEnumerable<ISubscribedInfo> AssociatedTitles {
            get=> _AssociatedTitles == null ? null : _AssociatedTitles.OfType<ISubscribedInfo>();
            set=> _AssociatedTitles = value == null ? new List<SubscribedInfo>() : value.OfType<SubscribedInfo>().ToList();
        }
        [ProtoMember(6)] public List<SubscribedInfo>         _AlreadyOwnedTitles { get; set; }

        public IEnumerable<ISubscribedInfo> AlreadyOwnedTitles
        {
            get => _AlreadyOwnedTitles == null ? null : _AlreadyOwnedTitles.OfType<ISubscribedInfo>();
            set => _AlreadyOwnedTitles =  value == null ? new List<SubscribedInfo>() : value.OfType<SubscribedInfo>().ToList();
        }
        [ProtoMember(7)] public bool                         UserHasOwnedProduct { get; set; }
        [ProtoMember(8)]public StoreListing                 _StoreListing { get; set; }

        public IStoreListing StoreListing
        {
            get=> _StoreListing ?? null;
            // Same rule as Product: null yields a new empty StoreListing, and any other
            // IStoreListing type stores null.
            set=> _StoreListing = value == null ? new StoreListing() : value as StoreListing;
        }
        /// <summary>
        /// PublisherName is not a constructor parameter, so it has to be set separately through
        /// this property.
        /// </summary>
        [ProtoMember(9)]public string PublisherName { get; set; }

        public StoreListingComm ()
        {
        }


        /// <summary>
        /// Assigns through the interface properties, so every setter's null and type-filter rule
        /// applies to the arguments. The alreadyOwnedProduct argument fills UserHasOwnedProduct.
        /// </summary>
        public StoreListingComm (
            IEnumerable<IStoreListingTermLength> terms,
            IEnumerable<IStoreListingTermSale>   sales,
            IEnumerable<IStoreListingReview>     reviews,
            IProductDefinition               product,
            IEnumerable<ISubscribedInfo>         associatedTitles,
            IEnumerable<ISubscribedInfo>         alreadyOwnedTitles,
            Boolean                              alreadyOwnedProduct,
            IStoreListing                        storeListing)
        {
            Terms = terms;
            Sales = sales;
            Reviews = reviews;
            Product = product;
            AssociatedTitles = associatedTitles;
            AlreadyOwnedTitles = alreadyOwnedTitles;
            UserHasOwnedProduct = alreadyOwnedProduct;
            StoreListing = storeListing;
        }
    }
}
