/*
 * Compile-time constants describing the assembly: its names, title, version, target framework,
 * authorship fields, strong-name key data and build configuration.
 */
using System;
using System.Runtime.CompilerServices;

namespace BookRegistry.Server
{
public static class BookRegistry_Server_Info
	{
		public const string AssemblyName		= "BookRegistry.Server";
		public const string ModuleName			= "BookRegistry.Server.dll";
		public const string ProductTitle		= "BookRegistry app.server";
		public const string VersionString		= "2021.01.18.1";
		public const string TargetFramework		= "net5.0-windows";
		public const string CompanyName			= "Jordan T.Sample";
		public const string ProductName			= "BookRegistry application";
		public const string ProductDescription	= "Sample Web-application based on Blazor-WASM (Server)";
		public const string CopyrightString		= "© Jordan T.Sample, 2020";
		public const string Authors				= "Jordan T.Sample";
		public const string PublicKeyToken		= "1fa2f5a4f1a747ec";
		/// <summary>
		/// The public key and its token identify the strong-name key the assembly is signed with;
		/// treat them as opaque data.
		/// </summary>
		public const string PublicKeyString		= "00240000048000001401000006020000002400005253413100080000010001003171b72233a76c2d73b792b066851bc48945b28840dc357e5c5ecb0c81dcceec897b76e7f568c9ae3533869accba40e071b5d86ac1806e551e9ef6f6e5cb578e26bd54a400397d79c397ac0b4f9583d93e4f6b9cd213d33e88e3a1a72677d9771b0578c081c8abdc37f062ddc9c129c76dfdd1478b68314cb81c9335269cc5b623628058c34027208181621ac706ff2cc23cd0baeb67879436f173de2d433a7caec141743d11dbd829fa93182b9869d4b51f33349cd43846f6cd8453b1495a2beddd1243207b5ba022ee8a39b4ea9dc68b424e6b4838a26872e99098f53d8333282508429eea5db206f4fa5a440eaa992a1375794effdab7ea4b405d866deaa0";
		public const string ConfigurationName	= "Debug";

		/// <summary>
		/// Holds the same four numbers as VersionString, so the two must be edited together.
		/// </summary>
		public static readonly Version Version = new Version(2021,1,18,1);


		/// <summary>
		/// These flags are constants and match ConfigurationName, so any branch on them is fixed
		/// when this build is compiled.
		/// </summary>
		public const bool DebugConfigurationFlag   = true;
		public const bool ReleaseConfigurationFlag = false;

		/// <summary>
		/// The property forms read the flags as ordinary values, so a branch on them is not flagged
		/// by the compiler as unreachable code.
		/// </summary>
		public static bool IsDebugConfiguration   =>   DebugConfigurationFlag;
		public static bool IsReleaseConfiguration =>   ReleaseConfigurationFlag;
		}
	}
