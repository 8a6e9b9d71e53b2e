namespace GALTAVO.Framework.WinApps
{
	using System;
	using System.Reflection;

	public class AssemblyInfo
	{
		// Public variables.
		public string CompanyName;
		public string ProductName;
		public string CopyrightYear;
		public string CopyrightStringShort;
		public string CopyrightStringLong;
		public string CopyrightStringFull;
		public string VersionString;
		public string VersionStringFull;
		public Version VersionNumber;
		public bool HasVersion;

		public AssemblyInfo(Assembly oAssembly)
		{
            // Get the name of the company, which came from the Assembly file.
            CompanyName = ((AssemblyCompanyAttribute)AssemblyCompanyAttribute.GetCustomAttribute(oAssembly, typeof(AssemblyCompanyAttribute)))?.Company ?? "";

            // Get the name of the product, which is really just the "title" of the executable as defined in the assembly file.
            ProductName = ((AssemblyTitleAttribute)AssemblyTitleAttribute.GetCustomAttribute(oAssembly, typeof(AssemblyTitleAttribute)))?.Title ?? "";

			// Get the version from the assembly file.
			// This is not guaranteed to be set and could be null.
			VersionString = ((AssemblyFileVersionAttribute)AssemblyFileVersionAttribute.GetCustomAttribute(oAssembly, typeof(AssemblyFileVersionAttribute)))?.Version ?? "";

			// Convert the version to a comparable version class.
			VersionNumber = new Version(VersionString);

			// Build the copyright year, abbreviated copyright symnbol and full "VersionString" strings.
			CopyrightYear = "";
			CopyrightStringShort = "";
			CopyrightStringLong = "";

			// Check if we have a version and mark it as valid.
			HasVersion = !VersionString.Equals("");

			// Only set this if we have a version.
			VersionStringFull = HasVersion ? "Version " + VersionString : "";

			// Parse out the copyright year from the 'copyright' string in the Assembly.

			// We parse it instead of using the Copyright Year property, a custom define, because this allows us to leave it as optional if desired.
			// If we used a custom #define, it would be required, which would be a pain for projects that don't already have it.

			#region "Get Copyright year"
			CopyrightYear = "";
			var sAssemblyCopyright = ((AssemblyCopyrightAttribute)AssemblyCopyrightAttribute.GetCustomAttribute(oAssembly, typeof(AssemblyCopyrightAttribute), false))?.Copyright ?? "";
			var cCopyrightSymbol = '©';
			var arrayCopyright = sAssemblyCopyright.Split(new[] { cCopyrightSymbol }, StringSplitOptions.None);

			// Found the copyright symbol, and there's an entry after it.
			if (arrayCopyright.Length > 1)
			{
				// The year should immediately follow the symbol, with no spaces between. We will end up with all of whatever
				// is typed after the copyright symbol a space. We will kill the spaes, them grab the first 4 characters 
				// and test to see if they are digits. If they are we will use them for the year. Otherwise we will leave
				// the year blank and not use the copyright symbol.
				var sTemp = arrayCopyright[1].Trim();
				if (sTemp.Length >= 4)
				{
					var sYear = sTemp.Substring(0, 4);

					int iYear;
					if (int.TryParse(sYear, out iYear))
					{
						CopyrightYear = sYear;
						CopyrightStringShort = cCopyrightSymbol + CopyrightYear;
						CopyrightStringLong = "Copyright " + CopyrightStringShort;
						CopyrightStringFull = CopyrightStringLong + "  " + CompanyName;

					}
				}
			}
			#endregion
		}
	}
}
