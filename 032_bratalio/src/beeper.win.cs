/*
 * Plays beep sequences on one background thread that Initialize starts and a set of monitors
 * drives. ThreadActivityLocker carries the request: the playback thread waits on it, and Play
 * stores the prepared notes and pulses it. The thread holds that lock while it plays, so a new
 * request blocks until the current sequence ends. PlaybackLocker is held around each sequence and
 * is what the wait methods lock on. PlayBeeps only probes whether another thread holds
 * PlayStopSignalLocker or PlayStopControlLocker, and treats that as an order to stop before the
 * next note.
 */
using System;
using System.Threading;

namespace bratalio
{
    public static partial class beeper
    {
        /// <summary>
        /// Guards the two double settings and the conversion loop in PrepareBeeps.
        /// </summary>
        private static readonly object SyncRoot = new object();
        private static readonly object InitializationLocker = new object();
        private static readonly object PlayStartLocker = new object();
        private static readonly object ThreadActivityLocker = new object();
        private static readonly object PlaybackLocker = new object();
        private static readonly object PlayStopSignalLocker = new object();
        private static readonly object PlayStopControlLocker = new object();

        /// <summary>
        /// The two double fields are plain because C# does not allow volatile doubles; their
        /// accessors take SyncRoot instead.
        /// </summary>
        private static volatile int _baseFrequency = BaseFrequencyDef;
        private static volatile int _baseDuration = BaseDurationDef;
        private static double _simpleBeepRelativeFrequency = SimpleBeepRelativeFrequencyDef;
        private static double _simpleBeepRelativeDurationDef = SimpleBeepRelativeDurationDef;

        private static volatile ThreadPriority _playbackPriority = PlaybackPriorityDef;
        private static volatile ThreadPriority _idlePriority = IdlePriorityDef;

        private static volatile bool _isMute;

        private static volatile bool _isInitialized;

        private static volatile bool _isPlaybackActive;

        private static volatile bool _playStopFlag;

        private static volatile Thread _playbackThread;

        private static volatile Thread _playStopInitiatorThread;

        /// <summary>
        /// Set by PlayBeeps to the stop initiator when it breaks while PlayStopControlLocker is
        /// held; StopActivePlayback compares it with its own thread.
        /// </summary>
        private static volatile Thread _playStopOwnerThread;

        /// <summary>
        /// The thread of the latest Play call; the async waits return early once it changes.
        /// </summary>
        private static volatile Thread _playInitiatorLastThread;

        private static AutoResetEvent _playStartedEvent;

        private static (int, int)[] _playbackBeeps;

        // properities

        [volatile_access]
        public static bool IsMute
        {
            get { return _isMute; } 
            set { _isMute = value; }
        }

        // initialization

        [volatile_access]
        public static bool IsInitialized
        {
            get { return _isInitialized; }
        }

        // thread

        [strict_result]
        private static Thread PlaybackThread
        {
            get
            {
                if (!IsInitialized)
                    throw new InvalidOperationException();

                return _playbackThread.NN();
            }
        }

        [strict_result]
        private static AutoResetEvent PlayStartedEvent
        {
            get
            {
                if (!IsInitialized)
                    throw new InvalidOperationException();

                return _playStartedEvent.NN();
            }
        }

        // state

        [volatile_access]
        public static bool IsPlaybackActive
        {
            get { return _isPlaybackActive; }
        }

        // operations

        public static void Initialize()
        {
            lock (InitializationLocker)
            {
                // Checked under InitializationLocker so that concurrent first calls create only
                // one thread.
                if (!_isInitialized)
                {
                    var thread = new Thread(PlaybackThreadRoutine);

                    thread.Priority = _idlePriority;
                    // A background thread does not keep the process alive after the foreground
                    // threads end.
                    thread.IsBackground = true;

                    _playbackThread = thread;
                    _playStartedEvent = new AutoResetEvent(false);

                    // Start and Wait happen under the same lock, and the new thread pulses from
                    // inside it. Initialize therefore returns only after the thread has reached
                    // its waiting loop; a Pulse from Play with no waiter would otherwise be lost.
                    lock (ThreadActivityLocker)
                    { 
                        _playbackThread.Start();
                        Monitor.Wait(ThreadActivityLocker); // wait for the playback thread entry
                    }

                    _isInitialized = true;
                }
            }
        }

        // public operations

        public static (int frequency, int duration)[] PrepareBeeps(BeepNote[] beeps)
        {
            (int, int)[] beepCharacteristics = new (int, int)[beeps.Length];
            // Converts relative notes to absolute ones. A relative frequency of 0 stays 0 and
            // marks a pause. If any single note overflows int or falls outside the limits, the
            // whole result is null.
            lock (SyncRoot)
            {
                for (int i = 0; i < beeps.Length; ++i)
                {
                    double relativeFrequency = beeps[i].Frequency;
                    double relativeDuration = beeps[i].Duration;

                    int frequency, duration;
                    try
                    {
                        // Example: 440 × 2 gives 880 Hz; 440 × 0.05 = 22 Hz is below 37 and makes
                        // the result null. The cast truncates, so 440 × 1.999 gives 879.
                        frequency = relativeFrequency != 0 ? VerifyFrequency(checked((int)(BaseFrequency*relativeFrequency))) : 0;
                        duration = VerifyDuration(checked((int)(BaseDuration*relativeDuration)));
                    }
                    catch
                    {
                        return null; // silent
                    }

                    beepCharacteristics[i] = (frequency, duration);
                }
            }

            return beepCharacteristics;
        }

        // playback routine

        [win32]
        private static void PlayBeeps((int frequency, int duration)[] beeps)
        {
            // Before each note, if PlayStopSignalLocker is held by another thread the loop stops.
            // If PlayStopControlLocker is held as well, the stop initiator is recorded as owner. A
            // raised stop flag also ends the loop, without recording anyone.
            for (int i = 0; i < beeps.Length && !_playStopFlag; ++i)
            {
                if (Monitor.TryEnter(PlayStopSignalLocker))
                    Monitor.Exit(PlayStopSignalLocker);
                else 
                { 
                    if (Monitor.TryEnter(PlayStopControlLocker))
                        Monitor.Exit(PlayStopControlLocker);
                    else 
                        _playStopOwnerThread = _playStopInitiatorThread;

                    break;
                }

                (int frequency, int duration) = beeps[i];

                // A zero frequency is a rest: the thread sleeps for the duration instead of
                // beeping.
                if (frequency == 0)
                {
                    Thread.Sleep(duration);
                    continue;
                }

                // A false result from the Win32 beep ends the rest of the sequence.
                if (!w32_core.Beep(checked((uint)frequency), checked((uint)duration)))
                    break;
            }
        }

        /// <summary>
        /// Never returns: it pulses once to release Initialize, then loops, waiting for a pulse
        /// from Play.
        /// </summary>
        private static void PlaybackThreadRoutine()
        {
            // thread entry:
            lock (ThreadActivityLocker)
            {
                Monitor.Pulse(ThreadActivityLocker);

                while (true)
                {
                    // wait for signal:
                    Monitor.Wait(ThreadActivityLocker); // wait for playback request

                    // perform playback:
                    lock (PlaybackLocker)
                    {
                        // Clearing the flag here discards any stop requested while idle, so a stop
                        // only affects a running sequence.
                        _playStopFlag = false;
                        _isPlaybackActive = true;

                        // Signals Play only once PlaybackLocker is held, so a synchronous Play
                        // that then locks PlaybackLocker really waits for this sequence.
                        PlayStartedEvent.Set();
                        PlayBeeps(_playbackBeeps.NN());

                        // cleanup:
                        _playStopInitiatorThread = null;
                        // Returns the thread to idle priority after Play raised it for the
                        // sequence.
                        PlaybackThread.Priority = _idlePriority;
                    }
                }
            }
        }
    }
}
