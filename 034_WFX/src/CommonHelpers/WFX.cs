using System;
using System.Windows.Forms;
using System.Security.Permissions;
using CommonHelpers;

namespace CommonHelpers
{
    /// <summary>
    /// Holds build metadata as compile-time constants so they can feed attribute arguments; only
    /// Version is read at run time.
    /// </summary>
    public static class WFX_Info
    {
        /// <summary>
        /// A constant holding the value of the version string; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string VersionString = "2019.05.23.0";

        /// <summary>
        /// A constant holding the value of the assembly's name; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string AssemblyName = "WFX";

        /// <summary>
        /// A constant holding the value of the module's name; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string ModuleName = "WFX.dll";

        /// <summary>
        /// A constant holding the product's title; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string ProductTitle = "Windows Forms Extensions";


        /// <summary>
        /// A constant identifying the target framework (net4.6)
        /// </summary>
        public const string TargetFramework = "net4.6";

        /// <summary>
        /// A constant identifying the configuration (Debug or Release). The properties 
        /// <b>CommonHelpers.WFX_Info.IsDebugConfiguration</b> and 
        /// <b>CommonHelpers.WFX_Info.IsReleaseConfiguration</b> can 
        /// be used to differentiate; they depend on the actual configuration.
        /// </summary>
        public const string ConfigurationName = "Debug";

        /// <exclude></exclude>
        public static bool IsDebugConfiguration
        {
            // Returns a const, so the value is fixed when this assembly is built, not when a
            // caller runs.
            get { return DebugConfigurationFlag; }
        }
        /// <exclude></exclude>
        public static bool IsReleaseConfiguration
        {
            // Always the opposite of IsDebugConfiguration, since both come from paired constants
            // set together.
            get { return ReleaseConfigurationFlag; }
        }

        /// <summary>
        /// A constant holding the value of the company name; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string CompanyName = "Example Author";

        /// <summary>
        /// A constant holding the value of the product name; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string ProductName = "WFX Lib";

        /// <summary>
        /// A constant holding the value of the assembly's description; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string AssemblyDescription = "Windows Forms Extensions (.NET)";


        /// <summary>
        /// A public field of type <b>System.Version</b>, holding the version of the library.
        /// The fields' value has been taken from the <b>AssemblyVersionAttribute</b> that 
        /// has been associated with this library's assembly.
        /// </summary>
        public readonly static Version Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

        /// <summary>
        /// A constant holding the value of the copyright string; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string CopyrightString = "© Example Author, 2009";

        /// <summary>
        /// A constant holding the value of the assembly's authors; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string Authors = "Example Author";

        /// <summary>
        /// A constant holding the value of the assembly's product; can be used 
        /// when declaring the value of an attribute that requires a constant 
        /// as an argument.
        /// </summary>
        public const string AssemblyProduct = "WFX (Debug; net4.6)";

        /// <summary>
        /// A constant that can be used in conditional compilation; for details, 
        /// see the description of the <b>ConditionalAttribute</b> class.
        /// </summary>
        public const bool DebugConfigurationFlag = true;

        /// <summary>
        /// A constant that can be used in conditional compilation; for details, 
        /// see the description of the <b>ConditionalAttribute</b> class.
        /// </summary>
        public const bool ReleaseConfigurationFlag = false;
    }


    // Left out of the build: an empty repeat of WFX.Win32 (src/Win32.cs), which is the one built.
#if false
    /// <exclude></exclude>
    /// <remarks>Not intended for end-use.</remarks>
    internal class Win32
    {
    }
#endif

}
