using System;
using System.Collections.Generic;

namespace bratalio;

/// <summary>
/// Registry of named sounds keyed case-insensitively; entries hold either a beep layout or
/// arbitrary playback info, and null means silence.
/// </summary>
public static class sound_ids
{
    /// <summary>
    /// Compared with OrdinalIgnoreCase, so "Error" and "error" address the same entry.
    /// </summary>
    static readonly Dictionary<string, object> _dictionary;

    /// <summary>Predefined identifier. Empty and none sound.</summary>
    public const string None = "none";
    /// <summary>Predefined identifier. Default sound.</summary>
    public const string Default = "default";
    /// <summary>Predefined identifier. Success sound.</summary>
    public const string Success = "success";
    /// <summary>Predefined identifier. Not success sound.</summary>
    public const string NotSuccess = "not_success";
    /// <summary>Predefined identifier. Information sound.</summary>
    public const string Information = "information";
    /// <summary>Predefined identifier. Error sound.</summary>
    public const string Error = "error";
    /// <summary>Predefined identifier. Failure sound.</summary>
    public const string Failure = "failure";
    /// <summary>Predefined identifier. Warning sound.</summary>
    public const string Warning = "warning";
    /// <summary>Predefined identifier. Exclamation sound.</summary>
    public const string Exclamation = "exclamation";
    /// <summary>Predefined identifier. Question sound.</summary>
    public const string Question = "question";
    /// <summary>Predefined identifier. Confirmation sound.</summary>
    public const string Confirmation = "confirmation";
    /// <summary>Predefined identifier. Attention sound.</summary>
    public const string Attention = "attention";
    /// <summary>Predefined identifier. Functionality is disabled.</summary>
    public const string Disabled = "disabled";

    /// <summary>
    /// Lock object for every access to the dictionary; the _NoLock registration methods expect the
    /// caller to hold it.
    /// </summary>
    public static object SyncRoot { get; }


    /// <summary>Unsafe. Dictionary of registered sounds.</summary>
    public static Dictionary<string, object> DictionaryUnsafe => _dictionary;


    /// <summary>Determines whether <paramref name="soundId"/> is <see langword="null"/>, empty or <see cref="None"/>-identifier.</summary>
    public static bool IsNoneId(string soundId) => str.IsOneOf(true, soundId, "", None);

    /// <summary>Determines whether <paramref name="soundId"/> is <see cref="Default"/>-identifier.</summary>
    public static bool IsDefaultId(string soundId) => str.IsOneOf(true, soundId, Default);

    /// <summary>Determines whether <paramref name="soundId"/> is registered identifier.</summary>
    public static bool IsRegisteredId(string soundId)
    {
        // TryGetValue throws on a null soundId, so null is not reported as unregistered.
        lock( SyncRoot )
            return _dictionary.TryGetValue(soundId, out _);
    }


    /// <summary>Unsafe. Adds new or replaces existed entry in dictionary of sounds with layout.</summary>
    [needs_in_lock]
    public static void RegisterBeeps_NoLock(string soundId, NamedBeepArray layout)
    {
        // Indexer assignment replaces an existing entry silently, so registering a duplicate id
        // overwrites it.
        _dictionary[soundId] = layout;
    }


    /// <summary>Unsafe. Adds new or replaces existed entry in dictionary of sounds with abitrary playback info.</summary>
    [needs_in_lock]
    public static void RegisterAny_NoLock(string soundId, object playbackInfo)
    {
        // The value may be null; GetPlayback then returns null for this id.
        _dictionary[soundId] = playbackInfo;
    }


    /// <summary>Gets playback of the sound by <paramref name="soundId"/> from dictionary.</summary>
    [thread_safe]
    public static object GetPlayback(string soundId)
    {
        // Throws KeyNotFoundException for an unregistered id; check with IsRegisteredId first when
        // the id comes from outside.
        lock( SyncRoot )
            return _dictionary[soundId];
    }


    /// <summary>
    /// Runs before any other member is used, so SyncRoot and the dictionary exist before the first
    /// lookup.
    /// </summary>
    static sound_ids()
    {
        SyncRoot = new object();
        _dictionary = new(StringComparer.OrdinalIgnoreCase);

        // The empty id, None and Default map to null, so a lookup of these ids succeeds but yields
        // no playback.
        RegisterAny_NoLock("", null);
        RegisterAny_NoLock(None, null);
        RegisterAny_NoLock(Default, null);
        // Each BeepNote is built from a pair of doubles, so Success is two notes, (1, 1) then (2,
        // 1).
        RegisterBeeps_NoLock(Success, (Success, new BeepNote[]{ (1d, 1d), (2d, 1d) }));
        // NotSuccess is the only layout with a single note whose first value is below 1 and whose
        // second value is 3.
        RegisterBeeps_NoLock(NotSuccess, (NotSuccess, new BeepNote[]{ (0.5, 3d) }));
        RegisterBeeps_NoLock(Information, (Information, new BeepNote[]{ (1d, 1d) }));
        // Error and Failure share the same pattern, so they are not distinguishable by ear.
        RegisterBeeps_NoLock(Error, (Error, new BeepNote[]{ (2d, 2d) }));
        RegisterBeeps_NoLock(Failure, (Failure, new BeepNote[]{ (2d, 2d) }));
        RegisterBeeps_NoLock(Warning, (Warning, new BeepNote[]{ (1d, 1d) }));
        RegisterBeeps_NoLock(Exclamation, (Exclamation, new BeepNote[]{ (1d, 1d) }));
        RegisterBeeps_NoLock(Question, (Question, new BeepNote[]{ (1d, 1d) }));
        RegisterBeeps_NoLock(Confirmation, (Confirmation, new BeepNote[]{ (1d, 1d) }));
        RegisterBeeps_NoLock(Attention, (Attention, new BeepNote[]{ (1d, 1d) }));
        // Called from the static constructor without the lock, which is safe here because no other
        // thread can reach the type yet.
        RegisterBeeps_NoLock(Disabled, (Disabled, new BeepNote[]{ (2d, 1d) }));
    }
}
