/*
 * Static beeper built on two playback fields. BaseFrequency and BaseDuration fall back to defaults
 * while unset, and range helpers check frequency and duration. The Beep, SyncBeep, Play and
 * SyncPlay overloads forward the base values, optional relative factors and a synchronous flag to
 * fuller overloads. StopActivePlayback swaps each playback field to null with Interlocked.Exchange
 * before stopping it. WaitActivePlayback waits on both and then clears them, so later calls start
 * from empty fields.
 */
namespace CommonHelpers
{
    [HThreadSafe]
    public static partial class HBeeper
    {
        public const int MinFrequency         = 37;
        public const int MaxFrequency         = 32767;
        public const int MinDuration          = 0;
        public const int MaxDuration          = int.MaxValue;
        public const int BaseFrequencyDefault = 440;
        public const int BaseDurationDefault  = 100;
        public const double SimpleBeepRelativeFrequency = 2d;
        public const double SimpleBeepRelativeDuration  = 2d;

        /// <summary>
        /// A negative backing value means unset: the first read stores and returns 440, so
        /// assigning -1 restores the default.
        /// </summary>
        public static int BaseFrequency { get => _baseFrequency < 0 ? _baseFrequency = BaseFrequencyDefault: _baseFrequency; set => _baseFrequency = value; }
        /// <summary>
        /// Same rule with 100 as the default duration.
        /// </summary>
        public static int BaseDuration { get => _baseDuration < 0 ? _baseDuration = BaseDurationDefault: _baseDuration; set => _baseDuration = value; }
        public static bool IsMute { get => _isMute; set => _isMute = value; }
        public static bool IsInitialized => IsBaseFrequencyInitialized;
        /// <summary>
        /// True when either playback reports IsPlaying; a null field counts as not playing.
        /// </summary>
        public static bool IsPlaybackActive => _beepPlayback?.IsPlaying == true || _playback?.IsPlaying == true;

        /// <summary>
        /// Both bounds are inclusive: 37 and 32767 pass, 36 and 32768 fail.
        /// </summary>
        public static bool IsValidFrequency(int frequency) => frequency >= MinFrequency && frequency <= MaxFrequency;
        /// <summary>
        /// With MaxDuration at int.MaxValue only negative durations fail.
        /// </summary>
        public static bool IsValidDuration(int duration) => duration >= MinDuration && duration <= MaxDuration;
        public static void VerifyFrequency(int frequency)
        {
            if (!IsValidFrequency(frequency)) throw new ArgumentOutOfRangeException(nameof(frequency), frequency, null);
        }
        public static void VerifyDuration(int duration)
        {
            if (!IsValidDuration(duration)) throw new ArgumentOutOfRangeException(nameof(duration), duration, null);
        }

        /// <summary>
        /// EnsureInitialized creates _playback with its parameterless constructor only while the
        /// field is null; concurrent callers may construct more than once, but one instance is
        /// kept.
        /// </summary>
        public static void Initialize() { LazyInitializer.EnsureInitialized(ref _playback); }

        public static void Beep() { Beep(BaseFrequency, BaseDuration); }
        public static void Beep(bool synchronously) { Beep(BaseFrequency, BaseDuration, synchronously); }
        public static void SyncBeep() { Beep(BaseFrequency, BaseDuration, true); }
        /// <summary>
        /// Relative-frequency overloads without a duration factor use SimpleBeepRelativeDuration,
        /// 2.
        /// </summary>
        public static void Beep(double relativeFrequency) { Beep(BaseFrequency, BaseDuration, relativeFrequency, SimpleBeepRelativeDuration); }
        public static void Beep(bool synchronously, double relativeFrequency) { Beep(BaseFrequency, BaseDuration, relativeFrequency, SimpleBeepRelativeDuration, synchronously); }
        public static void SyncBeep(double relativeFrequency) { Beep(BaseFrequency, BaseDuration, relativeFrequency, SimpleBeepRelativeDuration, synchronously: true); }
        public static void Beep(double relativeFrequency, double relativeDuration) { Beep(BaseFrequency, BaseDuration, relativeFrequency, relativeDuration); }
        public static void Beep(bool synchronously, double relativeFrequency, double relativeDuration) { Beep(BaseFrequency, BaseDuration, relativeFrequency, relativeDuration, synchronously); }
        public static void SyncBeep(double relativeFrequency, double relativeDuration) { Beep(BaseFrequency, BaseDuration, relativeFrequency, relativeDuration, synchronously: true); }
        public static void Play(params double[] beeps) { Play(BaseFrequency, BaseDuration, beeps); }
        public static void Play(bool synchronously, params double[] beeps) { Play(BaseFrequency, BaseDuration, beeps, synchronously: synchronously); }
        public static void SyncPlay(params double[] beeps) { Play(BaseFrequency, BaseDuration, beeps, synchronously: true); }

        /// <summary>
        /// Uses the non-short-circuit | so both playbacks are stopped even when the first reports
        /// true; the result is true if either did.
        /// </summary>
        public static bool StopActivePlayback()
        {
            var localPlayback = Interlocked.Exchange(ref _localPlayback, null);
            var playback = Interlocked.Exchange(ref _playback, null);
            // Once the local playback aborts, the shared playback is already detached and is
            // stopped as well.
            return (localPlayback?.Abort() == true) | (playback?.StopPlayback() == true);
        }
        public static bool StopActivePlayback(bool waitPlaybackFinish)
        {
            var localPlayback = Interlocked.Exchange(ref _localPlayback, null);
            var playback = Interlocked.Exchange(ref _playback, null);
            // Same as above, passing waitPlaybackFinish to both stops.
            return (localPlayback?.Abort(waitPlaybackFinish) == true) | (playback?.StopPlayback(waitPlaybackFinish: waitPlaybackFinish) == true);
        }
        /// <summary>
        /// Reads both fields without detaching them, then waits on the local playback and then the
        /// shared one. The finally clears _playback in every case, and _localPlayback only if it
        /// was set when read, even if a wait throws.
        /// </summary>
        public static void WaitActivePlayback()
        {
            var localPlayback = _localPlayback;
            var playback = _playback;
            if (localPlayback != null) localPlayback.Wait();
            try{
                playback?.WaitPlayback();
            }finally{
                if (localPlayback != null) _localPlayback = null;
                _playback = null;
            }
        }
    }
}
