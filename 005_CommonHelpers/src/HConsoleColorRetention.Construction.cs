using System;

namespace CommonHelpers
{
    /// <summary>
    /// Sets the console's colors for the span of a using block and puts the previous ones back on
    /// disposal. Colors apply to a console in native visual mode and, the foreground only, to a proxy;
    /// a text writer or redirected standard output has none, so nothing is changed there.
    /// </summary>
    public partial class HConsoleColorRetention
    {
        public HConsoleColorRetention(HConsole console, ConsoleColor? foregroundColor)
            : this(console, foregroundColor, null)
        {}

        public HConsoleColorRetention(HConsole console, ConsoleColor? foregroundColor, ConsoleColor? backgroundColor)
        {
            HArgChecking.VerifyNotNull(console);

            _console = console;
            _restore = console.IsInNativeVisualMode || console.ReliesOnProxy;
            _foregroundColor = foregroundColor;
            _backgroundColor = console.IsInNativeVisualMode ? backgroundColor : null;

            if (_restore)
            {
                if (_foregroundColor != null)
                {
                    _previousForegroundColor = console.ForegroundColor;
                    console.ForegroundColor = _foregroundColor.Value;
                }
                if (_backgroundColor != null)
                {
                    _previousBackgroundColor = console.BackgroundColor;
                    console.BackgroundColor = _backgroundColor.Value;
                }
            }

            ValidateDisposable();
        }

        private readonly HConsole _console;
        private readonly bool _restore;
        private readonly ConsoleColor? _foregroundColor;
        private readonly ConsoleColor? _backgroundColor;
        private readonly ConsoleColor? _previousForegroundColor;
        private readonly ConsoleColor? _previousBackgroundColor;
    }
}
