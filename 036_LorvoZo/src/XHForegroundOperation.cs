using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace LorvoZo
  {
  /// <summary>
  ///   Synchronous <b>XHDisposable</b> derived class that supports disposable call stacks.
  ///   Activates and deactivates application waiting state.
  /// </summary>
  ///
  [XHSyncOnlyDisposable]
  public class
    XHForegroundOperation
      : XHDisposable
    {
    //----------------------------------------------------------------------------
    // IsActive
    //

    /// <summary>
    ///   Gets value indicating whether a foreground operation is active.
    /// </summary>
    public static bool IsActive
      {
      // Must be read on the main thread, because the active instance is only set and cleared
      // there.
      get
        {
        XHProgram.VerifyInMainThread();
        // False both when no instance is registered and when the registered one was detached.
        return _ActiveInstance_ != null && _ActiveInstance_._IsActive_;
        }

      } // IsActive

    //----------------------------------------------------------------------------

    #region basic constructors

    /// <summary>
    ///   Creates instance of XHForegroundOperation with specified operation's title.
    /// </summary>
    /// <param name="title">Specified title.</param>
    /// <exception cref="System.ArgumentNullException">If <b>title</b> is a null reference.</exception>
    ///
    public XHForegroundOperation([XHOptional] string title)
      {
      // Each public constructor turns on Application Waiting before Initialize registers the
      // instance, so the waiting state is already on when the operation becomes active.
      XHProgram.VerifyInMainThread();
      XHAppWaiting.Activate(title);
      Initialize();
      }

    /// <summary>
    ///   Creates instance of XHForegroundOperation with specified operation's title and caption.
    /// </summary>
    /// <param name="title">Specified title.</param>
    /// <param name="caption">Specified caption.</param>
    /// <exception cref="System.ArgumentNullException">If <b>title</b> or <b>caption</b> is a null reference.</exception>
    ///
    public XHForegroundOperation([XHOptional] string title, [XHOptional] string caption)
      {
      XHProgram.VerifyInMainThread();
      XHAppWaiting.Activate(title, caption);
      Initialize();
      }

    /// <summary>
    ///   Creates instance of XHForegroundOperation with specified operation's title and formatted caption.
    /// </summary>
    /// <param name="title">Specified title.</param>
    /// <param name="captionFmt">Specified caption as formatting string.</param>
    /// <param name="parameters">Parameters to formatting string.</param>
    /// <exception cref="System.ArgumentNullException">If <b>title</b>, <b>captionFmt</b> or<b>parameters</b> is a null reference.</exception>
    ///
    public XHForegroundOperation([XHOptional] string title, string captionFmt, params object[] parameters)
      {
      XHProgram.VerifyInMainThread();
      XHAppWaiting.Activate(title, captionFmt, parameters);
      Initialize();
      }

    /// <summary>
    ///   Creates instance of XHForegroundOperation with specified operation's title and status.
    /// </summary>
    /// <param name="title">Specified title.</param>
    /// <param name="status">Specified status.</param>
    /// <exception cref="System.ArgumentNullException">If <b>title</b> is a null reference.</exception>
    ///
    public XHForegroundOperation([XHOptional] string title, XHAppWaitingStatus status)
      {
      XHProgram.VerifyInMainThread();
      XHAppWaiting.Activate(title, status);
      Initialize();
      }
    #endregion

    //----------------------------------------------------------------------------

    /// <summary>
    ///   Creates foreground operation with specified operation's title and activated waiting data object.
    /// </summary>
    /// <param name="title">Specified title.</param>
    /// <param name="data">Data object.</param>
    /// <returns>The created XHForegroundOperation instance.</returns>
    /// <exception cref="System.ArgumentNullException">If <b>title</b> is null reference.</exception>
    ///
    /// <remarks>
    ///   <para>
    ///     Call this version of the method in order to create a new foreground operation
    ///     when Application Waiting state is <b>not</b> active, or initial status string
    ///     should be suppressed.
    ///   </para>
    /// </remarks>
    ///
    public static XHForegroundOperation WithData([XHOptional] string title, [XHOptional] object data)
      {
      // Activates waiting with its data here, then goes through the private constructor, which
      // registers the instance without activating waiting a second time.
      XHProgram.VerifyInMainThread();
      XHAppWaiting.ActivateWithData(title, data);
      return new XHForegroundOperation();
      }

    /// <summary>
    ///   Creates foreground operation with specified operation's title and caption, and with
    ///   activated waiting data object.
    /// </summary>
    /// <param name="title">Specified title.</param>
    /// <param name="caption">Specified caption.</param>
    /// <param name="data">Data object.</param>
    /// <returns>The created XHForegroundOperation instance.</returns>
    /// <exception cref="System.ArgumentNullException">If <b>title</b> is null reference.</exception>
    ///
    /// <remarks>
    ///   <para>
    ///     Call this version of the method in order to create a new foreground operation
    ///     when Application Waiting state is <b>not</b> active, or initial status string
    ///     should be suppressed.
    ///   </para>
    /// </remarks>
    ///
    public static XHForegroundOperation WithData([XHOptional] string title, [XHOptional] string caption, [XHOptional] object data)
      {
      // Same order as the two-argument overload: waiting is activated first, then the private
      // constructor registers the instance.
      XHProgram.VerifyInMainThread();
      XHAppWaiting.ActivateWithData(title, caption, data);
      return new XHForegroundOperation();
      }

    //----------------------------------------------------------------------------

    //
    /// <summary>
    ///   Detaches Application Waiting from foreground operation while leaving Application Waiting
    ///   state active. The foreground operation will be terminated.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     Another operation can restore Application Waiting state,
    ///     but only by activating Application Waiting state directly.
    ///   </para>
    /// </remarks>
    ///
    /// <seealso cref="DetachAppWaitingSuppressBackOff()"/>
    /// <seealso cref="DetachAppWaitingSuppressBackOff(Boolean)"/>
    ///
    public static void DetachAppWaitingSuppressBackOff()
      {
      DetachAppWaitingSuppressBackOff(false);
      }

    //
    /// <summary>
    ///   Detaches Application Waiting from foreground operation while leaving Application Waiting
    ///   state active. The foreground operation will be terminated. Optionally reverts
    ///   Application Waiting status to suspended root.
    /// </summary>
    /// <param name="revertStatusToRoot">
    ///   Speifies whether Application Waiting status should be reverted
    ///   to suspended root.
    /// </param>
    /// <remarks>
    ///   <para>
    ///     Another operation can restore Application Waiting state,
    ///     but only by activating Application Waiting state directly.
    ///   </para>
    /// </remarks>
    ///
    /// <seealso cref="DetachAppWaitingSuppressBackOff()"/>
    /// <seealso cref="DetachAppWaitingSuppressBackOff(Boolean)"/>
    ///
    public static void DetachAppWaitingSuppressBackOff(bool revertStatusToRoot)
      {
      // The status is reverted before the detach, while the operation is still registered.
      if (revertStatusToRoot)
        XHAppWaiting.RevertStatus(true);

      // Clearing the flag makes the later Dispose skip Deactivate, so the waiting state outlives
      // the operation. Clearing the static lets a new operation start.
      if (_ActiveInstance_ != null)
        {
        _ActiveInstance_._IsActive_ = false;
        _ActiveInstance_ = null;
        }

      // The back-off is suppressed whether or not an instance was registered.
      XHAppWaiting.SuppressBackOff();
      }

    //
    /// <summary>
    ///   Terminates active foreground operation, if present.
    /// </summary>
    /// <returns>true if an active operation was terminated; false otherwise.</returns>
    ///
    /// <remarks>
    ///   <para>
    ///     This method can be used as the closing strategy for an active operation.
    ///     It is also useful as a safe-termination call when it is unclear whether
    ///     current operation is the active foreground operation or not.
    ///   </para>
    /// </remarks>
    ///
    public static bool CompleteActive()
      {
      // Calling this when nothing is active is allowed; it returns false and does nothing.
      XHProgram.VerifyInMainThread();

      if (!IsActive)
        return false;

      // Dispose runs OnDispose, which deactivates waiting and clears the active instance.
      _ActiveInstance_.Dispose();
      return true;
      }

    //----------------------------------------------------------------------------
    // Dispose routines
    //

    #region Dispose routines
    /// <summary>
    ///   Actual termination implementation.
    /// </summary>
    /// <param name="synchronous">Not used.</param>
    protected override void OnDispose(bool synchronous)
      {
      // A detached instance (_IsActive_ false) only skips the Deactivate call; disposing it still
      // has no other effect.
      XHProgram.VerifyInMainThread();

      // if we did not detach from the foreground operation, then ...
      if (_IsActive_)
        {
        XHAppWaiting.Deactivate();
        // Clearing the static allows the next foreground operation to be created.
        _ActiveInstance_ = null;
        }

      // IMPORTANT: do not call base since a synchronous operation does not need the support
      }
    #endregion

    //----------------------------------------------------------------------------
    // Constructor
    //

    #region Constructor
    private
    XHForegroundOperation()
      {
      // Does not activate waiting; WithData activates it before calling this constructor.
      Initialize();
      }

    static
    XHForegroundOperation()
      {
      LorvoZo_Windows.Access();
      }
    #endregion

    //----------------------------------------------------------------------------
    // Operations
    //

    #region Operations
    private void
    Initialize()
      {
      XHProgram.VerifyInMainThread();

      // Only one foreground operation may be registered at a time. Nesting throws instead of
      // stacking.
      if (_ActiveInstance_ != null)
        throw new InvalidOperationException("Another foreground operation is active.");

      _IsActive_ = true;
      _ActiveInstance_ = this;

      // Runs only after the instance has become the active one.
      ValidateDisposable();
      }

    #endregion

    //----------------------------------------------------------------------------
    // Data members
    //

    private bool                 _IsActive_;
    /// <summary>
    /// Holds the single registered operation. It is set and cleared only on the main thread.
    /// </summary>
    private static XHForegroundOperation   _ActiveInstance_;
    } // XHForegroundOperation

  } // namespace LorvoZo
