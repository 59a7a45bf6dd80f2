/*
 * Constant metadata for the core assembly: names, product strings, target framework,
 * configuration, strong-name key data and build-extension flags. Only Version is computed, and it
 * is read from the executing assembly when the class is first used.
 */
using System.Reflection;

namespace bratalio {

public static class urtx_core_info {

  public const string AssemblyName    = "bratalio.core";
  public const string ModuleName      = "bratalio.core.dll";

  public const string ProductTitle    = "bratalio.core library";
  public const string VersionString   = "2022.03.18.2";
  public const string TargetFramework = "net6.0-windows";
  public const string CompanyName     = "Example Author";
  public const string ProductName     = "bratalio.core lib.";
  public const string AssemblyDescription = "BrataLio.NET core API (helpers)";
  public const string Copyright       = "© Example Author, 2022";
  public const string Authors         = "Example Author";

  public const string Configuration   = "Debug";

  public const string AssemblyProduct = "bratalio.core (Debug; Win32; net6.0-windows)";

  /// <summary>
  /// AssemblyName.Version is nullable, so NN applies the not-null check before the value is stored.
  /// </summary>
  public readonly static System.Version Version =
   extensions.NN(Assembly.GetExecutingAssembly().GetName().Version);

  /// <summary>
  /// Hex text of the strong-name public key; PublicKeyToken below is its matching token.
  /// </summary>
  public const string PublicKeyString = "0024000004800000140100000602000000240000525341310008000001000100fd0e3c9eac0633f6e90bf5fc6a197540da40200e33b17ae75a2f544fa3a97803b3d70a8fa74d5e015b7495a1bab91895743ff4a8657810f124128d6b89080b4e58383fe3f81932fbe637b87287456421d5385a252aa53f06e1c3f34ce5ce9ca56bd8a1f21bc503b9e095985add20e56cd4356bef8e2289e008299f89699e59d619d47f3f132316993bae084022bb8ea02fdd3d925450e77f20e19904d6e9411e83de2baeb80041ffd192a21c9bc3447ba4602164651a4145d67e6884afdae21d8c7405d83013d2a72bf6dbed804604f6b3a7a4ba819e2038b3f90de445e7d5a8c953c18a5f70184f8c577ff6af1216d0eaea0c41b49a387ee4c7264d38106598";

  public const string PublicKeyToken = "e3dd32738c2ab63c";

  public const string BuildExtension = ".standard";

  /// <summary>
  /// These flags repeat the urtx and urtx_core properties as constants. C# copies const values into
  /// the assemblies that reference them, so changing one also needs those assemblies to be rebuilt.
  /// </summary>
  public const bool BuildExtFlag_Standard = true;
  public const bool BuildExtFlag_Plus = true;
  public const bool BuildExtFlag_Win32 = false;
  public const bool BuildExtFlag_Wasm = false;

  public const bool IsDebug = true;
  public const bool IsRelease = false;

} // urtx_core_info

}
