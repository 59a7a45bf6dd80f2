using System;

namespace CommonHelpers
{
    /// <summary>
    /// Throws argument exceptions (015 DB/AddBook_SP.cs: <c>if (input is null) HArgEx.ArgNull(nameof(input));</c>).
    /// </summary>
    public static class HArgEx
    {
        /// <summary>Throws ArgumentNullException for the named argument.</summary>
        public static void ArgNull(string argumentName) => throw new ArgumentNullException(argumentName);
    }
}
