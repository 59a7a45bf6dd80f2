/*
 * Describes tones as frequency and duration pairs and exposes a static beeper whose shared
 * settings are read and written with volatile access. BeepNote holds one note. NamedBeepArray
 * pairs an id with notes and is filled only through its tuple conversion. PrepareBeeps turns notes
 * into scaled integer pairs. Initialize creates the lock object and the two events kept in static
 * fields, and the Beep, Play, Stop and Wait overloads only choose arguments for the private beep,
 * play and waitForPlaybackState helpers. Frequencies and durations set through properties are
 * range-checked before they are stored.
 */
using System;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

//*************************************************************************************************************

namespace bratalio
{
	//*********************************************************************************************************
	//*********************************************************************************************************

	public struct BeepNote
	{
	//*********************************************************************************************************
	//*********************************************************************************************************

	#region public field(s)

	public double Frequency, Duration;
	#endregion
	//*********************************************************************************************************

	#region ctor(s)

	public BeepNote([not_negative] double frequency,
		[positive] double duration)
	{
		// Stored without checks; not_negative and positive are attributes only, so a negative
		// frequency or a zero duration is kept as given.
		Frequency = frequency;
		Duration = duration;
	}
	#endregion
	//*********************************************************************************************************

	#region implicit operator(s)

	public static implicit operator BeepNote((double Frequency, double Duration) beep)
	{ return new BeepNote(beep.Frequency, beep.Duration); }
	#endregion
	//*********************************************************************************************************
	//*********************************************************************************************************
	}

	//*********************************************************************************************************
	//*********************************************************************************************************

	public class NamedBeepArray
	{
		#region public propertie(s)

		public string SoundId
		{ [return_source] get; private set; }
		public BeepNote[] Notes
		{ [return_source] get; private set; }

		#endregion
		#region implicit operator(s)

		/// <summary>
		/// The private setters make this conversion the only shown way to fill an instance; the
		/// array is kept by reference, so later edits to it show through.
		/// </summary>
		public static implicit operator NamedBeepArray((string SoundId, BeepNote[] Notes) layout)
		{ return new NamedBeepArray { SoundId = layout.SoundId, Notes = layout.Notes }; }
		#endregion
	}

	//*********************************************************************************************************
	//*********************************************************************************************************

	/// <summary>
	/// <list type="bullet">
	/// <item><description>
	/// <list type="bullet">
	/// <item><description>
	/// <see cref="BaseFrequency"/>,
	/// </description></item>
	/// <item><description>
	/// <see cref="BaseDuration"/>,
	/// </description></item>
	/// <item><description>
	/// <see cref="SimpleBeepRelativeFrequency"/>,
	/// </description></item>
	/// <item><description>
	/// <see cref="SimpleBeepRelativeDuration"/>,
	/// </description></item>
	/// </list>
	/// </description></item>
	/// <item><description>
	/// <list type="bullet">
	/// <item><description>
	/// 	<see cref="IsMute"/>,
	/// </description></item>
	/// <item><description>
	/// 	<see cref="PlaybackPriority"/>,
	/// </description></item>
	/// <item><description>
	/// 	<see cref="IdlePriority"/>,
	/// </description></item>
	/// </list>
	/// </description></item>
	/// </list>
	/// </summary>
	[win32]
	[thread_safe]
	public static partial class beeper
	{
	//*********************************************************************************************************
	//*********************************************************************************************************

	#region constant(s)

	public const int MinFrequency = 37;
	/// <summary>
	/// Inclusive range used by VerifyFrequency and IsValidFrequency: 37 and 32767 pass, while 36
	/// and 32768 fail.
	/// </summary>
	public const int MaxFrequency = 32767;

	/// <summary>
	/// Durations have only a lower bound; with the maximum at Int32.MaxValue, every non-negative
	/// int is valid, including 0.
	/// </summary>
	public const int MinDuration = 0;
	public const int MaxDuration = Int32.MaxValue;

	/// <summary>
	/// Defaults named in the def attributes of the matching properties below.
	/// </summary>
	public const int BaseFrequencyDef = 440;
	public const int BaseDurationDef = 100;
	public const double SimpleBeepRelativeFrequencyDef = 2.0;
	public const double SimpleBeepRelativeDurationDef = 2.0;

	#endregion
	//*********************************************************************************************************

	#region public propertie(s)

	/// <returns>The actual <see cref="Volatile.Read(ref bool)"/>.</returns>
	[volatile_access]
	public static bool IsMute
	{
		get => Volatile.Read(ref isMute);
		set => Volatile.Write(ref isMute, value);
	}

	/// <returns>The actual <see cref="Volatile.Read(ref bool)"/>.</returns>
	[volatile_access]
	public static bool IsInitialized
	{ get => Volatile.Read(ref isInitialized); }

	/// <returns>The actual <see cref="Volatile.Read(ref bool)"/>.</returns>
	[volatile_access]
	public static bool IsPlaybackActive
	{ get => Volatile.Read(ref isPlaybackActive); }

	/// <returns>The actual <see cref="Volatile.Read(ref int)"/>.</returns>
	[def(BaseFrequencyDef), positive]
	[volatile_access]
	public static int BaseFrequency
	{
		get => Volatile.Read(ref baseFrequency);
		// The value is checked before the write, so an out-of-range frequency throws and the
		// stored one stays unchanged.
		set => Volatile.Write(ref baseFrequency, VerifyFrequency(value));
	}

	/// <returns>The actual <see cref="Volatile.Read(ref int)"/>.</returns>
	[def(BaseDurationDef), positive]
	[volatile_access]
	public static int BaseDuration
	{
		get => Volatile.Read(ref baseDuration);
		// Same order for durations: a negative value throws before anything is written.
		set => Volatile.Write(ref baseDuration, VerifyDuration(value));
	}

	/// <returns>The actual <see cref="Volatile.Read(ref double)"/>.</returns>
	[def(SimpleBeepRelativeFrequencyDef)]
	public static double SimpleBeepRelativeFrequency
	{
		get => Volatile.Read(ref simpleBeepRelativeFrequency);
		// The relative factors get no range check; any double, including zero or a negative value,
		// is stored.
		set => Volatile.Write(ref simpleBeepRelativeFrequency, value);
	}

	/// <returns>The actual <see cref="Volatile.Read(ref double)"/>.</returns>
	[def(SimpleBeepRelativeDurationDef)]
	public static double SimpleBeepRelativeDuration
	{
		get => Volatile.Read(ref simpleBeepRelativeDuration);
		set => Volatile.Write(ref simpleBeepRelativeDuration, value);
	}

	/// <returns>The actual <see cref="Volatile.Read{T}(ref T)"/>.</returns>
	[def(ThreadPriority.Highest)]
	[volatile_access]
	public static ThreadPriority PlaybackPriority
	{
		get => Volatile.Read(ref playbackPriority);
		// Initialize overwrites both this and IdlePriority with Highest, so values assigned before
		// initialization are lost.
		set => Volatile.Write(ref playbackPriority, value);
	}

	/// <returns>The actual <see cref="Volatile.Read{T}(ref T)"/>.</returns>
	[def(ThreadPriority.Highest)]
	[volatile_access]
	public static ThreadPriority IdlePriority
	{
		get => Volatile.Read(ref idlePriority);
		set => Volatile.Write(ref idlePriority, value);
	}

	#endregion
	//*********************************************************************************************************

	#region public method(s)

	/// <exception cref="ArgumentOutOfRangeException"></exception>
	[returns_source]
	public static int VerifyFrequency(int frequency)
	{
		// Example: 440 passes and is returned, while 20 throws with MinFrequency and MaxFrequency
		// attached to the exception.
		if(frequency<MinFrequency || frequency>MaxFrequency)
		{
			throw f_e
				.argument_out_of_range(nameof(frequency), frequency)
				.arg(nameof(MinFrequency), MinFrequency)
				.arg(nameof(MaxFrequency), MaxFrequency);
		}

		// Returning the argument lets the setters validate and store in one expression.
		return frequency;
	}

	//********************************************************************
	/// <exception cref="ArgumentOutOfRangeException"></exception>
	[returns_source]
	public static int VerifyDuration(int duration)
	{
		// 0 passes; -1 throws with MinDuration attached.
		if(duration<MinDuration)
		{
			throw f_e
				.argument_out_of_range(nameof(duration), duration)
				.arg(nameof(MinDuration), MinDuration);
		}

		return duration;
	}

	//********************************************************************
	public static bool IsValidFrequency(int frequency)
	{ return frequency>=MinFrequency && frequency<=MaxFrequency; }

	//********************************************************************
	public static bool IsValidDuration(int duration)
	{ return duration>=MinDuration; }

	//********************************************************************
	public static void Initialize()
	{
		// Repeat calls return at once and keep the existing lock and events.
		if(IsInitialized==true)
		{ return; }

		// Records the priority of whichever thread first calls Initialize.
		basePriority = Thread.CurrentThread.Priority;

		playbackPriority = ThreadPriority.Highest;
		idlePriority = ThreadPriority.Highest;

		lock_playback = new();
		// The canceled event starts unsignaled and the finished event starts signaled, so right
		// after initialization no cancellation is pending and playback counts as finished.
		playbackCanceledEvent = new ManualResetEvent(false);
		playbackFinishedEvent = new ManualResetEvent(true);

		// Set only after the lock and both events have been created.
		isInitialized = true;
	}

	//********************************************************************
	public static bool Beep()
	{ return beep(false, null, null); }

	//********************************************************************
	public static bool Beep(bool synchronously)
	{ return beep(synchronously, null, null); }

	//********************************************************************
	public static bool Beep(double relativeFrequency)
	{ return beep(false, relativeFrequency, null); }

	//********************************************************************
	public static bool Beep(bool synchronously,
		double relativeFrequency)
	{ return beep(synchronously, relativeFrequency, null); }

	//********************************************************************
	public static bool Beep(double relativeFrequency,
		double relativeDuration)
	{ return beep(false, relativeFrequency, relativeDuration); }

	//********************************************************************
	public static bool Beep(bool synchronously,
		double relativeFrequency,
		double relativeDuration)
	{ return beep(synchronously, relativeFrequency, relativeDuration); }

	//********************************************************************
	public static bool SyncBeep()
	{ return beep(true, null, null); }

	//********************************************************************
	public static bool SyncBeep(double relativeFrequency)
	{ return beep(true, relativeFrequency, null); }

	//********************************************************************
	public static bool SyncBeep(double relativeFrequency,
		double relativeDuration)
	{ return beep(true, relativeFrequency, relativeDuration); }

	//********************************************************************
	public static bool Play(params BeepNote[] beeps)
	{ return play(false, beeps); }

	//********************************************************************
	public static bool Play(bool synchronously,
		params BeepNote[] beeps)
	{ return play(synchronously, beeps); }

	//********************************************************************
	public static void SyncPlay(params BeepNote[] beeps)
	{ play(true, beeps); }

	//********************************************************************
	public static bool StopActivePlayback()
	{ return waitForPlaybackState(false, false, true); }

	//********************************************************************
	public static bool StopActivePlayback(bool waitForPlaybackFinish)
	{ return waitForPlaybackState(false, waitForPlaybackFinish, true); }

	//********************************************************************
	public static bool WaitForPlaybackFinish()
	{ return waitForPlaybackState(true, false, false); }

	//********************************************************************
	public static async Task<bool> WaitForPlaybackFinish_A()
	{ return await waitForPlaybackState_A(true, false, false, false, Timeout.Infinite); }

	//********************************************************************
	public static async Task<bool> WaitForPlaybackFinish_A([not_negative] int milliseconds)
	{ return await waitForPlaybackState_A(false, false, false, true, milliseconds); }

	//********************************************************************
	/// <summary>
	/// Converts given <see cref="BeepNote"/>
	/// array into array of <see cref="int"/>-pairs.
	/// </summary>
	/// <param name="beeps">Source <see cref="BeepNote"/> array.</param>
	/// <returns>
	/// <para>
	/// Non-<c>null</c> array of length equal
	/// to the length of <paramref name="beeps"/> if it's not
	/// <c>null</c>;
	/// otherwise, <c>null</c>.
	/// </para>
	/// <para>
	/// Every element of the returned array is interpreted as a pair
	/// <c>(frequency, duration)</c>
	/// both of which being <see cref="int"/> values
	/// with <c>frequency</c> representing the frequency coefficient
	/// in percents relative to the <see cref="BaseFrequency"/>.
	/// And <c>duration</c> represents the duration coefficient
	/// in percents relative to the <see cref="BaseDuration"/>.
	/// </para>
	/// </returns>
	public static (int Frequency, int Duration)[] PrepareBeeps(BeepNote[] beeps)
	{
		// A null array gives null rather than an empty array; an empty array gives an empty
		// result.
		if(beeps==null)
		{ return null; }

		// Both values are multiplied by 1000 and truncated toward zero, so a note (1.5, 0.25)
		// becomes (1500, 250) and a duration of 0.0019 becomes 1.
		var beep_tuples = beeps
			.Select(beep => (
				Frequency: (int)(beep.Frequency*1000),
				Duration: (int)(beep.Duration*1000) )
			).ToArray();

		return beep_tuples;
	}
	#endregion
	//*********************************************************************************************************
	//*********************************************************************************************************
	}

	//*********************************************************************************************************
	//*********************************************************************************************************
}
