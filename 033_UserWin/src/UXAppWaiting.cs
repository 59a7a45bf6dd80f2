using System;
using System.Windows.Threading;
using CommonHelpers;

namespace UserWin
{
  /// <summary>
  /// The waiting state of the application ("Application Waiting"): while it is active, the
  /// application is busy (UXApplication.IsBusy) and has a title and a status (caption and data).
  /// Activation may be asked from any thread: the state is changed on the main thread through
  /// UXDispatcher; Deactivate must be called on the main thread.
  /// Deactivation "backs off": the application turns free only once the dispatcher has done the
  /// work already queued, so that a next operation which activates waiting at once does not make
  /// the windows flicker. SuppressBackOff makes the next deactivation immediate (for example before
  /// a modal dialog).
  /// </summary>
  public static class UXAppWaiting
  {
    static volatile bool _IsActive_;
    static volatile bool _IsBackOffSuppressed_;
    static volatile string _Title_;
    /// <summary>
    /// The status given on activation, that RevertStatus(true) returns to.
    /// </summary>
    static volatile UXAppWaitingStatus _RootStatus_;
    static volatile UXAppWaitingStatus _Status_;

    static UXAppWaiting()
    {
      UserWin_Library.Access();
    }

    public static bool IsActive
    {
      get { return _IsActive_; }
    }

    /// <summary>
    /// The waiting state is kept but no work runs (the application waits for the user, for
    /// example in a modal dialog).
    /// </summary>
    public static bool IsSuspended
    {
      get
      {
        var status = _Status_;
        return _IsActive_ && status != null && status.IsSuspended;
      }
    }

    #region Activation

    public static void Activate( [HOptional] string title )
    {
      Activate( title, (UXAppWaitingStatus)null );
    }

    public static void Activate( [HOptional] string title, [HOptional] string caption )
    {
      Activate( title, new UXAppWaitingStatus( caption ) );
    }

    public static void Activate( [HOptional] string title, string captionFmt, params object[] parameters )
    {
      HArgChecking.VerifyNotNulls( captionFmt, parameters );

      Activate( title, string.Format( captionFmt, parameters ) );
    }

    public static void ActivateWithData( [HOptional] string title, [HOptional] object data )
    {
      Activate( title, new UXAppWaitingStatus( null, data ) );
    }

    public static void ActivateWithData( [HOptional] string title, [HOptional] string caption, [HOptional] object data )
    {
      Activate( title, new UXAppWaitingStatus( caption, data ) );
    }

    /// <summary>
    /// Activates waiting, or when it is active already, gives it the new title and status. A null
    /// status is the neutral one (no caption, no data).
    /// </summary>
    public static void Activate( [HOptional] string title, [HOptional] UXAppWaitingStatus status )
    {
      UXDispatcher.Synchronize( () =>
      {
        bool wasActive = _IsActive_;
        bool wasSuspended = IsSuspended;

        _Title_ = title;
        _RootStatus_ = _Status_ = status ?? UXAppWaitingStatus.Neutral;
        _IsActive_ = true;

        if( !wasActive || !UXApplication.IsBusy )
          UXApplication.IsBusy = true;
        else if( wasSuspended != IsSuspended )
          // Busy already: only the suspension changed.
          UXApplication.BusyStateChanged_Handler( true );
      } );
    }

    /// <summary>
    /// Ends waiting; the application turns free now if the back-off was suppressed, else once the
    /// dispatcher has done its queued work (unless waiting is activated again meanwhile). Does
    /// nothing while waiting is inactive.
    /// </summary>
    [HMainThreadOnly]
    public static void Deactivate()
    {
      HProgram.VerifyInMainThread();

      if( !_IsActive_ )
        return;

      _IsActive_ = false;
      _Title_ = null;
      _RootStatus_ = _Status_ = null;

      bool suppressBackOff = _IsBackOffSuppressed_;
      _IsBackOffSuppressed_ = false;

      if( suppressBackOff )
        UXApplication.IsBusy = false;
      else
        Dispatcher.CurrentDispatcher.BeginInvoke( (Action)( () =>
        {
          if( !_IsActive_ )
            UXApplication.IsBusy = false;
        } ), DispatcherPriority.Background );
    }

    /// <summary>
    /// The next deactivation turns the application free at once.
    /// </summary>
    public static void SuppressBackOff()
    {
      _IsBackOffSuppressed_ = true;
    }

    #endregion

    #region Status

    /// <summary>
    /// With toRoot, puts back the status given on activation, suspended (the application is to
    /// wait for the user); otherwise the status given on activation as it was. Does nothing while
    /// waiting is inactive.
    /// </summary>
    public static void RevertStatus( bool toRoot )
    {
      UXDispatcher.Synchronize( () =>
      {
        if( !_IsActive_ )
          return;

        var status = _RootStatus_;
        if( toRoot )
        {
          status = status.Duplicate();
          status._IsSuspended_ = true;
        }

        bool suspensionChanged = status.IsSuspended != _Status_.IsSuspended;
        _Status_ = status;

        if( suspensionChanged )
          UXApplication.BusyStateChanged_Handler( true );
      } );
    }

    #endregion
  }
}
