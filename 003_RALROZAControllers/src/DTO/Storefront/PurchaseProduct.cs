/*
 * Names a listing and one of its terms by Guid; the sale reference and the affiliate code id are
 * optional.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class PurchaseProduct
	{
		public Guid StoreListingRef { get; set; }
		public Guid StoreListingTermRef { get; set; }
		public Guid? StoreListingSaleRef { get; set; }
		public long? AffiliateCodeId { get; set; }
	}
}
