/*
 * Waits for playback to finish without blocking a thread. It polls PlaybackLocker every
 * BaseDurationDef (100) milliseconds and returns early once another Play call has started.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace bratalio
{
    public static partial class beeper
    {
        public static async Task<bool> WaitForPlaybackFinish_A()
        {
            if (!platform.IsWin32 || !IsInitialized)
                return false;

            var playInitiatorLastThread = _playInitiatorLastThread;
            // TryEnter and Exit run with no await between them, so the thread that took the
            // monitor is the one that releases it, as Monitor requires.
            while (!Monitor.TryEnter(PlaybackLocker))
            {
                await Task.Delay(BaseDurationDef).ConfigureAwait(false);

                // A newer Play means the awaited sequence was replaced, so the wait counts as
                // finished.
                if (_playInitiatorLastThread != playInitiatorLastThread)
                    return true;
            }

            Monitor.Exit(PlaybackLocker);
            return true;
        }

        public static async Task<bool> WaitForPlaybackFinish_A([not_negative] int milliseconds)
        {
            long initialTicks;

            arg_check.NotNegative(milliseconds, nameof(milliseconds));

            if (!platform.IsWin32 || !IsInitialized)
                return false;

            var playInitiatorLastThread = _playInitiatorLastThread;
            initialTicks = ticks.Current;
            while (!Monitor.TryEnter(PlaybackLocker))
            {
                // The limit is checked only between delays, so the wait can overshoot: with 250 ms
                // it fails at the check near 300 ms.
                if (ticks.ElapsedMilliseconds(initialTicks) > milliseconds)
                    return false;

                await Task.Delay(BaseDurationDef).ConfigureAwait(false);

                if (_playInitiatorLastThread != playInitiatorLastThread)
                    return true;
            }

            Monitor.Exit(PlaybackLocker);
            return true;
        }
    }
}
