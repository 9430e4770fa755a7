/*
 * Holds a sequence of IExtendedHeader in the lower-case property rootNodes.
 */
using System;
using System.Collections.Generic;
using RALROZA.Model.Interfaces.MetaContent;

namespace RALROZA.Controllers.DTO
{
	public class TocGetInitialR
	{
		public IEnumerable<IExtendedHeader> rootNodes { get; set; }
	}
}
