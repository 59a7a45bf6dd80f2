/*
 * Stops playback by raising the stop flag and holding the stop locks that PlayBeeps probes, and
 * waits for a sequence to end by briefly taking PlaybackLocker.
 */
using System.Threading;

namespace bratalio
{
    public static partial class beeper
    {
        public static bool StopActivePlayback() => StopActivePlayback(true);

        public static bool StopActivePlayback(bool waitForPlaybackFinish)
        {
            if (!platform.IsWin32)
                return false;

            // Returns false when not waiting, without telling whether anything was playing.
            _playStopFlag = true;  // just impose the request right away

            if (!waitForPlaybackFinish)
                return false;

            lock (PlayStopControlLocker)
            {
                _playStopInitiatorThread = Thread.CurrentThread;
                _playStopOwnerThread = null;

                lock (PlayStopSignalLocker)
                {
                    WaitForPlaybackFinish();
                }

                // True only when PlayBeeps broke while this thread held both stop locks, and so
                // named it as owner.
                return _playStopOwnerThread == Thread.CurrentThread;
            }
        }

        public static bool WaitForPlaybackFinish()
        {
            if (!platform.IsWin32 || !IsInitialized)
                return false;

            // Entering and leaving at once blocks until the playback thread releases
            // PlaybackLocker after its current sequence.
            lock (PlaybackLocker)
            { }

            return true;
        }
    }
}
