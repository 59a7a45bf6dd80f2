/*
 * Defines the predefined sound identities and a default beep pattern for most of them. HSound has
 * no instance fields, so the HSounds objects differ only by reference, which is how HSound.Play
 * compares them with == and matches BeepsLayout.Sound. DefaultBeepsLayouts pairs each sound with
 * an array of numbers that HSound.Play passes to HBeeper.Play when no callback handles the sound.
 */
namespace CommonHelpers
{
    #region class BeepsLayout

    #pragma warning disable

    class BeepsLayout
    {
        public readonly HSound Sound;
        /// <summary>
        /// Passed unchanged to HBeeper.Play, which gives the numbers their meaning.
        /// </summary>
        public readonly double[] Beeps;

        public BeepsLayout(HSound sound, double[] beeps)
        {
            Sound = sound;
            Beeps = beeps;
        }
    }

    #pragma warning restore 
    
    #endregion

    public class HSounds
    {
        /// <summary>
        /// HSound.Play skips playback entirely for this sound.
        /// </summary>
        public static readonly HSound None;
        /// <summary>
        /// Has no entry in DefaultBeepsLayouts, so without a callback it plays nothing.
        /// </summary>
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

        /// <summary>
        /// HSound.Play searches this linearly, so if a sound appeared twice only its first entry
        /// would be used.
        /// </summary>
        internal static readonly BeepsLayout[] DefaultBeepsLayouts;

        static HSounds()
        {
            // The sounds are created before DefaultBeepsLayouts is built. Building the layouts
            // first would store null in each BeepsLayout.Sound, and no sound would then match.
            None        = new HSound();
            Default     = new HSound();

            Success     = new HSound();
            NotSuccess  = new HSound();
            Information = new HSound();
            Error       = new HSound();
            Failure     = new HSound();
            Warning     = new HSound();
            Exclamation = new HSound();
            Question    = new HSound();
            Confirmation = new HSound();
            Disabled    = new HSound();

            CommonHelpers_Plus.Access();

            DefaultBeepsLayouts = new[]
            {
                new BeepsLayout(Success, new double[] {1, 1, 2, 1}),
                new BeepsLayout(NotSuccess, new[] {0.5, 3}),
                new BeepsLayout(Information, new double[] {1, 1}), 
                new BeepsLayout(Error, new double[] {2, 2}), 
                new BeepsLayout(Failure, new double[] {2, 2}), 
                new BeepsLayout(Warning, new double[] {1, 1}), 
                new BeepsLayout(Exclamation, new double[] {1, 1}), 
                new BeepsLayout(Question, new double[] {1, 1}),
                new BeepsLayout(Confirmation, new double[] {1, 1}),
                new BeepsLayout(Disabled, new double[] {2, 1}),
            };
        }
    }
}
