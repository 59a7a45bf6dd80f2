using System;
using System.Threading;

namespace LorvoZo
{
  /// <summary>
  /// Beeps of the computer speaker, played one sequence after another by a playback thread of
  /// its own, so that quick calls are all heard. Frequencies and durations are given relative to
  /// 440 Hz and 100 ms. LorvoZoLibrary.Initialize calls Initialize by reflection when its flags ask
  /// for the beeper class.
  /// </summary>
  [XHThreadSafe]
  public static class XHBeeper
  {
    const int _MinFrequency_ = 37;
    const int _MaxFrequency_ = 32767;
    const int _BaseFrequency_ = 440;
    const int _BaseDuration_ = 100;

    static volatile bool _IsMute_;
    static volatile bool _IsInitialized_;
    /// <summary>
    /// Set by StopActivePlayback; the playback thread checks it between beeps and clears it when a
    /// new sequence starts.
    /// </summary>
    static volatile bool _StopFlag_;
    /// <summary>
    /// Absolute pairs: frequency (Hz, 0 for silence) and duration (ms).
    /// </summary>
    static volatile int[] _PlaybackBeeps_;
    static Thread _PlaybackThread_;
    static AutoResetEvent _StartedEvent_;

    static readonly object _SyncRoot_ = new object();
    static readonly object _InitializationSyncObject_ = new object();
    static readonly object _StartSyncObject_ = new object();
    /// <summary>
    /// Held by the playback thread except while it waits for work, so a Pulse under it always
    /// reaches a waiting thread.
    /// </summary>
    static readonly object _ThreadActivitySyncObject_ = new object();
    /// <summary>
    /// Held by the playback thread while a sequence plays.
    /// </summary>
    static readonly object _PlaybackSyncObject_ = new object();

    static XHBeeper()
    {
      LorvoZo_Windows.Access();
    }

    public static bool IsMute
    {
      get { return _IsMute_; }
      set { lock( _SyncRoot_ ) _IsMute_ = value; }
    }

    /// <summary>
    /// True while the playback thread plays a sequence; it may change right after it is read.
    /// </summary>
    public static bool IsPlaybackActive
    {
      get
      {
        if( Monitor.TryEnter( _PlaybackSyncObject_ ) )
        {
          Monitor.Exit( _PlaybackSyncObject_ );
          return false;
        }
        return true;
      }
    }

    /// <summary>
    /// Idempotent. Starts the playback thread and returns once it waits for work.
    /// </summary>
    public static void Initialize()
    {
      lock( _InitializationSyncObject_ )
      {
        if( !_IsInitialized_ )
        {
          _PlaybackThread_ = new Thread( PlaybackThread );
          _PlaybackThread_.Priority = ThreadPriority.Highest;
          _PlaybackThread_.IsBackground = true;
          _StartedEvent_ = new AutoResetEvent( false );

          lock( _ThreadActivitySyncObject_ )
          {
            _PlaybackThread_.Start();
            Monitor.Wait( _ThreadActivitySyncObject_ );
          }

          _IsInitialized_ = true;
        }
      }
    }

    /// <summary>
    /// One beep, without waiting: relativeFrequency 5 and relativeDuration 1 give 2200 Hz for
    /// 100 ms.
    /// </summary>
    public static void Beep( double relativeFrequency, double relativeDuration )
    {
      Play( false, new[] { relativeFrequency, relativeDuration } );
    }

    /// <summary>
    /// A null sequence or mute makes this a no-op. The sequence is checked before anything plays,
    /// so a wrong one throws without disturbing the sequence being played. A new sequence starts
    /// after the one being played.
    /// </summary>
    public static void Play( bool synchronously, params double[] beeps )
    {
      int[] preparedBeeps;

      lock( _SyncRoot_ )
      {
        if( beeps == null || _IsMute_ )
          return;

        preparedBeeps = PrepareBeeps( beeps );
      }

      lock( _StartSyncObject_ )
      {
        Initialize();

        lock( _ThreadActivitySyncObject_ )
        {
          _PlaybackBeeps_ = preparedBeeps;
          Monitor.Pulse( _ThreadActivitySyncObject_ );
        }

        // Returns once the playback thread has taken the sequence, so the next call cannot
        // replace it before it plays.
        _StartedEvent_.WaitOne();

        if( synchronously )
          lock( _PlaybackSyncObject_ ) { }
      }
    }

    /// <summary>
    /// Stops the sequence being played at its next beep, without waiting.
    /// </summary>
    public static void StopActivePlayback()
    {
      _StopFlag_ = true;
    }

    /// <summary>
    /// With the base values, the relative pair {2, 1.5} becomes 880 Hz for 150 ms. A relative
    /// frequency of 0 is silence.
    /// </summary>
    static int[] PrepareBeeps( double[] beeps )
    {
      if( !XHArith.IsEven( beeps.Length ) )
        throw new ArgumentException( "Beep sequence must be of even length." );

      int[] result = new int[beeps.Length];

      for( int i = 0; i < beeps.Length; i += 2 )
      {
        int frequency;
        int duration;

        try
        {
          frequency = checked( (int)( _BaseFrequency_ * beeps[i] ) );
          duration = checked( (int)( _BaseDuration_ * beeps[i + 1] ) );
        }
        catch( OverflowException )
        {
          throw new ArgumentException( "Incorrect beep sequence." );
        }

        if( beeps[i] != 0 && ( frequency < _MinFrequency_ || frequency > _MaxFrequency_ ) )
          throw XHArgumentExceptionCreator.Create( "Incorrect beep frequency: {0} (Hz).\nValid range: {1}..{2} (Hz) or 0 (for silence).",
              frequency, _MinFrequency_, _MaxFrequency_ );

        if( duration < 0 )
          throw XHArgumentOutOfRangeExceptionCreator.Create( "Incorrect beep duration: {0} (ms).", duration );

        result[i] = frequency;
        result[i + 1] = duration;
      }

      return result;
    }

    static void PlaybackThread()
    {
      lock( _ThreadActivitySyncObject_ )
      {
        // Wakes Initialize, which waits until this thread waits for work.
        Monitor.Pulse( _ThreadActivitySyncObject_ );

        while( true )
        {
          Monitor.Wait( _ThreadActivitySyncObject_ );

          lock( _PlaybackSyncObject_ )
          {
            _StopFlag_ = false;
            int[] beeps = _PlaybackBeeps_;
            _StartedEvent_.Set();

            for( int i = 0; i < beeps.Length && !_StopFlag_; i += 2 )
            {
              // Beep blocks for the whole duration, so beeps never overlap.
              if( beeps[i] > 0 )
                Win32.Beep( (uint)beeps[i], (uint)beeps[i + 1] );
              else
                Thread.Sleep( beeps[i + 1] );
            }
          }
        }
      }
    }
  }
}
