/*
 * Holds a listing Guid, the review text and an int rating.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class SubmitProductReview
	{
		public Guid StoreListingRef { get; set; }
		public string ReviewText { get; set; }
		public int Rating { get; set; }
	}
}
