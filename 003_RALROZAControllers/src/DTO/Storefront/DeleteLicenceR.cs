/*
 * An empty class, so an instance of it holds no values at all.
 */
using System;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class DeleteLicenceR
	{
	}
}
