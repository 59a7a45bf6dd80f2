#region Using directives

using Microsoft.Win32;

#endregion

namespace CommonHelpers
{
    // Full file's name: Win32Package.cs.

    #region class Win32_Package

    internal class Win32_Package
    { }

    #endregion
}
