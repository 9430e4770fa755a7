/*
 * Holds an optional long publisher id; null means no publisher is given.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class GetSpotlightProducts
	{
		public long? PublisherId { get; set; }
	}
}
