/*
 * Mutable settings for a proxy console: a text color, plus callbacks for write, write-line and
 * clear, where the write callbacks take a color and the text. Duplicate copies through the copy
 * constructor.
 */
namespace CommonHelpers
{
    [HVolatileAccess]
    public sealed partial class HProxyConsoleSettings
    {
        public const ConsoleColor DefaultForegroundColor = ConsoleColor.Gray;

        public ConsoleColor ForegroundColor { get => _foregroundColor; set => _foregroundColor = value; }
        public Action<ConsoleColor, string> WriteCallback { get => _writeCallback; set => _writeCallback = value; }
        public Action<ConsoleColor, string> WriteLineCallback { get => _writeLineCallback; set => _writeLineCallback = value; }
        public Action ClearCallback { get => _clearCallback; set => _clearCallback = value; }

        public HProxyConsoleSettings Duplicate()
        {
            return new HProxyConsoleSettings(this);
        }

        internal object Marker => _marker;
    }
}
