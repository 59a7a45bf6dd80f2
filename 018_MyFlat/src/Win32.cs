using System;
using CommonHelpers;
using CommonHelpers._2;
using CommonHelpers._3;

namespace MyFlat
{
    /// <summary>Win32 declarations and consts.</summary>
    internal static class Win32
    {
        #region MessageBox.

        /// <summary>System-modal message box.</summary>
        public const uint MB_SYSTEMMODAL = 0x1000u;

        /// <summary>Information icon.</summary>
        public const uint MB_ICONINFORMATION = 0x40u;

        /// <summary>Display a message box.</summary>
        /// <param name="hWnd">Message box owner handle (any owning window handle casted to <see cref="nint"/>\<see cref="IntPtr"/>).</param>
        /// <param name="strText">String displayed as message box body.</param>
        /// <param name="strCaption">String displayed as message frame header.</param>
        /// <param name="uType">Set of buttons and icon bit flags for message box.</param>
        /// <returns>One of the ID??? integer constants meaning which button was pressed, or 0 if an error occurred.</returns>
        [System.Runtime.InteropServices.DllImport("User32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int MessageBox([HOptional(0)] nint hWnd, string strText, [HOptional(null)] string strCaption, [HOptional(Consts.u4_0)] uint uType);
       
        #endregion
    }
}
