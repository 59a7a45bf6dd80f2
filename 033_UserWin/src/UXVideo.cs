/*
 * Derives the effective DPI by dividing the system's pixel resolution by WPF's device-independent
 * primary screen size, and uses it to convert between WPF units and pixels. Each DpiX or DpiY read
 * queries the system again.
 */
using System;
using System.Windows;
using System.Security.Permissions;

using CommonHelpers;

namespace UserWin
{
    [SecurityPermission(SecurityAction.LinkDemand, Unrestricted = true)]
    public static class UXVideo
    {
        public const double StardardDpi = 96;

        static UXVideo()
        {
            UserWin_Library.Access();
        }

        public static double DpiX
        {
            get
            {
                // A zero metric is rejected because it would give a DPI of 0 and infinite results
                // in the pixel-to-unit conversions.
                int screenResX = Win32.GetSystemMetrics(16);

                if (screenResX == 0)
                    throw new HOperationFailedException("Can not obtain horizontal screen resolution.");

                // Example: 1920 pixels over a 1536-unit width gives 1920 / 1536 * 96 = 120 DPI.
                return screenResX / SystemParameters.FullPrimaryScreenWidth * StardardDpi;
            }
        }

        public static double DpiY
        {
            get
            {
                int screenResY = Win32.GetSystemMetrics(17);

                if (screenResY == 0)
                    throw new HOperationFailedException("Can not obtain vertical screen resolution.");

                return screenResY / SystemParameters.FullPrimaryScreenHeight * StardardDpi;
            }
        }

        public static int UnitsToPixelsX(double unitsX)
        {
            // With DpiX 120, 100 units gives Round(125.0) = 125 pixels; checked turns a result
            // outside the int range into an OverflowException.
            return checked((int)Math.Round(unitsX * DpiX / StardardDpi));
        }

        public static int UnitsToPixelsY(double unitsY)
        {
            return checked((int)Math.Round(unitsY * DpiY / StardardDpi));
        }

        public static double PixelsToUnitsX(int pixelsX)
        {
            // Inverse of UnitsToPixelsX without rounding: 125 pixels at 120 DPI gives 100 units.
            return pixelsX / DpiX * StardardDpi;
        }

        public static double PixelsToUnitsY(int pixelsY)
        {
            return pixelsY / DpiY * StardardDpi;
        }
    }
}
