/*
 * Releases mouse capture from whichever element holds it; callable only on the main thread.
 */
using System.Windows;
using System.Windows.Input;


namespace LorvoZo
{
  public static class XHMouse
  {
    static XHMouse()
    {
      LorvoZo_Windows.Access();
    }


    public static void ReleaseCapture()
    {
      XHProgram.VerifyInMainThread();

      Mouse.Capture(null);
    }
  }


}
