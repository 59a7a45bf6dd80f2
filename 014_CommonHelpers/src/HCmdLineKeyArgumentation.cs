/*
 * Argumentation kinds a switch key definition can declare, valued 0 through 4.
 */
namespace CommonHelpers
{
    public enum HCmdLineKeyArgumentation
    {
        None = 0,
        Optional = 1,
        Single = 2,
        Multiple = 3,
        OptionalArray = 4,
    }
}
