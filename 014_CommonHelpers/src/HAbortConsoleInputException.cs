/*
 * Exception for aborted console input; DefaultMessage comes from HConsole.Verbose.
 */
namespace CommonHelpers
{
    public class HAbortConsoleInputException: HException
    {
        public static string DefaultMessage => HConsole.Verbose.Console_input_was_aborted;
    }
}
