/*
 * Holds one Boolean, Success, which stays false unless it is set.
 */
using System;

namespace Controllers.DTO.Storefront
{
	public class ExecuteCreditPurchaseR
	{
		public bool Success { get; set; }
	}
}
