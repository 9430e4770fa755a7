/*
 * Holds a payment method, a payment intent id and a credit pack id as strings.
 */
using System;

namespace Controllers.DTO.Storefront
{
	public class ExecuteCreditPurchase
	{
		public string PaymentMethod { get; set; }
		public string PaymentIntentId { get; set; }
		public string CreditPackId { get; set; }
	}
}
