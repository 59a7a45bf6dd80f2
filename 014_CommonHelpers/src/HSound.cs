/*
 * Static front end for sounds. Play and SyncPlay overloads skip a null sound and, unless
 * ignoreMute is set, skip everything while IsMute is true; otherwise they call PlaySoundCallback
 * with the synchronous flag. The named Play helpers pick an HSounds instance, and Abort defers to
 * AbortSoundCallback.
 */
namespace CommonHelpers
{
    [HThreadSafe]
    public sealed partial class HSound
    {
        public static bool IsMute { get; set; }

        /// <summary>
        /// With no callback set, Play does nothing because of the ?.Invoke.
        /// </summary>
        public static HPlaySoundCallback PlaySoundCallback { get => _playSoundCallback!; set => _playSoundCallback = value; }

        public static HAbortSoundCallback? AbortSoundCallback { get; set; }

        public static bool IsInitialized => IsArraySoundInitialized;

        public static void Initialize()
        {
            // Creates ArraySound only while it is null.
            LazyInitializer.EnsureInitialized(ref ArraySound);
        }

        public static void Play([HOptional] HSound? sound) => Play(sound, false, false);
        public static void Play([HOptional] HSound? sound, bool ignoreMute) => Play(sound, ignoreMute, false);
        public static void Play([HOptional] HSound? sound, bool ignoreMute, bool synchronously)
        {
            // E.g. with IsMute true, Play(sound) returns at once while Play(sound, true) still
            // plays.
            if (sound == null || (IsMute && !ignoreMute)) return;
            _playSoundCallback?.Invoke(sound, synchronously);
        }
        public static void SyncPlay([HOptional] HSound? sound) => Play(sound, false, synchronously: true);
        public static void SyncPlay([HOptional] HSound? sound, bool ignoreMute) => Play(sound, ignoreMute, synchronously: true);
        /// <summary>
        /// Null when no abort callback is set; otherwise its result.
        /// </summary>
        public static bool? Abort() => AbortSoundCallback == null ? null: AbortSoundCallback();

        /// <summary>
        /// These helpers respect IsMute unless given ignoreMute true, and never play synchronously.
        /// </summary>
        public static void PlaySuccess() => Play(HSounds.Success);
        public static void PlayNotSuccess() => Play(HSounds.NotSuccess);
        public static void PlayInformation() => Play(HSounds.Information);
        public static void PlayError() => Play(HSounds.Error);
        public static void PlayWarning() => Play(HSounds.Warning);
        public static void PlayExclamation() => Play(HSounds.Exclamation);
        public static void PlayQuestion() => Play(HSounds.Question);
        public static void PlayDisabled() => Play(HSounds.Disabled);
        public static void PlaySuccess(bool ignoreMute) => Play(HSounds.Success, ignoreMute);
        public static void PlayNotSuccess(bool ignoreMute) => Play(HSounds.NotSuccess, ignoreMute);
        public static void PlayInformation(bool ignoreMute) => Play(HSounds.Information, ignoreMute);
        public static void PlayError(bool ignoreMute) => Play(HSounds.Error, ignoreMute);
        public static void PlayWarning(bool ignoreMute) => Play(HSounds.Warning, ignoreMute);
        public static void PlayExclamation(bool ignoreMute) => Play(HSounds.Exclamation, ignoreMute);
        public static void PlayQuestion(bool ignoreMute) => Play(HSounds.Question, ignoreMute);
        public static void PlayDisabled(bool ignoreMute) => Play(HSounds.Disabled, ignoreMute);
    }
}
