/*
 * Callback delegates for console input (key acceptance, idle polling, key text and input
 * validation) and the input option flags.
 */
namespace CommonHelpers
{
    public delegate bool HAcceptConsoleInputKeyCallback(ConsoleKeyInfo keyInfo);

    public delegate bool HConsoleInputIdlePollingCallback();

    /// <summary>
    /// Values are distinct bits, e.g. 5 combines RequireNonEmpty and PasswordMasking.
    /// </summary>
    [Flags]
    public enum HConsoleInputOptions
    {
        None = 0,
        RequireNonEmpty = 1,
        DisallowCancellation = 2,
        PasswordMasking = 4,
    }

    public delegate string HConsoleKeyToStringCallback(ConsoleKey key, [HOptional] ConsoleModifiers modifiers);

    public delegate bool HValidateConsoleInputCallback(string str);
}
