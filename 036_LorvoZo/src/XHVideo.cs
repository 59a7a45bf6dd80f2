/*
 * Estimates screen DPI from the ratio of Win32 full-screen pixels to WPF device-independent units,
 * and converts between the two.
 */
using System;
using System.Security.Permissions;
using System.Windows;


namespace LorvoZo
{
  [SecurityPermission(SecurityAction.LinkDemand, Unrestricted = true)]
  public static class XHVideo
  {
    static XHVideo()
    {
      LorvoZo_Windows.Access();
    }


    public const double StardardDpi = 96;


    public static double DpiX
    {
      get
      {
        // SM_CXFULLSCREEN
        int screenResX = Win32.GetSystemMetrics(16);
        if (screenResX == 0)
          throw new XHOperationFailedException("Can not obtain horizontal screen resolution.");

        // For example, 1920 pixels over 1536 units gives 1920/1536*96 = 120 DPI; a zero from
        // GetSystemMetrics throws instead.
        return screenResX/SystemParameters.FullPrimaryScreenWidth*StardardDpi;
      }
    }


    public static double DpiY
    {
      get
      {
        // SM_CYFULLSCREEN
        int screenResY = Win32.GetSystemMetrics(17);
        if (screenResY == 0)
          throw new XHOperationFailedException("Can not obtain vertical screen resolution.");

        return screenResY/SystemParameters.FullPrimaryScreenHeight*StardardDpi;
      }
    }


    public static int UnitsToPixelsX(double unitsX)
    {
      // Rounded with Math.Round's default round-to-even rule: 10 units at 120 DPI is 12.5, which
      // gives 12. Inside the checked block, a result outside int range throws OverflowException.
      checked { return (int) Math.Round(unitsX * DpiX / StardardDpi); }
    }


    public static int UnitsToPixelsY(double unitsY)
    {
      checked { return (int) Math.Round(unitsY * DpiY / StardardDpi); }
    }


    public static double PixelsToUnitsX(int pixelsX)
    {
      // Each call reads DpiX again, so the system metrics are queried on every conversion.
      return pixelsX / DpiX * StardardDpi;
    }


    public static double PixelsToUnitsY(int pixelsY)
    {
      return pixelsY / DpiY * StardardDpi;
    }
  }


}
