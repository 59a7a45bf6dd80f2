/*
 * Creates one shared ISysHelpers_SysUtils implementation during static initialization, which the
 * empty Access method triggers. CommonHelpers_SysUtils and FFM are initialized first. The type is
 * then loaded by name by reflection; GetType with true throws if it is missing, and the cast fails
 * if the type does not implement the interface.
 */
namespace CommonHelpers
{
  //===========================================================================
  internal static class SysUtilsHlp
  {
    // ************************** External Access ****************************

    public static void Access() { }

    public static readonly ISysHelpers_SysUtils Impl;

    // ************************* Interior Surface ****************************

    static SysUtilsHlp()
    {
      CommonHelpers_SysUtils.Access();
      FFM.Access();
      Impl = (ISysHelpers_SysUtils)HType.CreateInstance(CommonHelpersLibrary
                                              .GetOrLoadCommonHelpersAssembly_CPP()
                                              .GetType("CommonHelpers.SysHelpers_SysUtils", true));
    }
  } // End of class SysUtilsHlp
}
