using System;


namespace CommonHelpers
{
  //===========================================================================
  /// <summary>
  /// The system utilities part implemented in CommonHelpers.CPP and loaded by SysUtilsHlp; its
  /// callers use no members of it.
  /// </summary>
  public interface ISysHelpers_SysUtils
  {
  } // End of interface ISysHelpers_SysUtils
}
