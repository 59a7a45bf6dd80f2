using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

//*************************************************************************************************************

namespace bratalio
{
	//*********************************************************************************************************
	//*********************************************************************************************************

	using static sound_ids;
	using sound_stuff = System.ValueTuple<System.Nullable<bool>, System.Exception>;

	//*********************************************************************************************************
	//*********************************************************************************************************

	/// <summary>
	/// <list type="bullet">
	/// <item><description>
	/// <list type="bullet">
	/// <item><description>
	/// 	<see cref="IsMute"/>
	/// </description></item>
	/// <item><description>
	/// 	<see cref="PlaySoundFN"/>
	/// </description></item>
	/// <item><description>
	/// 	<see cref="AbortSoundFN"/>
	/// </description></item>
	/// </list>
	/// </description></item>
	/// </list>
	/// </summary>
	[thread_safe]
	public static partial class sound
	{
	//*********************************************************************************************************
	//*********************************************************************************************************

	#region constant(s)
	private const string cantObtainSoundStuff = "Can't obtain sound-stuff";
	#endregion
	//*********************************************************************************************************

	#region public propertie(s)
	//********************************************************************
	/// <summary>
	/// Shortcut for <see cref="sound_ids.SyncRoot"/>
	/// </summary>
	public static object SyncRoot
	{ get => sound_ids.SyncRoot; }

	//********************************************************************
	/// <returns>The actual <see cref="Volatile.Read(ref bool)"/>.</returns>
	[volatile_access]
	public static bool IsMute
	{
		get => Volatile.Read(ref isMute);
		set => Volatile.Write(ref isMute, value);
	}

	//********************************************************************
	/// <returns>The actual <see cref="Volatile.Read{T}(ref T)"/>.</returns>
	[volatile_access]
	public static PlaySoundFN PlaySoundFN
	{
		get => Volatile.Read(ref playSoundFN);
		set => Volatile.Write(ref playSoundFN, value);
	}

	//********************************************************************
	/// <returns>The actual <see cref="Volatile.Read{T}(ref T)"/>.</returns>
	[volatile_access]
	public static AbortSoundFN AbortSoundFN
	{
		get => Volatile.Read(ref abortSoundFN);
		set => Volatile.Write(ref abortSoundFN, value);
	}
	#endregion
	//*********************************************************************************************************

	#region private method(s)

	//********************************************************************
	/// <returns>
	/// <list type="bullet">
	/// <item><description><c>null</c>, if <paramref name="soundId"/>
	/// <see cref="IsNoneId"/> == <c>true</c></description></item>
	/// <item><description>
	/// Otherwise, <c>false</c> if error</description></item>
	/// <item><description>
	/// Otherwise, <c>true</c>.
	/// </description></item>
	/// </list>
	/// </returns>
	private static bool? playX(string soundId, bool ignoreMute, bool synchronously)
	{
		// Either mute flag stops playback unless ignoreMute is set; a muted call returns null, not
		// false.
		if(IsMute==true
			&& ignoreMute==false)
		{ return null; }

		if(beeper.IsMute==true
			&& ignoreMute==false)
		{ return null; }

		try
		{
			// Any exception from the callback, including a null callback, is turned into false.
			return PlaySoundFN(soundId, ignoreMute, synchronously);
		}
		catch
		{ return false; }
	}

	//********************************************************************
	/// <returns>[0], .HasValue</returns>
	private static sound_stuff abort()
	{
		// Reads the callback once, so a concurrent change cannot make it null between the check
		// and the call.
		var abrtFN = AbortSoundFN;

		if(abrtFN==null)
		{ return (false, null); }

		try
		{
			// The callback's bool is lifted to bool?, so the tuple matches sound_stuff.
			return (abrtFN(), null);
		}
		catch(Exception e)
		{ return (null, e); }
	}
	#endregion
	//*********************************************************************************************************

	#region public method(s)

	//********************************************************************
	/// <returns><list type="bullet">
	/// <item><description>
	/// <c>true</c> if successful
	/// </description></item>
	/// <item><description>
	/// <c>false</c> if error, <code>soundId.</code><see cref="IsNoneId"/>
	/// or <see cref="IsMute"/> == <c>true</c>
	/// or <see cref="beeper.IsMute"/> == <c>true</c>
	/// </description></item>
	/// </list>
	/// </returns>
	public static bool Play(string soundId)
	{ return playX(soundId, false, false)==true; }

	//********************************************************************
	/// <returns><list type="bullet">
	/// <item><description>
	/// <c>true</c> if successful
	/// </description></item>
	/// <item><description>
	/// <c>false</c> if error, <code>soundId.</code><see cref="IsNoneId"/>
	/// or (<paramref name="ignoreMute"/> == <c>false</c>
	/// and (<see cref="IsMute"/> == <c>true</c>
	/// or <see cref="beeper.IsMute"/> == <c>true</c>))
	/// </description></item>
	/// </list></returns>
	public static bool Play(string soundId, bool ignoreMute)
	{ return playX(soundId, ignoreMute, false)==true; }

	//********************************************************************
	/// <returns><list type="bullet">
	/// <item><description>
	/// <c>true</c> if successful
	/// </description></item>
	/// <item><description>
	/// <c>false</c> if error, <code>soundId.</code><see cref="IsNoneId"/>
	/// or <see cref="IsMute"/> == <c>true</c>
	/// or <see cref="beeper.IsMute"/> == <c>true</c>
	/// </description></item>
	/// </list>
	/// </returns>
	public static bool SyncPlay(string soundId)
	{ return playX(soundId, false, true)==true; }

	//********************************************************************
	/// <returns><list type="bullet">
	/// <item><description>
	/// <c>true</c> if successful
	/// </description></item>
	/// <item><description>
	/// <c>false</c> if error, <code>soundId.</code><see cref="IsNoneId"/>
	/// or (<paramref name="ignoreMute"/> == <c>false</c>
	/// and (<see cref="IsMute"/> == <c>true</c>
	/// or <see cref="beeper.IsMute"/> == <c>true</c>))
	/// </description></item>
	/// </list></returns>
	public static bool SyncPlay(string soundId, bool ignoreMute)
	{ return playX(soundId, ignoreMute, true)==true; }

	//********************************************************************
	/// <returns><list type="bullet">
	/// <item><description>
	/// <c>true</c> if successful
	/// </description></item>
	/// <item><description>
	/// <c>false</c> if error, <code>soundId.</code><see cref="IsNoneId"/>
	/// or (<paramref name="ignoreMute"/> == <c>false</c>
	/// and (<see cref="IsMute"/> == <c>true</c>
	/// or <see cref="beeper.IsMute"/> == <c>true</c>))
	/// </description></item>
	/// </list>
	/// </returns>
	public static bool PlayX(string soundId, bool ignoreMute, bool synchronously)
	{ return playX(soundId, ignoreMute, synchronously)==true; }

	//********************************************************************
	/// <returns><list type="bullet">
	/// <item><description>
	/// (<c>null</c>, <c>null</c>) — nothing to abort
	/// </description></item>
	/// <item><description>
	/// (<c>null</c>, non-<c>null</c>) — error
	/// </description></item>
	/// <item><description>
	/// (<c>true</c>, <c>null</c>) — something actually stopped
	/// </description></item>
	/// <item><description>
	/// (<c>false</c>, <c>null</c>) — nothing actually stopped
	/// </description></item>
	/// </list>
	/// </returns>
	public static sound_stuff Abort()
	{ return abort(); }

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlaySuccess()
	{
		// Only an explicit failure throws; a muted call, which gives null, passes silently.
		if(playX(Success, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayNotSuccess()
	{
		if(playX(NotSuccess, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayInformation()
	{
		if(playX(Information, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayError()
	{
		if(playX(Error, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayWarning()
	{
		if(playX(Warning, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayExclamation()
	{
		if(playX(Exclamation, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayQuestion()
	{
		if(playX(Question, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayConfirmation()
	{
		if(playX(Confirmation, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayAttention()
	{
		if(playX(Attention, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayDisabled()
	{
		if(playX(Disabled, false, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlaySuccess(bool ignoreMute)
	{
		// ignoreMute lets these sounds play even while either mute flag is set.
		if(playX(Success, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayNotSuccess(bool ignoreMute)
	{
		if(playX(NotSuccess, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayInformation(bool ignoreMute)
	{
		if(playX(Information, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayError(bool ignoreMute)
	{
		if(playX(Error, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayWarning(bool ignoreMute)
	{
		if(playX(Warning, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayExclamation(bool ignoreMute)
	{
		if(playX(Exclamation, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayQuestion(bool ignoreMute)
	{
		if(playX(Question, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayConfirmation(bool ignoreMute)
	{
		if(playX(Confirmation, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayAttention(bool ignoreMute)
	{
		if(playX(Attention, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}

	//********************************************************************
	/// <exception cref="InvalidOperationException">
	/// Can't obtain sound-stuff or error occurred in it.
	/// </exception>
	public static void PlayDisabled(bool ignoreMute)
	{
		if(playX(Disabled, ignoreMute, false)==false)
		{ f_e.invalid_operation(msg: cantObtainSoundStuff); }
	}
	#endregion
	//*********************************************************************************************************
	}

	//*********************************************************************************************************
	//*********************************************************************************************************

	/// <summary>
	/// <code>using static </code><see cref="sound_ids"/>;
	/// </summary>
	[thread_safe]
	public static partial class sound_ids
	{
	//*********************************************************************************************************
	//*********************************************************************************************************

	#region constant(s)
	public const string None			= "none";

	/// <summary>
	/// Identifiers are matched exactly when registering; only the None and Default checks ignore
	/// case.
	/// </summary>
	public const string Default			= "default";

	public const string Success			= "success";
	public const string NotSuccess		= "not_success";

	public const string Information		= "information";
	public const string Error			= "error";
	public const string Failure			= "failure";

	public const string Warning			= "warning";
	public const string Exclamation		= "exclamation";

	public const string Question		= "question";
	public const string Confirmation	= "confirmation";
	public const string Attention		= "attention";

	public const string Disabled		= "disabled";
	#endregion
	//*********************************************************************************************************

	#region public propertie(s)
	//********************************************************************
	public static object SyncRoot
	{ [return_source] get => syncObj; }

	//********************************************************************
	public static Dictionary<string, object> DictionaryUnsafe
	{ [return_source] get => dictionary; }

	#endregion
	//*********************************************************************************************************

	#region public method(s)
	//********************************************************************
	/// <returns>
	///	<code>soundId?.ToLowerInvariant()==</code>
	///	<see cref="None"/>
	///	<code>.ToLowerInvariant();</code>
	/// </returns>
	public static bool IsNoneId(string soundId)
	{ return soundId?.ToLowerInvariant()==None.ToLowerInvariant(); }

	//********************************************************************
	/// <returns>
	///	<code>soundId?.ToLowerInvariant()==</code>
	///	<see cref="Default"/>
	///	<code>.ToLowerInvariant();</code>
	/// </returns>
	public static bool IsDefaultId(string soundId)
	{ return soundId?.ToLowerInvariant()==Default.ToLowerInvariant(); }

	//********************************************************************
	public static bool IsRegisteredId(string soundId)
	{
		// Locks its own reads, unlike the _NoLock methods.
		lock(syncObj)
		{
			return soundId!=null
				&& dictionary.ContainsKey(soundId);
		}
	}

	//********************************************************************
	/// <exception cref="ObjectDisposedException"></exception>
	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentOutOfRangeException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="InvalidOperationException"></exception>
	/// <exception cref="MemberAccessException"></exception>
	/// <exception cref="ConfigurationErrorsException"></exception>
	/// <exception cref="ConfigurationException"></exception>
	/// <exception cref="OverflowException"></exception>
	/// <exception cref="OutOfMemoryException"></exception>
	[needs_in_lock]
	public static void RegisterBeeps_NoLock(string soundId,
		NamedBeepArray layout)
	{
		// The caller must hold SyncRoot; this method does not lock.
		if(soundId==null)
		{ f_e.argument_null(nameof(soundId)); }

		// An empty Notes array is rejected along with null, so every registered layout has at
		// least one note.
		if(layout==null
			|| layout.Notes==null
			|| layout.Notes.Length==0)
		{ f_e.argument_invalid(nameof(layout), isNull: layout==null); }

		var beeps = beeper.PrepareBeeps(layout.Notes);
		// The layout's own SoundId is ignored; the identifier given as the parameter is the one
		// registered.
		RegisterAny_NoLock(soundId, beeps);
	}

	//********************************************************************
	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentOutOfRangeException"></exception>
	/// <exception cref="ArgumentException"></exception>
	[needs_in_lock]
	public static void RegisterAny_NoLock(string soundId,
		object playbackInfo)
	{
		if(soundId==null)
		{ f_e.argument_null(nameof(soundId)); }

		if(playbackInfo==null)
		{ f_e.argument_null(nameof(playbackInfo)); }

		// "none" in any casing is reserved and cannot be registered.
		if(IsNoneId(soundId)==true)
		{
			throw f_e.argument_out_of_range(
				nameof(soundId), soundId,
				msg: "Attempt to register a sound" +
					" under a protected identifier \"" +
					soundId + "\".");
		}

		// An exact, case-sensitive key check, so "Error" and "error" can both be registered.
		if(dictionary.ContainsKey(soundId)==true)
		{ f_e.argument(nameof(soundId), msg: $"Sound \"{soundId}\" is already present."); }

		dictionary.Add(soundId, playbackInfo);
	}

	//********************************************************************
	/// <returns>[\0]</returns>
	/// <exception cref="ObjectDisposedException"></exception>
	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	[thread_safe]
	public static object GetPlayback(string soundId)
	{
		lock(syncObj)
		{
			if(soundId==null)
			{ f_e.argument_null(nameof(soundId)); }

			// An unknown identifier throws rather than returning null.
			return dictionary.TryGetValue(soundId, out var nb)==true
				? nb
				: throw f_e.argument(nameof(soundId), msg: $"Sound \"{soundId}\" is not registered.");
		}
	}
	#endregion
	//*********************************************************************************************************
	//*********************************************************************************************************
	}

	//*********************************************************************************************************
	//*********************************************************************************************************
}
