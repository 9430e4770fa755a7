/*
 * Holds a LibraryConfigComm, a name and a Guid publisher reference.
 */
using System;
using RALROZA.Model;

namespace RALROZA.Controllers.DTO.Storefront
{
	public class GetPublisherInfoR
	{
		public LibraryConfigComm LibraryConfig { get; set; }
		public string Name { get; set; }
		public Guid PublisherRef { get; set; }
	}
}
