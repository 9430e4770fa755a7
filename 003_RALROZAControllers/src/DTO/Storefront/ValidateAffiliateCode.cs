/*
 * Holds an affiliate code string and a long publisher id.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class ValidateAffiliateCode
	{
		public string AffiliateCode { get; set; }
		public long PublisherId { get; set; }
	}
}
