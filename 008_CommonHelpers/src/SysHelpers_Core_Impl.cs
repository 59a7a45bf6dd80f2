/*
 * Forces CommonHelpers_PAccess to initialize the first time SysHelpers_Core_Impl is touched;
 * calling its empty Access method is enough to run the static constructor.
 */
namespace CommonHelpers
{
  //===========================================================================
  internal class SysHelpers_Core_Impl : ISysHelpers_Core
  {
    // ************************** External Access ****************************
    public static void Access() { }

    // ************************* Interior Surface ****************************
    static SysHelpers_Core_Impl()
    {
      CommonHelpers_PAccess.Access();
    }
  } // End of class SysHelpers_Core_Impl
}
