using System;

namespace CommonHelpers
{
    #region enum HConsoleInputOptions

    /// <summary>
    /// Flags, so options may be combined, for example RequireNonEmpty | PasswordMasking.
    /// </summary>
    [Flags]
    public enum HConsoleInputOptions
    {
        /// <summary>
        /// Read a line.
        /// </summary>
        None                = 0,

        /// <summary>
        /// Same as <see cref="None"/> while requiers
        /// input to be non-empty.
        /// </summary>
        RequireNonEmpty    = 1,

        /// <summary>
        /// Same as <see cref="None"/> while disallows the input's
        /// abortion by user (by means of the <b>Ctrl+Z</b>).
        /// </summary>
        DisallowCancellation = 2,

        /// <summary>
        /// Masks echoing of characters typed in the console.
        /// </summary>
        PasswordMasking      = 4,

        /// <summary>
        /// Same as <see cref="None"/> while the accepted input
        /// is confirmed with the <see cref="HSounds.Confirmation"/> sound.
        /// </summary>
        Confirm              = 8
    }

    #endregion
}
