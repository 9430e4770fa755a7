/*
 * Pairs one store listing with its product definition, regular price terms and sale prices, which
 * protobuf-net carries under tags 1 to 4. The interface-typed properties convert to and from the
 * concrete backing properties that are actually serialized. Each one applies the same rules:
 * collections filter by concrete type, and null becomes an empty list or a new default object.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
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
    public class StoreListingProductInfo : IStoreListingProductInfo
    {
        [ProtoMember(1)] public StoreListing      _StoreListing      { get; set; }
        public IStoreListing StoreListing {
            get => _StoreListing ?? null;
            // A null listing becomes a new empty StoreListing, while a listing of another
            // IStoreListing type fails the as cast and stores null.
            set => _StoreListing = value == null ? new StoreListing() : value as StoreListing;
        }
        [ProtoMember(2)] public ProductDefinition _ProductDefinition { get; set; }

        public IProductDefinition ProductDefinition {
            get=> _ProductDefinition ?? null;
            set => _ProductDefinition = value == null ? new ProductDefinition() : value as ProductDefinition;
        }
        [ProtoMember(3)] public List<StoreListingTermLength> _Prices          { get; set; }

        public IEnumerable<IStoreListingTermLength> Prices {
            get=> _Prices == null ? null : _Prices.OfType<IStoreListingTermLength>();
            // Keeps only StoreListingTermLength items. For example, four terms where one is
            // another implementation store three, and null stores an empty list that reads back as
            // an empty sequence.
            set=> _Prices = value == null ? new List<StoreListingTermLength>() : value.OfType<StoreListingTermLength>().ToList();
        }
        [ProtoMember(4)] public List<StoreListingTermSale>   _SalePrices      { get; set; }

        public IEnumerable<IStoreListingTermSale> SalePrices {
            get=> _SalePrices == null ? null : _SalePrices.OfType<IStoreListingTermSale>();
            set=> _SalePrices = value == null ? new List<StoreListingTermSale>() : value.OfType<StoreListingTermSale>().ToList();
        }

        public StoreListingProductInfo ()
        {
        }

        /// <summary>
        /// Assigns through the interface properties, so their conversion rules apply to every
        /// argument, including null ones.
        /// </summary>
        public StoreListingProductInfo (IStoreListing storeListing, IProductDefinition productDefinition, IEnumerable<IStoreListingTermLength> prices,
            IEnumerable<IStoreListingTermSale> salePrices)
        {
            StoreListing = storeListing;
            ProductDefinition = productDefinition;
            Prices = prices;
            SalePrices = salePrices;
        }
    }
}
