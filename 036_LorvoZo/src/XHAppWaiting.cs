using System;
using System.Windows.Threading;

namespace LorvoZo
{
  /// <summary>
  /// Called on the main thread whenever the waiting state of the application, its suspension or
  /// its status changes.
  /// </summary>
  public delegate void XHDisplayAppWaitingStatusCallback( bool isActive, bool isSuspended, [XHOptional] string caption, [XHOptional] object data );

  /// <summary>
  /// The waiting state of the application ("Application Waiting"): while it is active, the
  /// application is busy (XHApplication.IsBusy), it has a title and a status (caption and data)
  /// that DisplayAppWaitingStatusHandler shows. The static members may be called from any thread:
  /// the state is changed on the main thread through XHDispatcher; only Deactivate must be called
  /// on the main thread.
  /// An instance is a scope: created while waiting is inactive, it activates it and its Dispose
  /// deactivates it; created while waiting is active, it shows its own status and its Dispose puts
  /// the previous status back.
  /// Deactivation "backs off": the application turns free only once the dispatcher has done the
  /// work already queued, so that a next operation which activates waiting at once does not make
  /// the windows flicker. SuppressBackOff makes the next deactivation immediate (for example before
  /// a modal dialog).
  /// </summary>
  [XHSyncOnlyDisposable]
  public class XHAppWaiting : XHDisposable
  {
    static volatile bool _IsActive_;
    static volatile bool _IsBackOffSuppressed_;
    static volatile string _Title_;
    /// <summary>
    /// The status given on activation, that RevertStatus(true) returns to.
    /// </summary>
    static volatile XHAppWaitingStatus _RootStatus_;
    /// <summary>
    /// The status that the innermost scope started with, that RevertStatus() returns to.
    /// </summary>
    static volatile XHAppWaitingStatus _BaseStatus_;
    static volatile XHAppWaitingStatus _Status_;

    /// <summary>
    /// Raised on the main thread after each change of the waiting state or status.
    /// </summary>
    public static event XHDisplayAppWaitingStatusCallback DisplayAppWaitingStatusHandler;

    static XHAppWaiting()
    {
      LorvoZo_Windows.Access();
    }

    public static bool IsActive
    {
      get { return _IsActive_; }
    }

    /// <summary>
    /// The waiting state is kept but no work runs (for example while the application waits for
    /// the user).
    /// </summary>
    public static bool IsSuspended
    {
      get
      {
        var status = _Status_;
        return _IsActive_ && status != null && status.IsSuspended;
      }
    }

    /// <summary>
    /// Null while waiting is inactive or was activated without a title.
    /// </summary>
    public static string Title
    {
      get { return _Title_; }
    }

    #region Activation

    public static void Activate( [XHOptional] string title )
    {
      Activate( title, (XHAppWaitingStatus)null );
    }

    public static void Activate( [XHOptional] string title, [XHOptional] string caption )
    {
      Activate( title, new XHAppWaitingStatus( caption ) );
    }

    public static void Activate( [XHOptional] string title, string captionFmt, params object[] parameters )
    {
      XHArgChecking.VerifyNotNulls( captionFmt, parameters );

      Activate( title, string.Format( captionFmt, parameters ) );
    }

    public static void ActivateWithData( [XHOptional] string title, [XHOptional] object data )
    {
      Activate( title, new XHAppWaitingStatus( null, data ) );
    }

    public static void ActivateWithData( [XHOptional] string title, [XHOptional] string caption, [XHOptional] object data )
    {
      Activate( title, new XHAppWaitingStatus( caption, data ) );
    }

    /// <summary>
    /// Activates waiting, or when it is active already, gives it the new title and status. A null
    /// status is the neutral one (no caption, no data).
    /// </summary>
    public static void Activate( [XHOptional] string title, [XHOptional] XHAppWaitingStatus status )
    {
      XHDispatcher.Synchronize( () =>
      {
        bool wasActive = _IsActive_;

        _Title_ = title;
        _RootStatus_ = _BaseStatus_ = _Status_ = status ?? XHAppWaitingStatus.Neutral;
        _IsActive_ = true;

        if( !wasActive || !XHApplication.IsBusy )
          XHApplication.IsBusy = true;
        else
          // Busy already: only the suspension may have changed.
          XHApplication.BusyStateChanged_Handler( true );

        RaiseDisplayAppWaitingStatus();
      } );
    }

    /// <summary>
    /// Ends waiting; the application turns free now if the back-off was suppressed, else once the
    /// dispatcher has done its queued work (unless waiting is activated again meanwhile). Does
    /// nothing while waiting is inactive.
    /// </summary>
    [XHMainThreadOnly]
    public static void Deactivate()
    {
      XHProgram.VerifyInMainThread();

      if( !_IsActive_ )
        return;

      _IsActive_ = false;
      _Title_ = null;
      _RootStatus_ = _BaseStatus_ = _Status_ = null;

      bool suppressBackOff = _IsBackOffSuppressed_;
      _IsBackOffSuppressed_ = false;

      if( suppressBackOff )
        Release();
      else
        XHApplication.Dispatcher.BeginInvoke( (Action)( () =>
        {
          if( !_IsActive_ )
            Release();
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
    /// Shows a new caption in place of the current one; the data stays. Does nothing while waiting
    /// is inactive.
    /// </summary>
    public static void DisplayStatus( [XHOptional] string caption )
    {
      XHDispatcher.Synchronize( () =>
      {
        if( !_IsActive_ )
          return;

        SetStatus( new XHAppWaitingStatus( caption, _Status_.Data ) );
      } );
    }

    public static void DisplayStatus( string captionFmt, params object[] parameters )
    {
      XHArgChecking.VerifyNotNulls( captionFmt, parameters );

      DisplayStatus( string.Format( captionFmt, parameters ) );
    }

    /// <summary>
    /// Puts back the status that the innermost scope (or the activation) started with.
    /// </summary>
    public static void RevertStatus()
    {
      RevertStatus( false );
    }

    /// <summary>
    /// With toRoot, puts back the status given on activation, suspended; otherwise as
    /// RevertStatus().
    /// </summary>
    public static void RevertStatus( bool toRoot )
    {
      XHDispatcher.Synchronize( () =>
      {
        if( !_IsActive_ )
          return;

        if( toRoot )
        {
          var status = _RootStatus_.Duplicate();
          status._IsSuspended_ = true;
          SetStatus( status );
        }
        else
          SetStatus( _BaseStatus_ );
      } );
    }

    #endregion

    #region Error reporting

    /// <summary>
    /// Shows the error to the user and returns false, so that a failing operation can return its
    /// result: "return XHAppWaiting.ReportError(e);".
    /// </summary>
    public static bool ReportError( Exception error )
    {
      XHArgChecking.VerifyNotNull( error );

      XHMessageBox.ShowError( error );
      return false;
    }

    public static bool ReportError( string errorMessage )
    {
      XHArgChecking.VerifyNotNull( errorMessage );

      XHMessageBox.ShowError( errorMessage );
      return false;
    }

    #endregion

    #region Scope

    private bool _HasActivated_;
    private XHAppWaitingStatus _SavedBaseStatus_;
    private XHAppWaitingStatus _SavedStatus_;

    public XHAppWaiting()
      : this( (string)null )
    {
    }

    public XHAppWaiting( [XHOptional] string caption )
    {
      XHDispatcher.Synchronize( () =>
      {
        if( _IsActive_ )
        {
          _SavedBaseStatus_ = _BaseStatus_;
          _SavedStatus_ = _Status_;
          _BaseStatus_ = new XHAppWaitingStatus( caption, _Status_.Data );
          SetStatus( _BaseStatus_ );
        }
        else
        {
          _HasActivated_ = true;
          Activate( null, new XHAppWaitingStatus( caption ) );
        }
      } );

      ValidateDisposable();
    }

    public XHAppWaiting( string captionFmt, params object[] parameters )
      : this( string.Format( XHArgChecking.VerifyNotNull( captionFmt ), XHArgChecking.VerifyNotNull( parameters ) ) )
    {
    }

    protected override void OnDispose( bool synchronous )
    {
      XHDispatcher.Synchronize( () =>
      {
        if( _HasActivated_ )
          Deactivate();
        else if( _IsActive_ )
        {
          _BaseStatus_ = _SavedBaseStatus_;
          SetStatus( _SavedStatus_ );
        }
      } );
    }

    #endregion

    #region Implementation

    private static void SetStatus( XHAppWaitingStatus status )
    {
      bool suspensionChanged = status.IsSuspended != _Status_.IsSuspended;

      _Status_ = status;

      if( suspensionChanged )
        XHApplication.BusyStateChanged_Handler( true );

      RaiseDisplayAppWaitingStatus();
    }

    private static void Release()
    {
      XHApplication.IsBusy = false;
      RaiseDisplayAppWaitingStatus();
    }

    private static void RaiseDisplayAppWaitingStatus()
    {
      var handler = DisplayAppWaitingStatusHandler;
      var status = _Status_;

      if( handler != null )
        handler( _IsActive_, IsSuspended, status == null ? null : status.Caption, status == null ? null : status.Data );
    }

    #endregion
  }
}
