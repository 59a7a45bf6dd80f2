/*
 * Holds compile-time identity text for the assembly and exposes its build configuration as
 * constants and read-only properties. The string and Boolean members are const, so other
 * assemblies copy their values in when they compile. The Version field is static readonly and is
 * read at run time.
 */
using System;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Информация об экземпляре библиотеки CommonHelpers для WebAssembly посредством Blazor
  /// </summary>
  public static class CommonHelpers_Info {
    public const string AssemblyName = "CommonHelpers.WASM";
    public const string ModuleName = "CommonHelpers.WASM.dll";
    public const string ProductTitle = "CommonHelpers library (Blazor-WASM)";
    /// <summary>
    /// VersionString and the Version field below hold the same four parts in two forms, so changing
    /// one without the other makes them disagree.
    /// </summary>
    public const string VersionString = "2021.01.18.0";
    public const string TargetFramework = "net5.0";
    public const string CompanyName = "Example Author";
    public const string ProductName = "CommonHelpers lib. (Blazor-WASM)";
    public const string AssemblyDescription = "CommonHelpers library (.NET)";
    public const string CopyrightString = "© Example Author, 2020";
    public const string Authors = "Example Author";
    /// <summary>
    /// ConfigurationName, AssemblyProduct and DebugConfigurationFlag describe the same build and
    /// should be kept in step.
    /// </summary>
    public const string ConfigurationName = "Debug";
    public const string AssemblyProduct = "CommonHelpers.WASM (Debug; net5.0)";
    /// <summary>
    /// PublicKeyString is the hex form of the strong-name public key, and PublicKeyToken is the
    /// short form tied to that key, so editing only one of them leaves the pair mismatched.
    /// </summary>
    public const string PublicKeyString = "00240000048000001401000006020000002400005253413100080000010001003171b72233a76c2d73b792b066851bc48945b28840dc357e5c5ecb0c81dcceec897b76e7f568c9ae3533869accba40e071b5d86ac1806e551e9ef6f6e5cb578e26bd54a400397d79c397ac0b4f9583d93e4f6b9cd213d33e88e3a1a72677d9771b0578c081c8abdc37f062ddc9c129c76dfdd1478b68314cb81c9335269cc5b623628058c34027208181621ac706ff2cc23cd0baeb67879436f173de2d433a7caec141743d11dbd829fa93182b9869d4b51f33349cd43846f6cd8453b1495a2beddd1243207b5ba022ee8a39b4ea9dc68b424e6b4838a26872e99098f53d8333282508429eea5db206f4fa5a440eaa992a1375794effdab7ea4b405d866deaa0";
    public const string PublicKeyToken = "1fa2f5a4f1a747ec";

    public static readonly Version Version = new Version(2021, 1, 18, 0);

    #region Флаги конфигурации
    /// <summary>
    /// Флаг конфигурации, в которой собрана текущая версия библиотеки: DEBUG
    /// </summary>
    public const Boolean DebugConfigurationFlag   = true;
    /// <summary>
    /// Флаг конфигурации, в которой собрана текущая версия библиотеки: НЕ DEBUG
    /// </summary>
    public const Boolean ReleaseConfigurationFlag = ! DebugConfigurationFlag;


    /// <summary>
    /// ReleaseConfigurationFlag is defined as the negation of DebugConfigurationFlag, so exactly
    /// one of these two properties returns true.
    /// </summary>
    public static Boolean IsDebugConfiguration {
      get { return DebugConfigurationFlag; }
    }

    public static Boolean IsReleaseConfiguration {
      get { return ReleaseConfigurationFlag; }
    }
    #endregion
  }
}
