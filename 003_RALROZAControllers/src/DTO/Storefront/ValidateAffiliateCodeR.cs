/*
 * Holds three nullable values: an affiliate code id, a reduction amount and a reduction type.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class ValidateAffiliateCodeR
	{
		public long? AffiliateCodeId { get; set; }
		public int? ReductionAmount { get; set; }
		public int? ReductionType { get; set; }
	}
}
