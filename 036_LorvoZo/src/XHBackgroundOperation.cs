using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Threading;

namespace LorvoZo
  {
  /// <summary>
  ///   Utility class for starting and waiting completion of background operations.
  /// </summary>
  ///
  public static class
    XHBackgroundOperation
    {
    //--------------------------------------------------------------------------
    // Public members
    //

    #region IsActive
    /// <summary>
    ///   Gets value indicating whether a background operation is currently executing.
    /// </summary>
    ///
    public static bool
    IsActive
      {
      get
        {
        // Written on the main thread and, at completion, through the dispatcher, so a reader on
        // any thread sees the latest value.
        return _IsActive_;
        }
      }
    #endregion

    #region IsInBackgroundThread
    /// <summary>
    ///   Gets value indicating whether currently executing thread is background operation thread.
    /// </summary>
    ///
    public static bool
    IsInBackgroundThread
      {
      get
        {
        // Identity comparison. It is false before the worker thread exists, because _Thread_ is
        // null and the current thread never is.
        return Thread.CurrentThread == _Thread_;
        }
      }

    #endregion

    #region Thread
    /// <summary>
    ///   Gets <see cref="System.Threading.Thread"/> object that represents the operation thread.
    /// </summary>
    ///
    public static Thread
    Thread
      {
      get
        {
        return _Thread_;
        }
      }

    #endregion

    #region PosteriorOperation
    /// <summary>
    ///   Gets or sets posterior operation for the currently executing background operation.
    ///   The value of this property is reset to a null reference before the start of each
    ///   background operation.
    /// </summary>
    /// <exception cref="System.InvalidOperationException">If this method is called while the
    ///   execution is not in background operation thread.
    /// </exception>
    ///
    public static Action
    PosteriorOperation
      {
      get
        {
        return _PosteriorOperation_;
        }
      set
        {
        // The setter is limited to the worker thread, so the value is set from inside the running
        // operation. StartEx resets it to null before each run.
        VerifyInBackgroundThread();
        _PosteriorOperation_ = value;
        }
      }
    #endregion

    //----------------------------------------------------------------------------

    #region VerifyInBackgroundThread
    /// <summary>
    ///   Verifies whether the currently executing thread is background operation thread.
    /// </summary>
    /// <exception cref="System.InvalidOperationException">If this method is called while the
    ///   execution is not in background operation thread.
    /// </exception>
    ///
    public static void
    VerifyInBackgroundThread()
      {
      if (!IsInBackgroundThread)
        throw new InvalidOperationException("Execution is not not in background operation thread.");
      }
    #endregion

    #region DetachAppWaitingSuppressBackOff
    /// <summary>
    ///   Detaches Application Waiting from background operation while leaving Application Waiting
    ///   state active and Application Waiting suppressed back to the background thread.
    /// </summary>
    /// <seealso cref="WaitOperationDeactivateAppWaiting()"/>
    /// <seealso cref="WaitOperationDeactivateAppWaiting(Boolean)"/>
    ///
    public static void
    DetachAppWaitingSuppressBackOff()
      {
      // NOTE: that we cannot call XHAppWaiting.Deactivate(), because it must be called in the main thread.
      // Another operation can restore Application Waiting status, but only by activating Application Waiting state directly.

      XHDispatcher.Synchronize(
        () =>
          {
          // Runs on the main thread through the dispatcher. The completion step then sees false
          // and skips Deactivate, leaving waiting on for another owner.
          _UseAppWaiting_ = false;
          XHAppWaiting.SuppressBackOff();
          });
      }
    #endregion

    #region WaitOperationDeactivateAppWaiting
    /// <summary>
    ///   Blocks execution from the main thread until the background operation is complete, then deactivates application waiting state.
    /// </summary>
    ///
    public static void
    WaitOperationDeactivateAppWaiting()
      {
      WaitOperationDeactivateAppWaiting(false);
      }

    /// <summary>
    ///   Blocks execution from the main thread until the background operation is complete,
    ///   then optionally resets mouse cursor, and deactivates application waiting state.
    /// </summary>
    /// <param name="resetCursor">Specifies whether to reset mouse cursor.</param>
    ///
    public static void
    WaitOperationDeactivateAppWaiting(bool resetCursor)
      {
      XHProgram.VerifyInMainThread();

      // The worker's steps run through the dispatcher, so it keeps running here until the
      // operation's completion step has run.
      if (_IsActive_)
        Dispatcher.PushFrame(_WaitFrame_ ?? (_WaitFrame_ = new DispatcherFrame()));

      // The worker holds this lock for the whole operation and releases it only inside
      // Monitor.Wait. Acquiring it here therefore blocks until the worker is back in its wait;
      // when nothing is running, it returns at once.
      lock (_ActivitySyncObject_)
        ; // block until operation is complete

      // Called without checking _UseAppWaiting_, so waiting is deactivated even when the operation
      // did not activate it.
      XHAppWaiting.Deactivate();

      if (resetCursor)
        XHCursor.Reset();
      }
    #endregion

    //--------------------------------------------------------------------------
    //
    #region Constructor
    static
    XHBackgroundOperation()
      {
      LorvoZo_Windows.Access();
      }

    #endregion

    //--------------------------------------------------------------------------
    // Local routines
    //

    #region Initialize
    private static void
    Initialize()
      {
      // The single worker thread is created lazily on the first start and reused for every later
      // operation.
      if (!_IsInitialized_)
        {
        _Thread_ = new Thread(OperationThreadRoutine);
        // A background thread does not keep the process alive, so the endless worker loop does not
        // block application exit.
        _Thread_.IsBackground = true;

        // Handshake: the lock is held while the thread starts. Monitor.Wait releases it so the
        // worker can take it and Pulse. This returns only after the worker is inside its loop, so
        // the first Pulse from StartEx is not lost.
        lock (_ActivitySyncObject_)
          {
          _Thread_.Start();

          Monitor.Wait(_ActivitySyncObject_);
          }

        _IsInitialized_ = true;
        }
      }
    #endregion

    #region StartEx
    private static void
    StartEx(bool useAppWaiting, [XHOptional] string appWaitingTitle, [XHOptional] XHAppWaitingStatus appWaitingStatus, object priority, Action operation)
      {
      // Only one operation may run at a time. A second start throws; it is neither queued nor
      // allowed to replace the first.
      XHArgChecking.VerifyNotNull(operation);

      XHProgram.VerifyInMainThread();

      if (_IsActive_)
        throw new InvalidOperationException("Previous background operation was not completed.");

      Initialize();

      // The worker is parked in Monitor.Wait at this point, so this lock is free. Every field
      // below is set before the worker can wake.
      lock (_ActivitySyncObject_)
        {
        if (useAppWaiting)
          XHAppWaiting.Activate(appWaitingTitle, appWaitingStatus);

        // The worker takes on the caller's cultures, so formatting in the operation matches the UI
        // thread.
        _Thread_.CurrentCulture = Thread.CurrentThread.CurrentCulture;
        _Thread_.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

        _UseAppWaiting_ = useAppWaiting;
        _Operation_ = operation;
        // A posterior action left over from the previous operation must not run after this one.
        _PosteriorOperation_ = null;
        _IsActive_ = true;

        // A null priority leaves the thread's current priority, which is reset to Normal after
        // every operation.
        if (priority != null)
          _Thread_.Priority = (ThreadPriority) priority;

        Thread.MemoryBarrier();

        // The worker wakes only after this lock is released at the end of the block, by which time
        // all fields are written.
        Monitor.Pulse(_ActivitySyncObject_);
        }
      }
    #endregion

    #region OperationThreadRoutine
    private static void
    OperationThreadRoutine()
      {
      lock (_ActivitySyncObject_)
        {
        // Wakes Initialize, which is waiting for the thread to start.
        Monitor.Pulse(_ActivitySyncObject_);

        for (;;)
          {
          // enduring the wait of the pulse
          Monitor.Wait(_ActivitySyncObject_);

          // Round-trips through the dispatcher before the operation body runs, so work the main
          // thread already queued has been processed first.
          XHDispatcher.Synchronize(XHOps.Nop);

          using (new XHMemoryBarrier()) // prevents memory rearrangements around build-in routines
            {
            _Operation_();
            }

          // The completion step runs synchronously on the main thread. _IsActive_ therefore turns
          // false only after waiting has been deactivated.
          XHDispatcher.Synchronize(
            () =>
              {
              if (_UseAppWaiting_)
                XHAppWaiting.Deactivate();

              _IsActive_ = false;

              // Ends the dispatcher loop of WaitOperationDeactivateAppWaiting, if it is waiting.
              if (_WaitFrame_ != null)
                _WaitFrame_.Continue = false;
              _WaitFrame_ = null;
              });

          // Queued after _IsActive_ is cleared, so the posterior action may start a new background
          // operation. It reads the field at run time, not at queue time.
          XHDispatcher.BeginOrInvoke(() =>
            {
            var posteriorOperation = _PosteriorOperation_;

            if (posteriorOperation != null)
              posteriorOperation();
            });

          // Priority applies to one operation only. Later starts without a priority run at Normal.
          _Thread_.Priority = ThreadPriority.Normal;
          }
        }
      }
    #endregion

    //--------------------------------------------------------------------------
    // Public members
    //

    #region Start
    /// <summary>
    ///   Starts an operation in a background thread, and followingly deactivates application
    ///   waiting state regardless of whether the operation was active or not.
    /// </summary>
    /// <param name="operation">
    ///     <see cref="System.Action"/> to be executed in operation thread.
    /// </param>
    /// <remarks>
    ///   <para>
    ///     Uses thread with normal priority (the thread that was created via the first call to the
    ///     <see cref="XHBackgroundOperation"/>Start class members).
    ///   </para>
    /// </remarks>
    /// <seealso cref="System.Action"/>
    /// <seealso cref="XHBackgroundOperation.PosteriorOperation"/>
    ///
    public static void
    Start(Action operation)
      {
      // No waiting state is activated, and completion does not deactivate one.
      StartEx(false, null, null, null, operation);
      }

    /// <summary>
    ///   Starts an operation in a background thread, activates application waiting state,
    ///   and followingly deactivates application it regardless of whether the operation was active
    ///   or not.
    /// </summary>
    /// <param name="appWaitingTitle">
    ///   Optional application-waiting title.
    /// </param>
    /// <param name="operation">
    ///     <see cref="System.Action"/> to be executed in operation thread.
    /// </param>
    /// <remarks>
    ///   <para>
    ///     Uses thread with normal priority (the thread that was created via the first call to the
    ///     <see cref="XHBackgroundOperation"/>Start class members).
    ///   </para>
    /// </remarks>
    /// <seealso cref="System.Action"/>
    /// <seealso cref="XHBackgroundOperation.PosteriorOperation"/>
    ///
    public static void
    Start([XHOptional] string appWaitingTitle, Action operation)
      {
      // The title also serves as the caption.
      Start(appWaitingTitle, appWaitingTitle, operation);
      }

    /// <summary>
    ///   Starts an operation in a background thread, activates application waiting state
    ///   and followingly deactivates application it regardless of whether the operation
    ///   was active or not.
    /// </summary>
    /// <param name="appWaitingTitle">
    ///   Optional application-waiting title.
    /// </param>
    /// <param name="appWaitingCaption">
    ///   Optional application-waiting caption.
    /// </param>
    /// <param name="operation">
    ///     <see cref="System.Action"/> to be executed in operation thread.
    /// </param>
    /// <remarks>
    ///   <para>
    ///     Uses thread with normal priority (the thread that was created via the first call to the
    ///     <see cref="XHBackgroundOperation"/>Start class members).
    ///   </para>
    /// </remarks>
    /// <seealso cref="System.Action"/>
    /// <seealso cref="XHBackgroundOperation.PosteriorOperation"/>
    ///
    public static void
    Start([XHOptional] string appWaitingTitle, [XHOptional] string appWaitingCaption, Action operation)
      {
      Start(appWaitingTitle, new XHAppWaitingStatus(appWaitingCaption), operation);
      }

    /// <summary>
    ///   Starts an operation in a background thread, activates application waiting state
    ///   and followingly deactivates application it regardless of whether the operation
    ///   was active or not.
    /// </summary>
    /// <param name="appWaitingTitle">
    ///   Optional application-waiting title.
    /// </param>
    /// <param name="appWaitingStatus">
    ///   Optional application-waiting status.
    /// </param>
    /// <param name="operation">
    ///     <see cref="System.Action"/> to be executed in operation thread.
    /// </param>
    /// <remarks>
    ///   <para>
    ///     Uses thread with normal priority (the thread that was created via the first call to the
    ///     <see cref="XHBackgroundOperation"/>Start class members).
    ///   </para>
    /// </remarks>
    /// <seealso cref="System.Action"/>
    /// <seealso cref="XHBackgroundOperation.PosteriorOperation"/>
    ///
    public static void
    Start([XHOptional] string appWaitingTitle, [XHOptional] XHAppWaitingStatus appWaitingStatus, Action operation)
      {
      StartEx(true, appWaitingTitle, appWaitingStatus, null, operation);
      }

    /// <summary>
    ///   Starts an operation in a background thread with specified <see cref="ThreadPriority"/> value
    ///   and followingly deactivates application it regardless of whether the operation was active or not.
    /// </summary>
    /// <param name="priority">
    ///   Optional <see cref="ThreadPriority"/> value, assigned when the thread that was created
    ///   via the first call to the <see cref="XHBackgroundOperation"/>Start class members.
    ///   Specify a <b>null</b> reference in order to leave the priority value untouched.
    /// </param>
    /// <param name="operation">
    ///     <see cref="System.Action"/> to be executed in operation thread.
    /// </param>
    /// <remarks>
    ///   <para>
    ///     Uses thread with normal priority (the thread that was created via the first call to the
    ///     <see cref="XHBackgroundOperation"/>Start class members).
    ///   </para>
    /// </remarks>
    /// <seealso cref="System.Action"/>
    /// <seealso cref="XHBackgroundOperation.PosteriorOperation"/>
    ///
    public static void
    Start([XHOptional] ThreadPriority priority, Action operation)
      {
      // The priority is boxed to object; StartEx treats null as "leave unchanged" and otherwise
      // casts it back.
      StartEx(false, null, null, priority, operation);
      }

    /// <summary>
    ///   Starts an operation in a background thread with specified <see cref="ThreadPriority"/> value
    ///   and followingly deactivates application it regardless of whether the operation
    ///   was active or not.
    /// </summary>
    /// <param name="appWaitingTitle">
    ///   Optional application-waiting title.
    /// </param>
    /// <param name="priority">
    ///   Optional <see cref="ThreadPriority"/> value, assigned when the thread that was created
    ///   via the first call to the <see cref="XHBackgroundOperation"/>Start class members.
    ///   Specify a <b>null</b> reference in order to leave the priority value untouched.
    /// </param>
    /// <param name="operation">
    ///     <see cref="System.Action"/> to be executed in operation thread.
    /// </param>
    /// <remarks>
    ///   <para>
    ///     Uses thread with normal priority (the thread that was created via the first call to the
    ///     <see cref="XHBackgroundOperation"/>Start class members).
    ///   </para>
    /// </remarks>
    /// <seealso cref="System.Action"/>
    /// <seealso cref="XHBackgroundOperation.PosteriorOperation"/>
    ///
    public static void
    Start([XHOptional] string appWaitingTitle, [XHOptional] ThreadPriority priority, Action operation)
      {
      // The title also serves as the caption.
      Start(appWaitingTitle, appWaitingTitle, priority, operation);
      }

    /// <summary>
    ///   Starts an operation in a background thread with specified <see cref="ThreadPriority"/> value
    ///   and followingly deactivates application it regardless of whether the operation
    ///   was active or not.
    /// </summary>
    /// <param name="appWaitingTitle">
    ///   Optional application-waiting title.
    /// </param>
    /// <param name="appWaitingCaption">
    ///   Optional application-waiting caption.
    /// </param>
    /// <param name="priority">
    ///   Optional <see cref="ThreadPriority"/> value, assigned when the thread that was created
    ///   via the first call to the <see cref="XHBackgroundOperation"/>Start class members.
    ///   Specify a <b>null</b> reference in order to leave the priority value untouched.
    /// </param>
    /// <param name="operation">
    ///     <see cref="System.Action"/> to be executed in operation thread.
    /// </param>
    /// <remarks>
    ///   <para>
    ///     Uses thread with normal priority (the thread that was created via the first call to the
    ///     <see cref="XHBackgroundOperation"/>Start class members).
    ///   </para>
    /// </remarks>
    /// <seealso cref="System.Action"/>
    /// <seealso cref="XHBackgroundOperation.PosteriorOperation"/>
    ///
    public static void
    Start([XHOptional] string appWaitingTitle, [XHOptional] string appWaitingCaption, [XHOptional] ThreadPriority priority, Action operation)
      {
      Start(appWaitingTitle, new XHAppWaitingStatus(appWaitingCaption), priority, operation);
      }

    /// <summary>
    ///   Starts an operation in a background thread with specified <see cref="ThreadPriority"/> value
    ///   and followingly deactivates application it regardless of whether the operation
    ///   was active or not.
    /// </summary>
    /// <param name="appWaitingTitle">
    ///   Optional application-waiting title.
    /// </param>
    /// <param name="appWaitingStatus">
    ///   Optional application-waiting status.
    /// </param>
    /// <param name="priority">
    ///   Optional <see cref="ThreadPriority"/> value, assigned when the thread that was created
    ///   via the first call to the <see cref="XHBackgroundOperation"/>Start class members.
    ///   Specify a <b>null</b> reference in order to leave the priority value untouched.
    /// </param>
    /// <param name="operation">
    ///     <see cref="System.Action"/> to be executed in operation thread.
    /// </param>
    /// <remarks>
    ///   <para>
    ///     Uses thread with normal priority (the thread that was created via the first call to the
    ///     <see cref="XHBackgroundOperation"/>Start class members).
    ///   </para>
    /// </remarks>
    /// <seealso cref="System.Action"/>
    /// <seealso cref="XHBackgroundOperation.PosteriorOperation"/>
    ///
    public static void
    Start([XHOptional] string appWaitingTitle, [XHOptional] XHAppWaitingStatus appWaitingStatus, [XHOptional] ThreadPriority priority, Action operation)
      {
      StartEx(true, appWaitingTitle, appWaitingStatus, priority, operation);
      }
    #endregion

    //--------------------------------------------------------------------------
    // Data members
    //

    private static bool                     _IsInitialized_;
    /// <summary>
    /// Decides whether completion calls Deactivate. It is cleared by
    /// DetachAppWaitingSuppressBackOff.
    /// </summary>
    private static bool                     _UseAppWaiting_;
    private static Action                   _Operation_;
    private static volatile bool            _IsActive_;
    private static volatile Thread          _Thread_;
    private static volatile Action          _PosteriorOperation_;
    private static DispatcherFrame          _WaitFrame_;
    /// <summary>
    /// Guards the worker handshake. The worker holds it during each operation, which
    /// WaitOperationDeactivateAppWaiting relies on.
    /// </summary>
    private static readonly Object          _ActivitySyncObject_ = new Object();
    } // XHBackgroundOperation

  } // namespace LorvoZo
