/*
 * Holds a sequence of ICreditPack values, which stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using Common.StoreFront;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class GetCreditPacksR
	{
		public IEnumerable<ICreditPack> CreditPacks { get; set; }
	}
}
