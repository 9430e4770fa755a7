/*
 * Holds a sequence of IStoreListingProductInfo, which stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using Common.StoreFront;

namespace Controllers.DTO.Storefront
{
	public class SlideStoreListingsR
	{
		public IEnumerable<IStoreListingProductInfo> StoreListings { get; set; }
	}
}
