/*
 * Calling the empty SysLibraryFFM.Access runs its static constructor, which in turn triggers
 * PAccessHlp's initialization before anything in the class is used.
 */
using System.Diagnostics.CodeAnalysis;


namespace CommonHelpers
{
  //===========================================================================
  public static class SysLibraryFFM
  {
    // ************************** External Access ****************************
    public static void Access() { }

    // ************************* Interior Surface ****************************
    static SysLibraryFFM()
    {
      PAccessHlp.Access();
    }
  } // End of class SysLibraryFFM
}
