/*
 * An empty class, so an instance of it holds no values at all.
 */
using System;

namespace Controllers.DTO.Storefront
{
	public class PurchaseUnitProductR
	{
	}
}
