using CommonHelpers;

namespace WFX
{
    /// <summary>
    /// The WFX library's access point: every WFX class calls Access() from its static constructor, so the
    /// libraries WFX rests on (the CommonHelpers core, and CommonHelpers.2 for HConsole) are set up once,
    /// before the first use of any WFX class.
    /// </summary>
    public static class WFX_Library
    {
        static WFX_Library()
        {
            CommonHelpers_Core.Access();
            CommonHelpers_Console.Access();
        }

        /// <summary>
        /// Empty on purpose: calling it makes the static constructor run.
        /// </summary>
        public static void Access()
        {
        }
    }
}
