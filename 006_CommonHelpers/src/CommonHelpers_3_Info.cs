/*
 * Compile-time constants describe the library's assembly identity, build configuration and target
 * framework, plus one version read at runtime. AssemblyProduct is joined from the assembly name,
 * ConfigurationName and TargetFramework. The two configuration flags are constants, so the
 * properties over them return the same value on every call.
 */
using System;
using System.Reflection;
using System.Security;

using CommonHelpers;

namespace CommonHelpers
{
    public static class CommonHelpers_3_Info
    {
        public const string AssemblyName = "CommonHelpers.3";
        public const string ModuleName = "CommonHelpers.3.dll";

        public const string ProductTitle = "CommonHelpers library";

        public const string VersionString = "2021.01.18.0";

        public const string TargetFramework = "net5.0-windows";

        public const string CompanyName = "John Q.Sample";
        public const string ProductName = "CommonHelpers lib.";

        public const string AssemblyDescription = "CommonHelpers library (.NET)";

        public const string CopyrightString = "© John Q.Sample, 2020";
        public const string Authors = "John Q.Sample";

        public const string ConfigurationName = "Debug";
        public const string AssemblyProduct = "CommonHelpers.3" + " (" + ConfigurationName + "; " + TargetFramework + ")";
        public const bool DebugConfigurationFlag = true;
        public const bool ReleaseConfigurationFlag = false;

        public static bool IsDebugConfiguration { get { return DebugConfigurationFlag; } }
        public static bool IsReleaseConfiguration { get { return ReleaseConfigurationFlag; } }

        /// <summary>
        /// Read from the executing assembly's metadata when the class is first initialized, so it
        /// can differ from VersionString; NotNullInterpreter_CH.NN receives the possibly-null
        /// Version from GetName.
        /// </summary>
        public static readonly Version Version = NotNullInterpreter_CH.NN(Assembly.GetExecutingAssembly().GetName().Version);
    }
}
