/*
 * Holds an int publisher id, where the other storefront classes use long.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class GetPublisherInfo
	{
		public int PublisherId { get; set; }
	}
}
