/*
 * Holds a TransactionType from Common.Utility and an int quantity.
 */
using System;
using Common.Utility;

namespace Controllers.DTO.Storefront
{
	public class PurchaseUnitProduct
	{
		public TransactionType TransactionType { get; set; }
		public int Quantity { get; set; }
	}
}
