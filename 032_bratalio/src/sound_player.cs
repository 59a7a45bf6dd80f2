/*
 * Plays sound through System.Media.SoundPlayer, from a stream or a file path, behind a
 * process-wide mute flag. Each Play call returns false without playing when muted unless
 * ignoreMute is set; otherwise it plays synchronously or asynchronously, returns true and wraps
 * any failure through e_operation_failed. Shorter overloads pass false for the missing flags; the
 * Sync ones pass true for synchronously.
 */
using System;
using System.IO;
using System.Media;

namespace bratalio;

[win32]
public static class sound_player
{
    /// <summary>
    /// Volatile, so a change made on one thread is seen by players on other threads without a lock.
    /// </summary>
    static volatile bool _isMute;


    [volatile_access, lock_free]
    public static bool IsMute { get => _isMute; set => _isMute = value; }


    public static bool PlayStream(Stream stream) => PlayStream(stream, false);

    public static bool PlayStream(Stream stream, bool ignoreMute) => PlayStream(stream, ignoreMute, false);

    public static bool PlayStream(Stream stream, bool ignoreMute, bool synchronously)
    {
        if( !ignoreMute && IsMute )
            return false;

        try
        {
            var sp = new SoundPlayer{ Stream = stream };

            // Play returns before the sound finishes; PlaySync blocks until it ends.
            if( synchronously )
                sp.PlaySync();
            else
                sp.Play();
        }
        catch( Exception x )
        {
            throw e_operation_failed.New(x);
        }

        return true;
    }


    public static bool PlayFile(string filePath) => PlayFile(filePath, false);

    public static bool PlayFile(string filePath, bool ignoreMute) => PlayFile(filePath, ignoreMute, false);

    public static bool PlayFile(string filePath, bool ignoreMute, bool synchronously)
    {
        if( !ignoreMute && IsMute )
            return false;

        try
        {
            var sp = new SoundPlayer(filePath);

            if( synchronously )
                sp.PlaySync();
            else
                sp.Play();
        }
        catch( Exception x )
        {
            throw e_operation_failed.New(x);
        }

        return true;
    }


    public static void SyncPlayStream(Stream stream) => SyncPlayStream(stream, false);

    /// <summary>
    /// The bool result is discarded, so callers of this overload cannot tell a muted call from a
    /// played one.
    /// </summary>
    public static void SyncPlayStream(Stream stream, bool ignoreMute) => PlayStream(stream, ignoreMute, true);


    public static bool SyncPlayFile(string filePath) => SyncPlayFile(filePath, false);

    public static bool SyncPlayFile(string filePath, bool ignoreMute) => PlayFile(filePath, ignoreMute, true);
}
