/*
 * Answers whether the running Windows is new enough and turns an OperatingSystem into a readable
 * name for messages. VerifyWindowsVistaOrLater relies on IsWindowsVistaOrLater and, on failure,
 * names the required system by passing the Vista constant to GetNameOrVersionString.
 */
using System;

namespace LorvoZo
{
  // Checks of the operating system version.
  public static class XHOperatingSystem
  {
    public static readonly OperatingSystem WindowsVistaOrServer2008 = new OperatingSystem( PlatformID.Win32NT, new Version( 6, 0 ) );

    // Compares the running system's version with the required one.
    public static bool CheckOperatingSystem( OperatingSystem requiredMinimalOS )
    {
      XHArgChecking.VerifyNotNull( requiredMinimalOS );

      // Only the versions are compared, not the platforms: running 6.1.7601 against the 6.0
      // minimum gives true, while running 5.1.2600 gives false.
      return Environment.OSVersion.Version >= requiredMinimalOS.Version;
    }

    public static bool IsWindowsVistaOrLater
    {
      get
      {
        return Environment.OSVersion.Platform == PlatformID.Win32NT
            && Environment.OSVersion.Version.Major >= 6;
      }
    }

    public static void VerifyWindowsVistaOrLater()
    {
      if( !IsWindowsVistaOrLater )
        throw new NotSupportedException( String.Format(
            "[{0}] This functionality is not supported on this OS version.",
            GetNameOrVersionString( WindowsVistaOrServer2008 ) ) );
    }

    // A Windows name for the known Win32NT versions, e.g. "Windows XP (5.1.*)"; otherwise
    // "specified version V of platform P".
    public static string GetNameOrVersionString( OperatingSystem system )
    {
      XHArgChecking.VerifyNotNull( system );

      Version version = system.Version;

      if( system.Platform == PlatformID.Win32NT )
      {
        // The build and revision are ignored, so any 6.1 build matches; an unlisted Win32NT pair
        // such as 10.0 falls through to the generic text.
        switch( (version.Major, version.Minor) )
        {
          case (6, 3): return "Windows 8.1 (6.3.*)";
          case (6, 2): return "Windows 8 (6.2.*)";
          case (6, 1): return "Windows 7 (6.1.*)";
          case (6, 0): return "Windows Vista (6.0.*)";
          case (5, 2): return "Windows XP 64-bit, Server 2003, Server 2003 R2, Home Server (5.2.*)";
          case (5, 1): return "Windows XP (5.1.*)";
          case (5, 0): return "Windows 2000 (5.0.*)";
        }
      }

      return "specified version " + version.ToString() + " of platform " + system.Platform.ToString();
    }

    /// <summary>
    /// Runs LorvoZo_Core.Access once, before the class's static members are first used.
    /// </summary>
    static XHOperatingSystem()
    {
      LorvoZo_Core.Access();
    }
  } // XHOperatingSystem class
}
