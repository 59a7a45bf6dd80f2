/*
 * Exposes build-target facts as constant flags with matching read-only properties: Win32 and
 * legacy .NET are true, and WebAssembly is false.
 */
using System;


namespace CommonHelpers
{
  //===========================================================================
  internal static class CompilationSys
  {
    // ************************** External Access ****************************

    // ************************* Interior Surface ****************************
    public const Boolean Win32Flag       = true;
    public const Boolean WasmFlag        = false;
    public const Boolean DotNetLegacyFlag = true;

    /// <summary>
    /// Each property returns a constant, so branches that test these properties are fixed for a
    /// given build.
    /// </summary>
    public static Boolean IsWin32
    {
      get { return Win32Flag; }
    }

    public static Boolean IsWASM
    {
      get { return WasmFlag; }
    }

    public static Boolean IsDotNetLegacy
    {
      get { return DotNetLegacyFlag; }
    }
  } // End of class CompilationSys
}
