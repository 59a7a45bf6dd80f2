/*
 * Disposable that calls Console.WriteLine once on dispose when _wasNL is set.
 */
namespace CommonHelpers
{
    [HSyncOnlyDisposable]
    public partial class HConsoleNLFlush: HDisposable
    {
        protected override void OnDispose(bool synchronous)
        {
            if (_wasNL) Console.WriteLine();
        }
    }
}
