/*
 * Key provider that ignores the path, writes a console warning on every call and returns a fixed
 * non-empty string.
 */
using System;
using RALROZA.Interfaces;

namespace RALROZA.Controllers.Utilities
{
	public class EmptyCK : ICK
	{
		public string GetPlatformString(string path)
		{
			Console.WriteLine("USING EMPTYCK PROVIDER. CREATE A VALID CK IMPLEMENTATION FOR THIS PLATFORM.");
			return "arbitraryText";
		}
	}
}
