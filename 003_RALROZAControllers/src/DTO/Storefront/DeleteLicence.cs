/*
 * Holds the long id of one licence and nothing else.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class DeleteLicence
	{
		public long LicenceId { get; set; }
	}
}
