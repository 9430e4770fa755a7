/*
 * Holds the long id of one licence and nothing else.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class HideLicence
	{
		public long LicenceId { get; set; }
	}
}
