/*
 * Holds a single query string for a store listing search.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class SearchStoreListings
	{
		public string Query { get; set; }
	}
}
