using System;
using System.Reflection;



namespace CommonHelpers {
    /// <summary>
    /// Fixed facts about this library; the runtime Version field below is the only value read from
    /// the loaded assembly, the rest are compile-time constants.
    /// </summary>
    public static class CommonHelpers_2_Info {
        /// <summary>
        /// These are const, so callers compiling against them embed the values and keep the old
        /// ones until they are rebuilt.
        /// </summary>
        public const string
                AssemblyName = "CommonHelpers.2",
                ModuleName = "CommonHelpers.2.dll",
                ProductTitle = "CommonHelpers library",
                VersionString = "2021.01.18.0",
                TargetFramework = "net4.6";


        // constants retrieved from assmebly attributes:
        public const string
                CompanyName = "Example Author",
                ProductName = "CommonHelpers lib.",
                AssemblyDescription = "CommonHelpers library (.NET)",
                CopyrightString = "© Example Author, 2009",
                Authors = "Example Author",
                ConfigurationName = "Debug",
                AssemblyProduct = "CommonHelpers.2 (Debug; net4.6)";

        /// <summary>
        /// Exactly one of these two flags is true; the properties below expose them as non-constant
        /// reads.
        /// </summary>
        public const bool DebugConfigurationFlag = true;
        public const bool ReleaseConfigurationFlag = false;

        /// <summary>
        /// Indicates whether the current code configuration is "Debug".
        /// </summary>
        public static bool IsDebugConfiguration { get { return DebugConfigurationFlag; } }

        /// <summary>
        /// Indicates whether the current code configuration is "Release".
        /// </summary>
        public static bool IsReleaseConfiguration { get { return ReleaseConfigurationFlag; } }


        /// <summary>
        /// Version of THIS library.
        /// </summary>
        public static readonly Version Version = Assembly.GetExecutingAssembly().GetName().Version;
    }
}
