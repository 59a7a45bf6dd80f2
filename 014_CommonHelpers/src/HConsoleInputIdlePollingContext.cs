/*
 * Disposable scope for an HConsole idle polling callback; disposing passes _wrappedCallback and
 * _wrappedInterval back to the console through SetIdlePollingCallbackInternal.
 */
namespace CommonHelpers
{
    [HSyncOnlyDisposable]
    public partial class HConsoleInputIdlePollingContext: HDisposable
    {
        public HConsole ConsoleInstance => _consoleInstance;
        public HConsoleInputIdlePollingCallback Callback => _callback;
        public int Interval => _interval;

        protected override void OnDispose(bool synchronous)
        {
            _consoleInstance.SetIdlePollingCallbackInternal(_wrappedCallback!, _wrappedInterval);
        }
    }
}
