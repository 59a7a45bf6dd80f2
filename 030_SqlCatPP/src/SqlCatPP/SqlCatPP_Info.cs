using System;
using System.Reflection;

#if     DEBUG
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SqlCatPPTests")]
[assembly: System.Runtime.InteropServices.Guid("d886ba90-23b3-43cb-af1b-c2e961cebdf8")]
#else
[assembly: System.Runtime.InteropServices.Guid("04d3f245-4bc8-4e9f-aa24-da37598546aa")]
#endif

namespace SqlCatPP
{
    public static class SqlCatPP_Info
    {
		public const string AssemblyName = "SqlCatPP";
		public const string ModuleName = "SqlCatPP.dll";
		public const string ProductTitle = "SqlCatPP";

		public static readonly Version Version = Assembly.GetExecutingAssembly().GetName().Version;
		public const string VersionString = "2022.08.16.0";
		public const string TargetFramework = "net4.0";

		public const string CompanyName		 = "Sergei Y.Callania";
		public const string ProductName		 = "SqlCatPP utilily";
		public const string AssemblyDescription = "SQL-file concatenation & Preprocessing utility";
		public const string CopyrightString	 = "© Sergei Y.Callania, 2020";
		public const string Authors     		 = "Sergei Y.Callania";
		public const string Title       		 = ProductName;
		public const string SimpleTitle 		 = ProductTitle;

		public const string CopyrightCON = "(c) Sergei Y.Callania, 2020";
		public const string ConfigurationName  = 
#if     DEBUG
			"Debug"
#else
			"Release"
#endif
		;
		public const string AssemblyProduct = ProductTitle + " (" + ConfigurationName + "; " + TargetFramework + ")";
		public const string VersionStringEx = VersionString + " (" + ConfigurationName + ")";
		public const string VersionStringExCON = VersionString + " (" +
#if     DEBUG
			"D"
#else
			"R"
#endif
			+ ")";

        public const bool DebugConfigurationFlag = 
#if     DEBUG
			true;
#else
			false;
#endif
		public const bool ReleaseConfigurationFlag = !DebugConfigurationFlag;

        public static bool IsDebugConfiguration { get => DebugConfigurationFlag; }
        public static bool IsReleaseConfiguration { get => ReleaseConfigurationFlag; }
	}
}
