/*
 * Front end for named sounds, with a global mute flag and two replaceable delegates. The Play and
 * SyncPlay overloads and the named Play... shortcuts all reach PlayX with a sound id, a mute
 * override and a synchronous flag; the shortcuts discard its result. Abort calls the abort
 * delegate when one is set, and otherwise asks the beeper to stop without waiting.
 */
using System;

namespace bratalio
{
    public static partial class sound
    {
        /// <summary>
        /// Volatile, so a value set on one thread is seen by others without locking.
        /// </summary>
        private static volatile bool _isMute;
        private static volatile PlaySoundFN _playSoundFN;
        private static volatile AbortSoundFN _abortSoundFN;

        // properties

        public static object SyncRoot { get; } = new object();

        [volatile_access]
        public static bool IsMute
        {
            get { return _isMute; }
            set { _isMute = value; }
        }

        [volatile_access]
        public static PlaySoundFN PlaySoundFN
        {
            get { return _playSoundFN; }
            set { _playSoundFN = value; }
        }

        [volatile_access]
        public static AbortSoundFN AbortSoundFN
        {
            get { return _abortSoundFN; }
            set { _abortSoundFN = value; }
        }

        // Play... public methods

        public static bool Play(string soundId) => PlayX(soundId, false, false);

        public static bool Play(string soundId, bool ignoreMute) => PlayX(soundId, ignoreMute, false);

        public static bool SyncPlay(string soundId) => PlayX(soundId, false, true);

        public static bool SyncPlay(string soundId, bool ignoreMute) => PlayX(soundId, ignoreMute, true);

        public static (bool? playback, Exception exception) Abort()
        {
            AbortSoundFN abortSoundFN;

            // Read once into a local so the null check and the call use the same delegate, even if
            // another thread replaces it meanwhile.
            abortSoundFN = AbortSoundFN;

            try
            {
                // Without a delegate, the beeper stop runs without waiting and so reports false.
                return abortSoundFN is not null ?
                    (abortSoundFN(), null) : ((bool?)beeper.StopActivePlayback(false), null);
            }
            catch (Exception exception)
            {
                // Errors are returned rather than thrown, with false as the playback part.
                return ((bool?)false, exception);
            }
        }

        /// <summary>
        /// The parameterless forms respect IsMute.
        /// </summary>
        public static void PlaySuccess() => PlaySuccess(false);
        public static void PlayNotSuccess() => PlayNotSuccess(false);
        public static void PlayInformation() => PlayInformation(false);
        public static void PlayError() => PlayError(false);
        public static void PlayWarning() => PlayWarning(false);
        public static void PlayExclamation() => PlayExclamation(false);
        public static void PlayQuestion() => PlayQuestion(false);
        public static void PlayConfirmation() => PlayConfirmation(false);
        public static void PlayAttention() => PlayAttention(false);
        public static void PlayDisabled() => PlayDisabled(false);

        public static void PlaySuccess(bool ignoreMute) => Play("success", ignoreMute);
        public static void PlayNotSuccess(bool ignoreMute) => Play("not_success", ignoreMute);
        public static void PlayInformation(bool ignoreMute) => Play("information", ignoreMute);
        public static void PlayError(bool ignoreMute) => Play("error", ignoreMute);
        public static void PlayWarning(bool ignoreMute) => Play("warning", ignoreMute);
        public static void PlayExclamation(bool ignoreMute) => Play("exclamation", ignoreMute);
        public static void PlayQuestion(bool ignoreMute) => Play("question", ignoreMute);
        public static void PlayConfirmation(bool ignoreMute) => Play("confirmation", ignoreMute);
        public static void PlayAttention(bool ignoreMute) => Play("attention", ignoreMute);
        public static void PlayDisabled(bool ignoreMute) => Play("disabled", ignoreMute);
    }
}
