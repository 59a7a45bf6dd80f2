using System;

namespace CommonHelpers
{
	public static class CommonHelpers_3_Info
	{
		// AssemblyName
		public const string AssemblyName = @"CommonHelpers.3";

		public const string ModuleName = AssemblyName + @".dll";

		// AssemblyTitle
		public const string ProductTitle = @"CommonHelpers library";

		public static readonly Version Version = new Version(2021,1,18,0);

		public const string VersionString = "2021.01.18.0";

		public const string TargetFramework = "net5.0";

		public const string CompanyName = @"Jon Q.Sample";

		public const string ProductName = @"CommonHelpers lib.";

		public const string AssemblyDescription = ProductTitle + @" (.NET)";

		public const string CopyrightString = @"© Jon Q.Sample, 2020";

		// Indicates whether it is a `Debug` or a `Release` build or some other kind
		public const string ConfigurationName =
#if DEBUG
		@"Debug"
#else
		@"Release"
#endif
		;

		public static bool IsDebugConfiguration
		{
			get
			{
#if DEBUG
				return true;
#else
			return false;
#endif
			}
		} // IsDebugConfiguration

		public static bool IsReleaseConfiguration
		{
			get
			{
#if DEBUG
				return false;
#else
			return true;
#endif
			}
		} // IsReleaseConfiguration

		public const bool DebugConfigurationFlag =
#if DEBUG
		true
#else
			false
#endif
		;

		public const bool ReleaseConfigurationFlag = !DebugConfigurationFlag;

		public const string Authors = @"Jon Q.Sample";

		public const string AssemblyProduct = AssemblyName + " (" + ConfigurationName + "; " + TargetFramework + ")";
	} // class CommonHelpers_3_Info
}
