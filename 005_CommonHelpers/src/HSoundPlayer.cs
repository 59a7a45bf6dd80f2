using System.IO;
using System.Media;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
    // Class is based on the following MSDN-article:
    // http://msdn.microsoft.com/en-us/library/system.media.soundplayer.aspx.

    /// <summary>
    /// Provides a way to play a sound from a .wav file 
    /// or <see cref="System.IO.Stream"/>.
    /// </summary>
    /// <remarks>
    /// The <b>HSoundPlayer</b> should be considered a light, fast playback 
    /// mechanism for .wav format sounds useful in situations when
    /// you don't need to specify a sound's volume or balance, 
    /// or simultaneously play multiple sounds. 
    /// For more sophisticated multimedia playback you need to refer to the 
    /// <b>System.Windows.Media.MediaPlayer</b> and 
    /// <b>System.Windows.Controls.MediaElement</b> classes.
    /// </remarks>
    public static class HSoundPlayer
    {
        #region static

        #region static constructor

        static HSoundPlayer()
        {
            CommonHelpers_Plus.Access();
        }

        #endregion

        #region static methods (public section)

        public static void PlayStream([HOptional] Stream stream)
        { PlayStream(stream, false); }

        public static void PlayStream([HOptional] Stream stream, bool ignoreMute)
        { PlayStream(stream, ignoreMute, false); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PlayStream([HOptional] Stream stream, bool ignoreMute, bool synchronously)
        {
            // Obeys the same mute flag as HSound. A null stream does nothing.
            if (stream != null && (ignoreMute || !HSound.IsMute))
            {
                SoundPlayer player = new SoundPlayer();

                player.Stream = stream;

                if (synchronously)
                    player.PlaySync();
                else
                    player.Play();
            }
        }

        public static bool PlayFile([HOptional] string entryModuleRelativeLocation)
        { return PlayFile(entryModuleRelativeLocation, false); }

        public static bool PlayFile([HOptional] string entryModuleRelativeLocation, bool ignoreMute)
        { return PlayFile(entryModuleRelativeLocation, ignoreMute, false); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PlayFile([HOptional] string entryModuleRelativeLocation, bool ignoreMute, bool synchronously)
        {
            if (entryModuleRelativeLocation != null && (ignoreMute || !HSound.IsMute))
            {
                // The path is resolved against the entry module's directory, not the current
                // directory; an absolute path replaces that directory in Path.Combine.
                string filePath = Path.Combine(HProgram.EntryModuleDirectory, entryModuleRelativeLocation);

                if (!File.Exists(filePath))
                    return false;

                SoundPlayer player = new SoundPlayer(filePath);

                if (synchronously)
                    player.PlaySync();
                else
                    player.Play();
            }

            return true;
        }

        // NOTE: 
        // The following is more convenient in certain cases.

        public static void SyncPlayStream([HOptional] Stream stream)
        { SyncPlayStream(stream, false); }

        public static void SyncPlayStream([HOptional] Stream stream, bool ignoreMute)
        { PlayStream(stream, ignoreMute, true); }

        public static bool SyncPlayFile([HOptional] string entryModuleRelativeLocation)
        { return SyncPlayFile(entryModuleRelativeLocation, false); }

        public static bool SyncPlayFile([HOptional] string entryModuleRelativeLocation, bool ignoreMute)
        { return PlayFile(entryModuleRelativeLocation, ignoreMute, true); }

        #endregion

        #endregion
    }
}
