using System;

namespace LorvoZo
{
  // Entry of the full-functional mode of the library: accessible once the environment fits the
  // mode and the program is specified as the process owner (LorvoZoLibInitFlags.FullFunctionalMode
  // specifies it). Access throws while the mode is not available.
  internal static class CoreSysHelpers
  {
    private static volatile bool _IsAccessible_;

    static CoreSysHelpers()
    {
      LorvoZo_Core.Access();
    }

    public static void Access()
    {
      if( _IsAccessible_ )
        return;

      LorvoZoLibrary.VerifyEnvironmentForFFM();

      if( !XHProgram.IsProcessOwner )
        throw new InvalidOperationException( "Full-functional mode requires the program to be the process owner." );

      _IsAccessible_ = true;
    }
  } // CoreSysHelpers class
}
