/*
 * Plays a named sound by trying the PlaySoundFN delegate first, and falls back to the beeper when
 * the id's playback object is a NamedBeepArray.
 */
namespace bratalio
{
    public static partial class sound
    {
        // Play... implemenatation method

        public static bool PlayX(string soundId, bool ignoreMute, bool synchronously)
        {
            object playback;

            // && binds first: a none id always fails, while mute fails only when ignoreMute is
            // false.
            if (sound_ids.IsNoneId(soundId) || !ignoreMute && IsMute)
                return false;

            // An unregistered id plays nothing.
            if (!sound_ids.IsRegisteredId(soundId))
                return false;

            playback = sound_ids.GetPlayback(soundId);
            // A missing delegate, or one that does not return true, falls through to the beeper.
            if (PlaySoundFN?.Invoke(soundId, playback, synchronously) == true)
                return true;

            return playback is NamedBeepArray beeps ? beeper.Play(synchronously, beeps.Notes) : false;
        }
    }
}
