/*
 * Holds a sequence of IStoreListing, which stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using Common.StoreFront;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class SearchStoreListingsR
	{
		public IEnumerable<IStoreListing> SearchResults { get; set; }
	}
}
