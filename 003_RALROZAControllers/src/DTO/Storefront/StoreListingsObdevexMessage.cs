/*
 * Extends ObdevexMessage with an optional publisher id, a sorting and a current filter string.
 */
using System;
using RALROZA.Common;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class StoreListingsObdevexMessage : ObdevexMessage
	{
		public long? PublisherId { get; set; }
		public StorefrontSorting Sorting { get; set; }
		public string CurrentFilter { get; set; }
	}
}
