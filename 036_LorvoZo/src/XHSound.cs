using System.Threading;

namespace LorvoZo
{
  /// <summary>
  /// A sound of the application (see XHSounds). Sounds are played as beep sequences through
  /// XHBeeper. LorvoZoLibrary.Initialize calls Initialize by reflection when its flags ask for the
  /// sound class.
  /// </summary>
  [XHThreadSafe]
  public sealed class XHSound
  {
    static readonly object _StaticSyncRoot_ = new object();

    static volatile bool _IsMute_;
    static volatile bool _IsInitialized_;

    static XHSound()
    {
      LorvoZo_Windows.Access();
    }

    internal XHSound()
    {
    }

    public static bool IsMute
    {
      get { return _IsMute_; }
      set { _IsMute_ = value; }
    }

    public static bool IsInitialized
    {
      get { return _IsInitialized_; }
    }

    /// <summary>
    /// Idempotent; starts the beeper that plays the sounds.
    /// </summary>
    public static void Initialize()
    {
      lock( _StaticSyncRoot_ )
      {
        if( !_IsInitialized_ )
        {
          XHBeeper.Initialize();

          _IsInitialized_ = true;
        }
      }
    }

    /// <summary>
    /// None, a null sound and a sound without a beep layout (Default) stay silent, as does every
    /// sound while muted. Playback does not wait for the sequence to end.
    /// </summary>
    public static void Play( [XHOptional] XHSound sound )
    {
      if( sound == null || sound == XHSounds.None || IsMute )
        return;

      double[] beeps = XHSounds.GetBeepsLayout( sound );
      if( beeps != null )
        XHBeeper.Play( false, beeps );
    }

    /// <summary>
    /// Cuts the sound being played short, without waiting.
    /// </summary>
    public static void Abort()
    {
      XHBeeper.StopActivePlayback();
    }

    /// <summary>
    /// The sound of a refused action (a disabled button, a busy window's close box).
    /// </summary>
    public static void PlayDisabled()
    {
      Play( XHSounds.Disabled );
    }
  }
}
