/*
 * Holds the Guid of a single store listing and nothing else.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class GetStoreListing
	{
		public Guid StoreListingRef { get; set; }
	}
}
