/*
 * Calls FlushPendingNewLine on the given console when disposed, so wrapping output in a using
 * block flushes a pending newline at the end.
 */
namespace CommonHelpers
{
[HSyncOnlyDisposable]
public class HConsoleNLFlush: HDisposable
{
  public HConsoleNLFlush( HConsole console )
  {
    HArgChecking.VerifyNotNull( console );
    _Console_ = console;
    ValidateDisposable();
  }

  protected override void OnDispose( bool synchronous )
  {
    _Console_.FlushPendingNewLine();
  }

  private readonly HConsole _Console_;
}
}
