/*
 * Holds the tone model and the shared limits and settings of the beeper. A BeepNote keeps a
 * frequency and a duration as multipliers of BaseFrequency and BaseDuration. PrepareBeeps turns
 * them into hertz and milliseconds and checks them with VerifyFrequency and VerifyDuration. A
 * NamedBeepArray pairs a sound id with such notes. Int and priority settings are volatile fields,
 * while the two double settings are read and written under SyncRoot, since C# cannot mark a double
 * field volatile.
 */
using System.Threading;

namespace bratalio
{
    public struct BeepNote
    {
        public double Frequency;

        public double Duration;

        /// <summary>
        /// The pair (0, 0) is accepted as an all-zero note without checks. Otherwise frequency may
        /// be zero, which plays as a pause of the given length, but duration must be above zero.
        /// </summary>
        public BeepNote([not_negative] double frequency, [positive] double duration)
        {
            if (frequency == 0D && duration == 0D)
            {
                Frequency = Duration = 0D;
            }
            else
            {
                Frequency = arg_check.NotNegative(frequency, nameof(frequency));
                Duration = arg_check.Positive(duration, nameof(duration));
            }
        }

        /// <summary>
        /// Lets notes be written as tuples: (2, 1.5) becomes a note twice BaseFrequency high and
        /// 1.5 times BaseDuration long.
        /// </summary>
        public static implicit operator BeepNote((double, double) beep) => new BeepNote(beep.Item1, beep.Item2);
    }

    public class NamedBeepArray
    {
        public string SoundId { get; }

        public BeepNote[] Notes { get; }

        public NamedBeepArray(string soundId, BeepNote[] notes)
        {
            SoundId = soundId;
            Notes = notes;
        }

        public static implicit operator NamedBeepArray((string, BeepNote[]) layout) => new NamedBeepArray(layout.Item1, layout.Item2);
    }

    [win32]
    [thread_safe]
    public static partial class beeper
    {
        /// <summary>
        /// Hertz limits used by IsValidFrequency.
        /// </summary>
        public const int MinFrequency = 37;

        public const int MaxFrequency = 32767;

        /// <summary>
        /// Millisecond limits used by IsValidDuration; zero is allowed, so a computed zero-length
        /// note passes.
        /// </summary>
        public const int MinDuration = 0;
        public const int MaxDuration = 2147483647;

        public const int BaseFrequencyDef = 440;
        public const int BaseDurationDef = 100;

        /// <summary>
        /// With the default base values, a simple beep is 2 × 440 = 880 Hz for 2 × 100 = 200 ms.
        /// </summary>
        public const double SimpleBeepRelativeFrequencyDef = 2;
        public const double SimpleBeepRelativeDurationDef = 2;

        private const ThreadPriority PlaybackPriorityDef = ThreadPriority.Highest;
        private const ThreadPriority IdlePriorityDef = ThreadPriority.Highest;

        // settings

        [volatile_access]
        [positive]
        [def(BaseFrequencyDef)]
        public static int BaseFrequency
        {
            get { return _baseFrequency; }
            set { _baseFrequency = arg_check.Positive_PV(value); }
        }

        [volatile_access]
        [positive]
        [def(BaseDurationDef)]
        public static int BaseDuration
        {
            get { return _baseDuration; }
            set { _baseDuration = arg_check.Positive_PV(value); }
        }

        [def(SimpleBeepRelativeFrequencyDef)]
        public static double SimpleBeepRelativeFrequency
        {
            get
            {
                lock (SyncRoot)
                    return _simpleBeepRelativeFrequency;
            }

            set
            {
                // The value is relative, so it is bounded from zero like the relative duration.
                lock (SyncRoot)
                    _simpleBeepRelativeFrequency = arg_check.InRange_PV(value, 0D, (double)MaxFrequency);
            }
        }

        [def(SimpleBeepRelativeDurationDef)]
        public static double SimpleBeepRelativeDuration
        {
            get 
            { 
                lock (SyncRoot)
                    return _simpleBeepRelativeDurationDef;
            }

            set 
            {
                lock (SyncRoot)
                    _simpleBeepRelativeDurationDef = arg_check.InRange_PV(value, 0D, MaxDuration); 
            }
        }

        [volatile_access]
        [def(PlaybackPriorityDef)]
        public static ThreadPriority PlaybackPriority
        {
            get { return _playbackPriority; }
            set { _playbackPriority = value; }
        }

        [volatile_access]
        [def(IdlePriorityDef)]
        public static ThreadPriority IdlePriority
        {
            get { return _idlePriority; }
            set { _idlePriority = value; }
        }

        // verification

        public static bool IsValidFrequency(int frequency) => val.IsBetween(frequency, MinFrequency, MaxFrequency);

        public static bool IsValidDuration(int duration) => val.IsBetween(duration, MinDuration, MaxDuration);

        /// <summary>
        /// Returns its argument unchanged so it can wrap an expression, as PrepareBeeps does; an
        /// out-of-range value raises an out-of-range error naming the limits.
        /// </summary>
        [returns_source]
        public static int VerifyFrequency(int frequency)
        {
            if (!IsValidFrequency(frequency))
                throw e_argument_outofrange.New("Incorrect beep frequency: {0} (Hz).\nValid range is: {1}..{2} (Hz).",
                    new object[] { frequency, MinFrequency, MaxFrequency });

            return frequency;
        } 

        [returns_source]
        public static int VerifyDuration(int duration)
        {
            if (!IsValidDuration(duration))
                throw e_argument_outofrange.New("Incorrect beep duration: {0} (ms).\nValid range is: {1}..{2}.",
                    new object[] { duration, MinDuration, MaxDuration });

            return duration;
        }
    }
}
