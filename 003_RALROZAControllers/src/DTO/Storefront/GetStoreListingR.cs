/*
 * Holds the data of one listing and its title images, as a dictionary from Guid to raw bytes.
 */
using System;
using System.Collections.Generic;
using Common.StoreFront;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class GetStoreListingR
	{
		public IStoreListingComm StoreListingData { get; set; }
		public Dictionary<Guid, byte[]> TitleImages { get; set; }
	}
}
