/*
 * Holds a credit pack id, in Controllers.DTO.Storefront rather than under RALROZA.
 */
using System;

namespace Controllers.DTO.Storefront
{
	public class CreateCreditPurchaseIntent
	{
		public string CreditPackId { get; set; }
	}
}
