/*
 * Holds the library's identity and build metadata as compile-time constants, plus one runtime
 * Version object; nothing here runs logic, and other code only reads these values.
 */
namespace DataHelpers.SQL;

using System;

public static class DataHelpersSQL_Info
{
    /// <summary>
    /// Every member except Version is a const, so its value is copied into any assembly that reads
    /// it when that assembly compiles; a change here reaches that assembly only after it is
    /// rebuilt.
    /// </summary>
    public const string AssemblyName = @"DataHelpers.SQL";
    public const string ModuleName = @"DataHelpers.SQL.dll";
    public const string ProductTitle = @"DataHelpers.SQL library";
    public const string VersionString = @"2022.03.18.2";
    public const string TargetFramework = @"net6.0";
    public const string CompanyName = @"Alex N. Sample";
    public const string ProductName = @"DataHelpers.SQL lib.";
    public const string AssemblyDescription = @"BrataLio.NET API for SQL (helpers)";
    public const string Copyright = @"© Alex N. Sample, 2022";
    public const string Authors = @"Alex N. Sample";
    public const string Configuration = @"Debug";
    public const string AssemblyProduct = @"DataHelpers.SQL (Debug; net6.0)";

    public const string PublicKeyString = "0024000004800000140100000602000000240000525341310008000001000100fd0e3c9eac0633f6e90bf5fc6a197540da40200e33b17ae75a2f544fa3a97803b3d70a8fa74d5e015b7495a1bab91895743ff4a8657810f124128d6b89080b4e58383fe3f81932fbe637b87287456421d5385a252aa53f06e1c3f34ce5ce9ca56bd8a1f21bc503b9e095985add20e56cd4356bef8e2289e008299f89699e59d619d47f3f132316993bae084022bb8ea02fdd3d925450e77f20e19904d6e9411e83de2baeb80041ffd192a21c9bc3447ba4602164651a4145d67e6884afdae21d8c7405d83013d2a72bf6dbed804604f6b3a7a4ba819e2038b3f90de445e7d5a8c953c18a5f70184f8c577ff6af1216d0eaea0c41b49a387ee4c7264d38106598";
    

    public const string PublicKeyToken = @"e3dd32738c2ab63c";
    /// <summary>
    /// Version is static readonly rather than const because System.Version is a class; it is built
    /// from separate integers, so it and VersionString have to be edited together to stay in step.
    /// </summary>
    public static readonly Version
    Version = new Version(2022, 3, 18, 2);


    public const string BuildExtension = ".standard";

    public const bool BuildExtFlag_Standard = true;
    public const bool BuildExtFlag_Plus = true;


    public const bool BuildExtFlag_Win32 = false;
    public const bool BuildExtFlag_Wasm = false;


    public const bool IsDebug = true;
    /// <summary>
    /// IsRelease is computed from IsDebug at compile time, so the two are always opposite and only
    /// IsDebug needs editing.
    /// </summary>
    public const bool IsRelease = !IsDebug;







}// public static class DataHelpersSQL_Info
