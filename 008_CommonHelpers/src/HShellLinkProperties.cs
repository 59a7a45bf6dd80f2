/*
 * Supplies the static part of HShellLinkProperties: type initialization that first triggers
 * CommonHelpers_SysUtils, and a PATHEXT reader used by the executable-path test and the rollback
 * snapshot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using static System.Environment;


namespace CommonHelpers
{
  //===========================================================================
  // [ShellLinkProperties @ NoPCL(+); DCore/CommonHelpers.Sys(+); DCore/CommonHelpers(+)]
  public partial class HShellLinkProperties
  {
    // ************************* Interior Surface ****************************

    static HShellLinkProperties()
    {
      CommonHelpers_SysUtils.Access();
    }

    // ---------------------------------------------------------------
    [HOptionalResult]
    private static String GetPathExt()
    {
      // Example: ' .EXE;.BAT ' comes back as '.EXE;.BAT'; a missing variable, or a value that is
      // empty after HString.Trim, gives null.
      String pathExt = GetEnvironmentVariable("PATHEXT");
      if ( pathExt == null ) 
        return null;
      HString.Trim(ref pathExt);
      return HString.EmptyAsNull(pathExt);
    } // End of HShellLinkProperties.GetPathExt
  } // End of class HShellLinkProperties
}
