/*
 * Holds paging inputs: an optional publisher id, an int ObdevexAction, a batch size, an index and
 * a StorefrontSorting.
 */
using System;
using RALROZA.Common;

namespace Controllers.DTO.Storefront
{
	public class SlideStoreListings
	{
		public long? PublisherId { get; set; }
		public int ObdevexAction { get; set; }
		public int BatchSize { get; set; }
		public int Index { get; set; }
		public StorefrontSorting Sorting { get; set; }
	}
}
