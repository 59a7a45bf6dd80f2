using System;


namespace CommonHelpers
{
  //===========================================================================
  public delegate void HCloseHandleCallback(IntPtr handle);
}
