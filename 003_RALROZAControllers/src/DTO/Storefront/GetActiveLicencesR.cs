/*
 * Holds a sequence of ILicenceTitles, which stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using Common.StoreFront;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class GetActiveLicencesR
	{
		public IEnumerable<ILicenceTitles> Licences { get; set; }
	}
}
