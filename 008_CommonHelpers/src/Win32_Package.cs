using System.Security;


namespace CommonHelpers
{
  //===========================================================================
  internal class Win32_Package
  {
  } // End of class Win32_Package
}
