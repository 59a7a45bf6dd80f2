/*
 * Public entry points for beeping. The Beep and SyncBeep overloads fill in the simple-beep
 * settings and end in Play. Play prepares the notes, hands them to the playback thread and, when
 * synchronous, waits for them to finish. It interrupts a sequence still playing, because it holds
 * PlayStopSignalLocker while waiting for the thread.
 */
using System.Threading;

namespace bratalio
{
    public static partial class beeper
    {
        // simple beep

        public static bool Beep() => Beep(SimpleBeepRelativeFrequency);

        public static bool Beep(bool synchronously) => Beep(synchronously, SimpleBeepRelativeFrequency);

        /// <summary>
        /// With no duration given, the relative duration comes from the settings and playback is
        /// asynchronous.
        /// </summary>
        public static bool Beep(double relativeFrequency) => Beep(false, relativeFrequency, SimpleBeepRelativeDuration);

        public static bool Beep(bool synchronously, double relativeFrequency) => 
        Beep(synchronously, relativeFrequency, SimpleBeepRelativeDuration);

        public static bool Beep(double relativeFrequency, double relativeDuration) => 
        Beep(false, relativeFrequency, relativeDuration);

        public static bool Beep(bool synchronously, double relativeFrequency, double relativeDuration) =>
        Play(synchronously, (BeepNote)(relativeFrequency, relativeDuration));

        public static bool SyncBeep() => SyncBeep(SimpleBeepRelativeFrequency);

        public static bool SyncBeep(double relativeFrequency) => 
        SyncBeep(relativeFrequency, SimpleBeepRelativeDuration);

        public static bool SyncBeep(double relativeFrequency, double relativeDuration) =>
        Beep(true, relativeFrequency, relativeDuration);

        // sound play

        public static bool Play(params BeepNote[] beeps) => Play(false, beeps);

        // initiates playback of a sound;
        // never returns success -in case of synchronous- until playback is completed;
        public static bool Play(bool synchronously, params BeepNote[] beeps)
        {
            // Each of these cases returns false without touching the playback thread.
            if (!platform.IsWin32 || beeps.Length == 0 || IsMute)
                return false;

            (int frequency, int duration)[] beepCharacteristics = PrepareBeeps(beeps);
            if (beepCharacteristics == null)
                return false; // silently

            Monitor.Enter(PlayStopSignalLocker); // first obtain the lock of the signaling section

            // Serializes Play calls, so each one waits until its predecessor's sequence has been
            // picked up by the thread.
            lock (PlayStartLocker)
            {
                try
                {
                    beeper.Initialize();
                }
                catch
                {
                    // PlayStopSignalLocker was entered with Monitor.Enter rather than a lock
                    // statement, so it must be released by hand before rethrowing.
                    Monitor.Exit(PlayStopSignalLocker);
                    throw;
                }

                // Blocks until the playback thread is back in its wait; the held
                // PlayStopSignalLocker makes PlayBeeps stop the current sequence early.
                lock (ThreadActivityLocker)
                { 
                    Monitor.Exit(PlayStopSignalLocker); // now the playback thread may lock PlayStopSignalLocker

                    _isPlaybackActive = false; // just to make sure it is set to false
                    _playbackBeeps = beepCharacteristics;
                    PlaybackThread.Priority = _playbackPriority;

                    Monitor.Pulse(ThreadActivityLocker); // start playback
                }

                _playInitiatorLastThread = Thread.CurrentThread;

                // Waits until the thread is inside PlaybackLocker, so the synchronous wait below
                // cannot lock it before playback starts.
                PlayStartedEvent.WaitOne();

                if (synchronously)
                    WaitForPlaybackFinish();
            }

            return true;
        }

        public static void SyncPlay(params BeepNote[] beeps) => Play(true, beeps);
    }
}
