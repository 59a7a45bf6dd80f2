namespace WFX
{
    /// <summary>
    /// Windows message numbers that the application's message filter compares with.
    /// </summary>
    internal static class Win32_Constants
    {
        /// <summary>
        /// Posted when a timer set with SetTimer (or a System.Windows.Forms.Timer) elapses.
        /// </summary>
        public const uint WM_TIMER = 0x0113;
    }
}
