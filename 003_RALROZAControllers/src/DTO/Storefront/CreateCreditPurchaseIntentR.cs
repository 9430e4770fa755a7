/*
 * Holds three strings: a storefront socket id, a payment intent id and a client secret.
 */
using System;

namespace Controllers.DTO.Storefront
{
	public class CreateCreditPurchaseIntentR
	{
		public string StorefrontSocketId { get; set; }
		public string PaymentIntentId { get; set; }
		public string ClientSecret { get; set; }
	}
}
