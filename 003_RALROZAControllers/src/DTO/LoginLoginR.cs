/*
 * A plain property bag: a session Guid, a StatusCode result, a library key, user and display
 * names, two allowed-action flags, and a sequence of IPermission values.
 */
using System;
using System.Collections.Generic;
using Common.Communication;
using RALROZA.Common;

namespace RALROZA.Controllers.DTO
{
	public class LoginLoginR
	{
		public Guid Session { get; set; }
		public StatusCode Result { get; set; }
		public string LibraryKey { get; set; }
		public string Username { get; set; }
		public string DisplayName { get; set; }
		public bool IsContentManipulationAllowed { get; set; }
		public bool IsLibraryDragAllowed { get; set; }
		public IEnumerable<IPermission> UserPermissions { get; set; }
	}
}
