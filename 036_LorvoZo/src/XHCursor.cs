using System.Windows;
using System.CodeDom.Compiler;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace LorvoZo
  {
  /// <summary>
  ///   Utility class for operating mouse cursor.
  /// </summary>
  ///
  public static class
    XHCursor
    {
    //----------------------------------------------------------------------------
    // IsWait, Current
    //

    #region IsWait
    /// <summary>
    ///   <b>Dispatcher-synchronized accessor.</b>
    ///   Gets value indicating whether wait cursor should be displayed.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     Does <b>not</b> indicate the physical state of global application's mouse cursor.
    ///   </para>
    /// </remarks>
    ///
    public static bool
    IsWait
      {
      get
        {
        // The flag is read on the dispatcher thread, where it is written, so the call works from
        // any thread.
        return XHDispatcher.Synchronize(() => _IsWait_);
        }
      }
    #endregion

    #region Current
    /// <summary>
    ///   <b>Dispatcher-synchronized accessor.</b>
    ///   Gets current global application's mouse cursor.
    /// </summary>
    ///
    public static Cursor
    Current
      {
      get
        {
        return XHDispatcher.Synchronize(() => Mouse.OverrideCursor);
        }
      }
    #endregion

    //----------------------------------------------------------------------------
    // Set, Reset
    //

    #region SetWait
    /// <summary>
    ///   <b>Dispatcher-synchronized accessor.</b>
    ///   Shows the Wait cursor and returns previously set global application's mouse cursor.
    /// </summary>
    /// <returns>
    ///   <para>
    ///     Previously set global application's mouse cursor.
    ///   </para>
    /// </returns>
    /// <seealso cref="Reset()"/>
    /// <seealso cref="Reset(Cursor)"/>
    ///
    public static Cursor
    SetWait()
      {
      return XHDispatcher.Synchronize(
          () =>
            {
            // The flag records the intent; the physical cursor may later be changed through
            // Override without touching it.
            _IsWait_ = true;
            return
              Override(Cursors.Wait);
            });
      }
    #endregion
    #region Reset
    /// <summary>
    ///   <b>Dispatcher-synchronized accessor.</b>
    ///   Resets application's mouse cursor to Arrow, and returns previously set value.
    /// </summary>
    /// <returns>
    ///   <para>
    ///     Previously set global application's mouse cursor.
    ///   </para>
    /// </returns>
    /// <remarks>
    ///   <para>
    ///     This accessor does not affect <see cref="XHBusyOverlay">overlay</see>'s
    ///     state because overlay control regains application's mouse cursor ownership
    ///     based on its state.
    ///   </para>
    /// </remarks>
    /// <seealso cref="SetWait()"/>
    ///
    public static Cursor
    Reset()
      {
      return Reset(null);
      }

    /// <summary>
    ///   <b>Dispatcher-synchronized accessor.</b>
    ///   Resets application's mouse cursor to specified or to Arrow, and returns previously set value.
    /// </summary>
    /// <param name="savedCursor">Specifies the cursor.</param>
    /// <returns>
    ///   <para>
    ///     Previously set global application's mouse cursor.
    ///   </para>
    /// </returns>
    /// <remarks>
    ///   <para>
    ///     This accessor does not affect <see cref="XHBusyOverlay">overlay</see>'s
    ///     state because overlay control regains application's mouse cursor ownership
    ///     based on its state.
    ///   </para>
    /// </remarks>
    /// <seealso cref="SetWait()"/>
    ///
    public static Cursor
    Reset([XHOptional] Cursor savedCursor)
      {
      return XHDispatcher.Synchronize(
          () =>
            {
            // Reset(null) clears Mouse.OverrideCursor, so each element shows its own cursor again.
            _IsWait_ = false;
            return
              Override(savedCursor);
            });
      }
    #endregion

    #region UpdateWaitCursor
    /// <summary>
    ///   <b>Dispatcher-synchronized accessor.</b>
    ///   Updates application's mouse cursor according to the current Wait cursor state.
    /// </summary>
    ///
    public static void
    UpdateWaitCursor()
      {
      // Each call below goes through the dispatcher on its own, so the check and the update are
      // not one atomic step.
      if (IsWait)
        SetWait();
      else
        Reset();
      }
    #endregion

    //----------------------------------------------------------------------------
    // Override
    //

    #region Override
    /// <summary>
    ///   <b>Dispatcher-synchronized accessor.</b>
    ///   Setup the cursor for this application.
    /// </summary>
    /// <param name="cursor">Specifies new application's mouse cursor.</param>
    /// <returns>
    ///   <para>
    ///     Previously set global application's mouse cursor.
    ///   </para>
    /// </returns>
    ///
    public static Cursor
    Override([XHOptional] Cursor cursor)
      {
      return XHDispatcher.Synchronize(
          () =>
            {
            // The old value is returned so a caller can later restore it through
            // Reset(savedCursor).
            var oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
            return oldCursor;
            });
      }
    #endregion

    //----------------------------------------------------------------------------
    // Create
    //

    #region Create
    /// <summary>
    ///   Creates a cursor from the specified buffer of bytes.
    /// </summary>
    ///
    public static Cursor
    Create(byte[] buffer)
      {
      // Disposing the stream right after construction relies on the Cursor constructor having read
      // all the data it needs.
      using (var stream = new System.IO.MemoryStream(buffer))
        return new Cursor(stream);
      }
    #endregion
    //------------------------------------------------------------------------
    // Constructors
    //
    #region Constructors
    static XHCursor()
      {
      LorvoZo_Windows.Access();
      }
    #endregion

    //------------------------------------------------------------------------
    // Data members
    //
    private static bool _IsWait_;
    }
  }
