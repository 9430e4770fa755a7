/*
 * Holds a product id and billing info as a string-to-string dictionary.
 */
using System;
using System.Collections.Generic;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class CalculateTaxes
	{
		public Dictionary<string, string> BillingInfo { get; set; }
		public string ProductId { get; set; }
	}
}
