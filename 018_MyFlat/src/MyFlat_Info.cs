using System;
using CommonHelpers;

namespace MyFlat
{
    /// <summary>Information about any elements of current assembly (executable or library).</summary>
    /// <remarks>Read-only static class of the assembly information.</remarks>
    public static class MyFlat_Info
    {
        /// <summary>Partial assembly name.</summary>
        public const string AssemblyName = "MyFlat";

        /// <summary>Module file name (.dll or .exe).</summary>
        public const string ModuleName = "MyFlat.dll";

        /// <summary>Load module (application or library) title.</summary>
        public const string ProductTitle = "MyFlat application";

        /// <summary>Application module (.EXE or .DLL) version string.</summary>
        public const string VersionString = "2021.01.18.0";

        /// <summary>Target .NET Framework string.</summary>
        public const string TargetFramework = "net5.0-windows";

        /// <summary>Assembly vendor's company name.</summary>
        public const string CompanyName = "Example Author";

        /// <summary>Application product name.</summary>
        public const string ProductName = "MyFlat app.";

        /// <summary>Application product description.</summary>
        public const string ProductDescription = "Flat owner personal cabinet (sample app.)";

        /// <summary>Copyright string.</summary>
        public const string CopyrightString = "© Example Author, 2020";

        /// <summary>Assembly's authors.</summary>
        public const string Authors = "Example Author";

        /// <summary>Assembly public key token.</summary>
        public const string PublicKeyToken = "1fa2f5a4f1a747ec";

        /// <summary>Assembly public key (signature data).</summary>
        public const string PublicKeyString = @"00240000048000001401000006020000002400005253413100080000010001003171b72233a76c2d73b792b066851bc48945b28840dc357e5c5ecb0c81dcceec897b76e7f568c9ae3533869accba40e071b5d86ac1806e551e9ef6f6e5cb578e26bd54a400397d79c397ac0b4f9583d93e4f6b9cd213d33e88e3a1a72677d9771b0578c081c8abdc37f062ddc9c129c76dfdd1478b68314cb81c9335269cc5b623628058c34027208181621ac706ff2cc23cd0baeb67879436f173de2d433a7caec141743d11dbd829fa93182b9869d4b51f33349cd43846f6cd8453b1495a2beddd1243207b5ba022ee8a39b4ea9dc68b424e6b4838a26872e99098f53d8333282508429eea5db206f4fa5a440eaa992a1375794effdab7ea4b405d866deaa0";

        /// <summary>Assembly configuration name.</summary>
        /// <remarks>This constant in assembly with "Debug" value is a significant mark.</remarks>
        public const string ConfigurationName = "Debug";

        /// <summary>Application module (.EXE or .DLL) version.</summary>
        public static readonly System.Version Version = new System.Version(VersionString);

        /// <summary>Constant <see langword="true"/> meaning "Debug" constant is defined.</summary>
        public const bool DebugConfigurationFlag = true;

        /// <summary>Constant <see langword="false"/> meaning "DEBUG" constant is not defined.</summary>
        public const bool ReleaseConfigurationFlag = false;

        /// <summary>Debug module version flag: <see langword="true"/> means the version of module assembly is "Debug" one.</summary>
        public static bool IsDebugConfiguration { get { return ConfigurationName.EqualsOrdinalIgnoreCase("Debug"); } }

        /// <summary>Release module version flag: <see langword="true"/> means the version of module assembly is "Release" one.</summary>
        public static bool IsReleaseConfiguration { get { return ConfigurationName.EqualsOrdinalIgnoreCase("Release"); } }
    }
}
