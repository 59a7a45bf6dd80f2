/*
 * Releases mouse capture on the main thread, first clearing WPF capture through
 * Mouse.Capture(null), then calling the window helper's TryReleaseCapture.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using CommonHelpers;

namespace UserWin
{
    public static class UXMouse
    {
        static UXMouse()
        {
            UserWin_Library.Access();
        }

        public static void ReleaseCapture()
        {
            HProgram.VerifyInMainThread();

            Mouse.Capture(null);
            UHWndHelpers.TryReleaseCapture();
        }
    }
}
