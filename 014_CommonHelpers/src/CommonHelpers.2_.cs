using System;

namespace CommonHelpers
{
    public static class CommonHelpers_2_Info
    {
        public const string AssemblyName = "CommonHelpers.2";
        public const string ModuleName = "CommonHelpers.2.dll";

        /// <summary>
        /// The "product" title.
        /// </summary>
        public const string ProductTitle = "CommonHelpers library";
        public const string VersionString = "2021.01.18.0";
        public static readonly Version Version = new(VersionString);
        public const string TargetFramework = "net5.0-windows";
        public const string CompanyName = "Example Author";
        public const string ProductName = "CommonHelpers lib.";
        public const string AssemblyDescription = "CommonHelpers library (.NET)";
        public const string CopyrightString = "© Example Author, 2009";
        public const string Authors = CompanyName;

#if DEBUG
        public const string ConfigurationName = "Debug";
#elif RELEASE
        public const string ConfigurationName = "Release";
#endif
        public const string AssemblyProduct = AssemblyName + " (" + ConfigurationName + "; " + TargetFramework + ")";

        #region Conditionals

#if DEBUG
        public const bool DebugConfigurationFlag = true;
        public const bool ReleaseConfigurationFlag = false;
        public static bool IsDebugConfiguration => DebugConfigurationFlag && !ReleaseConfigurationFlag;
        public static bool IsReleaseConfiguration => ReleaseConfigurationFlag && !DebugConfigurationFlag;
#elif RELEASE
        public const bool ReleaseConfigurationFlag = true;
        public const bool DebugConfigurationFlag = false;
        public static bool IsReleaseConfiguration => ReleaseConfigurationFlag && !DebugConfigurationFlag;
        public static bool IsDebugConfiguration => DebugConfigurationFlag && !ReleaseConfigurationFlag;
#endif
        #endregion
    }
}
