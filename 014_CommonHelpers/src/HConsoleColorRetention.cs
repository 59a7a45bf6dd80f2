/*
 * Disposable scope over an HConsole's colors. On dispose, and only when _restore is set, each
 * color this scope holds a value for is set back to its recorded previous value; a null color
 * leaves that side of the console untouched.
 */
using System;
namespace CommonHelpers
{
    [HSyncOnlyDisposable]
    public partial class HConsoleColorRetention: HDisposable
    {
        public HConsole Console => _console;
        public ConsoleColor? ForegroundColor => _foregroundColor;
        public ConsoleColor? BackgroundColor => _backgroundColor;
        public ConsoleColor? PreviousForegroundColor => _previousForegroundColor;
        public ConsoleColor? PreviousBackgroundColor => _previousBackgroundColor;

        protected override void OnDispose(bool synchronous)
        {
            if (_restore){
                if (_foregroundColor != null)
                    Console.ForegroundColor = _previousForegroundColor!.Value;
                if (_backgroundColor != null)
                    Console.BackgroundColor = _previousBackgroundColor!.Value;
            }
        }
    }
}
