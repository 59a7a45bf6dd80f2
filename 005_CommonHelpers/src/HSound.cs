/*
 * Plays predefined sounds through a replaceable callback and falls back to beep patterns. Play
 * skips HSounds.None and respects the global mute flag. It then offers the sound to
 * PlaySoundCallback; if no callback is set or the callback returns false, Play finds the sound's
 * entry in HSounds.DefaultBeepsLayouts and passes its numbers to HBeeper. Abort works the same way
 * with AbortSoundCallback and HBeeper.StopActivePlayback. The mute flag and both callbacks are
 * static volatile fields shared by all callers, and Initialize sets up HBeeper once under a lock.
 */
namespace CommonHelpers
{
    /// <summary>
    /// Represents a sound.
    /// </summary>
    /// <seealso cref="HSounds"/>
    [HThreadSafe]
    public sealed class HSound
    {
        /// <summary>
        /// Guards Initialize only; the other static state relies on volatile reads and writes.
        /// </summary>
        static readonly object _StaticSyncRoot_ = new object();

        #region static

        #region static data

        #region static data (private section)

        static volatile bool _IsMute_;
        static volatile bool _IsInitialized_;

        static volatile HPlaySoundCallback _PlaySoundCallback_;
        static volatile HAbortSoundCallback _AbortSoundCallback_;

        #endregion

        #endregion

        #region static constructor

        static HSound()
        {
            CommonHelpers_Plus.Access();
        }

        #endregion

        #region static methods (public section)

        /// <summary>
        /// Play reads this unless ignoreMute is true; HSoundPlayer reads it as well.
        /// </summary>
        public static bool IsMute
        {
            get { return _IsMute_; }
            set { _IsMute_ = value; }
        }

        public static HPlaySoundCallback PlaySoundCallback
        {
            get { return _PlaySoundCallback_; }
            set { _PlaySoundCallback_ = value; }
        }

        public static HAbortSoundCallback AbortSoundCallback
        {
            get { return _AbortSoundCallback_; }
            set { _AbortSoundCallback_ = value; }
        }

        public static bool IsInitialized
        {
            get { return _IsInitialized_; }
        }

        public static void Initialize()
        {
            lock (_StaticSyncRoot_)
            {
                // The flag is checked inside the lock, so HBeeper.Initialize runs at most once
                // even with concurrent callers. The flag is set only after HBeeper.Initialize
                // returns, so an exception leaves it false and a later call tries again.
                if (!_IsInitialized_)
                {
                    HBeeper.Initialize();

                    _IsInitialized_ = true;
                }
            }
        }

        public static void Play([HOptional] HSound sound)
        { Play(sound, false); }

        public static void Play([HOptional] HSound sound, bool ignoreMute)
        { Play(sound, ignoreMute, false); }

        public static void Play([HOptional] HSound sound, bool ignoreMute, bool synchronously)
        {
            // A null sound passes this check because it is not HSounds.None, so it still reaches
            // the callback; only the fallback skips null.
            if (sound != HSounds.None && (ignoreMute || !IsMute))
            {
                // The delegate is read once into a local, so a concurrent change of the property
                // cannot make the null check and the call see different delegates.
                HPlaySoundCallback playSoundCallback = PlaySoundCallback;

                // The fallback is a linear search that stops at the first matching layout. A sound
                // with no layout, such as HSounds.Default, plays nothing here.
                if (playSoundCallback == null || !playSoundCallback(sound, synchronously))
                    if (sound != null)
                        foreach (BeepsLayout beepsLayout in HSounds.DefaultBeepsLayouts)
                            if (beepsLayout.Sound == sound)
                            {
                                HBeeper.Play(synchronously, beepsLayout.Beeps);
                                break;
                            }
            }
        }

        public static void SyncPlay([HOptional] HSound sound)
        { SyncPlay(sound, false); }

        /// <summary>
        /// Passes synchronously as true, which Play hands unchanged to the callback or to
        /// HBeeper.Play.
        /// </summary>
        public static void SyncPlay([HOptional] HSound sound, bool ignoreMute)
        { Play(sound, ignoreMute, true); }

        public static void Abort()
        {
            HAbortSoundCallback abortSoundCallback = AbortSoundCallback;

            // Beeper playback is stopped only when no callback is set or the callback reports that
            // it did not handle the abort.
            if (abortSoundCallback == null || !abortSoundCallback())
                HBeeper.StopActivePlayback(false);
        }

        #region Special sound playback

        /// <summary>
        /// Each shortcut plays one fixed HSounds entry with synchronously false and honors mute
        /// unless ignoreMute is passed.
        /// </summary>
        public static void PlaySuccess()
        { PlaySuccess(false); }

        public static void PlayNotSuccess()
        { PlayNotSuccess(false); }

        public static void PlayInformation()
        { PlayInformation(false); }

        public static void PlayError()
        { PlayError(false); }

        public static void PlayWarning()
        { PlayWarning(false); }

        public static void PlayExclamation()
        { PlayExclamation(false); }

        public static void PlayQuestion()
        { PlayQuestion(false); }

        public static void PlayDisabled()
        { PlayDisabled(false); }

        public static void PlaySuccess(bool ignoreMute)
        { Play(HSounds.Success, ignoreMute); }

        public static void PlayNotSuccess(bool ignoreMute)
        { Play(HSounds.NotSuccess, ignoreMute); }

        public static void PlayInformation(bool ignoreMute)
        { Play(HSounds.Information, ignoreMute); }

        public static void PlayError(bool ignoreMute)
        { Play(HSounds.Error, ignoreMute); }

        public static void PlayWarning(bool ignoreMute)
        { Play(HSounds.Warning, ignoreMute); }

        public static void PlayExclamation(bool ignoreMute)
        { Play(HSounds.Exclamation, ignoreMute); }

        public static void PlayQuestion(bool ignoreMute)
        { Play(HSounds.Question, ignoreMute); }

        public static void PlayDisabled(bool ignoreMute)
        { Play(HSounds.Disabled, ignoreMute); }

        #endregion

        #endregion

        #endregion
    }
}
