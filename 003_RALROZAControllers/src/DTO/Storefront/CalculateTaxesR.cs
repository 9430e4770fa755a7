/*
 * Holds one dictionary that maps string keys to long tax values.
 */
using System;
using System.Collections.Generic;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class CalculateTaxesR
	{
		public Dictionary<string, long> Taxes { get; set; }
	}
}
