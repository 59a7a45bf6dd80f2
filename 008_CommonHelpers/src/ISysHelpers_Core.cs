using System;


namespace CommonHelpers
{
  //===========================================================================
  /// <summary>
  /// The core services part that SysHelpers_Core_Impl implements in this library; no caller uses
  /// members of it.
  /// </summary>
  public interface ISysHelpers_Core
  {
  } // End of interface ISysHelpers_Core
}
