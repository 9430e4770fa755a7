/*
 * Holds a sequence of IStoreListingProductInfo, the same element type SlideStoreListingsR uses.
 */
using System;
using System.Collections.Generic;
using Common.StoreFront;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class GetSpotlightProductsR
	{
		public IEnumerable<IStoreListingProductInfo> SpotlightProducts { get; set; }
	}
}
