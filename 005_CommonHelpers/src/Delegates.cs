/*
 * Declares callback signatures for console input and sound playback. The two sound callbacks let
 * callers replace playback, because HSound.Play and HSound.Abort fall back to built-in beeps when
 * no callback is set or the callback returns false.
 */
using System;

namespace CommonHelpers
{
    // Full file's name: Delegates.cs.

    #region delegate HAcceptConsoleInputKeyCallback

    public delegate bool HAcceptConsoleInputKeyCallback(ConsoleKeyInfo keyInfo);

    #endregion

    #region delegate HConsoleKeyToStringCallback

    public delegate string HConsoleKeyToStringCallback(ConsoleKey key, [HOptional] ConsoleModifiers modifiers);

    #endregion

    #region delegate HValidateConsoleInputCallback

    public delegate bool HValidateConsoleInputCallback(string str);

    #endregion

    #region delegate HConsoleInputIdlePollingCallback

    public delegate bool HConsoleInputIdlePollingCallback();

    #endregion

    #region delegate HPlaySoundCallback

    /// <summary>
    /// A false return makes HSound.Play look up the sound's default beep pattern instead.
    /// </summary>
    public delegate bool HPlaySoundCallback(HSound sound, bool synchronously);

    #endregion

    #region delegate HAbortSoundCallback

    /// <summary>
    /// A false return makes HSound.Abort stop beeper playback itself.
    /// </summary>
    public delegate bool HAbortSoundCallback();

    #endregion
}
