/*
 * Shared sound types: BeepsLayout pairs an HSound with a beep array, the two delegates are the
 * shapes of HSound's play and abort callbacks, and HSounds holds named static sound instances and
 * the default layouts.
 */
namespace CommonHelpers
{
    internal class BeepsLayout
    {
        public readonly HSound Sound;
        public readonly double[] Beeps;
    }        

    public delegate bool HPlaySoundCallback(HSound sound, bool synchronously);
    /// <summary>
    /// HSound.Abort returns null when no such callback is set.
    /// </summary>
    public delegate bool? HAbortSoundCallback();

    public class HSounds
    {
        public static readonly HSound None;
        public static readonly HSound Default;
        public static readonly HSound Success;
        public static readonly HSound NotSuccess;
        public static readonly HSound Information;
        public static readonly HSound Error;
        public static readonly HSound Failure;
        public static readonly HSound Warning;
        public static readonly HSound Exclamation;
        public static readonly HSound Question;
        public static readonly HSound Confirmation;
        public static readonly HSound Disabled;

        internal static readonly BeepsLayout[] DefaultBeepsLayouts;
    }
}
