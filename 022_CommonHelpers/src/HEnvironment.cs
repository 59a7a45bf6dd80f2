using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
  public static class HEnvironment
  {
    public static string DomainUserName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return Environment.UserDomainName + @"\" + Environment.UserName;
      }
    }

    public static ProcessorArchitecture ProcessorArchitecture => HPlatform.ProcessorArchitecture;

    static bool? sm_IsWASM = false;
    /// <summary>
    /// IsWASM is true only when the stored value is exactly true. Null, which only
    /// SpecifyIsWASM(null) produces, reads as false here but stays visible through
    /// IsWASMSpecification.
    /// </summary>
    public static bool IsWASM => sm_IsWASM == true;

    public static bool? IsWASMSpecification => sm_IsWASM;

    public static void SpecifyIsWASM() => sm_IsWASM = true;

    public static void SpecifyIsWASM(bool? value) => sm_IsWASM = value;
  }
}
