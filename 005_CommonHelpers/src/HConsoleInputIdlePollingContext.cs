/*
 * Registers a callback and interval as an HConsole's input idle polling context for the lifetime
 * of this object. Construction refuses a console that already has a context, and disposal clears
 * the registration by setting it back to null.
 */
namespace CommonHelpers
{
[HSyncOnlyDisposable]
public class HConsoleInputIdlePollingContext: HDisposable
{
  /// <summary>
  /// Uses HConsole.InputIdlePollingDefaultInterval when no interval is given.
  /// </summary>
  public HConsoleInputIdlePollingContext( HConsole console, HConsoleInputIdlePollingCallback callback )
    : this( console, callback, HConsole.InputIdlePollingDefaultInterval )
  {}

  private readonly object _InstanceSyncRoot_ = new object();

  public HConsoleInputIdlePollingContext( HConsole console, HConsoleInputIdlePollingCallback callback, int interval )
  {
    HArgChecking.VerifyNotNulls( console, callback );
    // An interval of zero is allowed; only negative values are refused.
    if (interval < 0) throw new System.ArgumentOutOfRangeException();

    // Only one context may be active on a console at a time; a second construction throws before
    // any field is set.
    if ((console.InputIdlePollingContext) != null)
      throw new System.InvalidOperationException( "Input idle polling context is already active." );

    lock (_InstanceSyncRoot_)
    {
      _Console_ = console;
      _Callback_ = callback;
      _Interval_ = interval;
    }

    ValidateDisposable();

    // Registration is the last step, after the fields are set and ValidateDisposable has run.
    ConsoleInstance.SetInputIdlePollingContext( this );
  }

  static HConsoleInputIdlePollingContext()
  {
    CommonHelpers_Console.Access();
  }

  //
  // Public properties
  //

  public HConsole ConsoleInstance { get { return _Console_; } }

  public HConsoleInputIdlePollingCallback Callback { get { return _Callback_; } }

  public int Interval { get { return _Interval_; } }

  //
  // Protected methods
  //

  protected override void OnDispose( bool synchronous )
  {
    // Clears the console's context so that a new one can be created afterwards.
    ConsoleInstance.SetInputIdlePollingContext( null );
  }

  //
  // Private fields
  //

  private HConsole _Console_;
  private HConsoleInputIdlePollingCallback _Callback_;
  private int _Interval_;
}
}
