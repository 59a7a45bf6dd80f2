/*
 * Describes Windows releases as OperatingSystem values keyed by NT version, checks whether the
 * running or a given system is at least a certain release, and throws a not-supported exception
 * when it is not. The IsXxxOrLater properties read Environment.OSVersion on each access, and the
 * IsXxxOrLaterEx methods test an OperatingSystem passed in. The Verify methods combine such a
 * check with GetNameOrVersionString and NotSupportedInThisOSMessageFmt to build the exception
 * through HOperatingSystemExceptionCreator.
 */
using System;

namespace CommonHelpers
{
  public static class HOperatingSystem
  {
    /// <summary>
    /// Each reference value is a Win32NT system with only major and minor set. Version treats the
    /// missing build and revision as lower than any real ones, so a running 6.3.9600 still counts
    /// as at least 6.3.
    /// </summary>
    public static readonly OperatingSystem Windows81orServer2012R2 = new OperatingSystem(PlatformID.Win32NT, new Version(6, 3));
    public static readonly OperatingSystem Windows8orServer2012 = new OperatingSystem(PlatformID.Win32NT, new Version(6, 2));
    public static readonly OperatingSystem Windows7orServer2008R2 = new OperatingSystem(PlatformID.Win32NT, new Version(6, 1));
    public static readonly OperatingSystem WindowsVistaOrServer2008 = new OperatingSystem(PlatformID.Win32NT, new Version(6, 0));
    public static readonly OperatingSystem WindowsXP64BitOrServer2003orR2 = new OperatingSystem(PlatformID.Win32NT, new Version(5, 2));
    public static readonly OperatingSystem WindowsXP = new OperatingSystem(PlatformID.Win32NT, new Version(5, 1));
    public static readonly OperatingSystem Windows2000 = new OperatingSystem(PlatformID.Win32NT, new Version(5, 0));


    public static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;


    /// <summary>
    /// Any major version above 9 counts, e.g. 10.0 gives true and 6.3 gives false; unlike
    /// IsWindows81orLater, the platform is not checked.
    /// </summary>
    public static bool IsProbablyWindows10orLater => Environment.OSVersion.Version.Major > 9;

    public static bool IsWindows81orLater
    {
      get
      {
        Version _OSVersion = Environment.OSVersion.Version;
        // True for 6.3 and any higher major, e.g. 6.2 gives false and 10.0 gives true; off Windows the
        // version is another system's (a Linux kernel's), so the answer is false there.
        return IsWindows && (_OSVersion.Major > 6 || (_OSVersion.Major == 6 && _OSVersion.Minor >= 3));
      }
    }

    public static bool IsWindows8orLater
    {
      get
      {
        Version _OSVersion = Environment.OSVersion.Version;
        // True for a greater major, or for major 6 with minor at least 2: 6.1 gives false, while
        // 6.2 and 10.0 give true. Only the version is read, not the platform.
        return (_OSVersion.Major > 6 || (_OSVersion.Major == 6 && _OSVersion.Minor >= 2));
      }
    }

    public static bool IsWindows7orLater
    {
      get
      {
        Version _OSVersion = Environment.OSVersion.Version;
        return (_OSVersion.Major > 6 || (_OSVersion.Major == 6 && _OSVersion.Minor >= 1));
      }
    }

    public static bool IsWindowsVistaOrLater
    {
      get
      {
        Version _OSVersion = Environment.OSVersion.Version;
        // Vista is NT 6.0, so any major of 6 or more is enough, whatever the minor.
        return (_OSVersion.Major >= 6);
      }
    }

    public static bool WindowsHP64BitOrLater
    {
      get
      {
        Version _OSVersion = Environment.OSVersion.Version;
        // Needs 5.2 or newer: 5.1 gives false, while 5.2 and 6.0 give true.
        return (_OSVersion.Major > 5 || (_OSVersion.Major == 5 && _OSVersion.Minor >= 2));
      }
    }

    public static bool IsWindowsHPOrLater
    {
      get
      {
        Version _OSVersion = Environment.OSVersion.Version;
        return (_OSVersion.Major > 5 || (_OSVersion.Major == 5 && _OSVersion.Minor >= 1));
      }
    }

    public static bool IsWindows2000orLater
    {
      get
      {
        // Windows 2000 is NT 5.0, so the minor number never matters here.
        return (Environment.OSVersion.Version.Major >= 5);
      }
    }

    /// <summary>
    /// Only the platform is compared; the version is ignored.
    /// </summary>
    public static bool IsWindowsOS(OperatingSystem system)
    {
      return (system.Platform == PlatformID.Win32NT);
    }

    public static bool IsWindows81orLaterEx(OperatingSystem system)
    {
      // Only the version numbers of the given system are compared, not its Platform, so pair this
      // with IsWindowsOS when the answer must apply to Windows alone.
      Version _OSVersion = system.Version;
      return (_OSVersion.Major > 6 || (_OSVersion.Major == 6 && _OSVersion.Minor >= 3));
    }

    public static bool IsWindows8orLaterEx(OperatingSystem system)
    {
      Version _OSVersion = system.Version;
      return (_OSVersion.Major > 6 || (_OSVersion.Major == 6 && _OSVersion.Minor >= 2));
    }

    public static bool IsWindows7orLaterEx(OperatingSystem system)
    {
      Version _OSVersion = system.Version;
      return (_OSVersion.Major > 6 || (_OSVersion.Major == 6 && _OSVersion.Minor >= 1));
    }

    public static bool IsWindowsVistaOrLaterEx(OperatingSystem system)
    {
      Version _OSVersion = system.Version;
      return (_OSVersion.Major >= 6);
    }

    public static bool IsWindowsHP64BitOrLaterEx(OperatingSystem system)
    {
      Version _OSVersion = system.Version;
      return (_OSVersion.Major > 5 || (_OSVersion.Major == 5 && _OSVersion.Minor >= 2));
    }

    public static bool IsWindowsHPOrLaterEx(OperatingSystem system)
    {
      Version _OSVersion = system.Version;
      return (_OSVersion.Major > 5 || (_OSVersion.Major == 5 && _OSVersion.Minor >= 1));
    }

    public static bool IsWindows2000orLaterEx(OperatingSystem system)
    {
      return (system.Version.Major >= 5);
    }

    /// <summary>
    /// A 16-byte pointer size passes at once. With 8-byte pointers, the running version must reach
    /// the required one and the requirement must not be WindowsXP. Example on a 64-bit 6.1.7601
    /// with Windows8orServer2012 required: 6.1.7601 is below 6.2, so the result is false.
    /// </summary>
    public static bool CheckOperatingSystem(OperatingSystem requiredMinimalOS)
    {
      if (HPlatform.Is128BitPlatform)
        return true;

      if (HPlatform.Is64BitPlatform)
      {
        // The comparison with WindowsXP uses reference equality, so only that field itself fails
        // here, not a separately built 5.1 OperatingSystem.
        if (System.Environment.OSVersion.Version < requiredMinimalOS.Version
          || requiredMinimalOS == WindowsXP)
        {
          return false;
        }

        return true;
      }

      // With any other pointer size only the versions are compared, so a WindowsXP requirement can
      // pass on this path.
      return (System.Environment.OSVersion.Version >= requiredMinimalOS.Version);
    }

    /// <summary>
    /// Matches only the exact major.minor pairs of the reference releases on Win32NT. Anything
    /// else, e.g. Version 10.0 on Win32NT, gives "specified version 10.0 of platform Win32NT".
    /// </summary>
    public static string GetNameOrVersionString(OperatingSystem system)
    {
      Version _OSVersion = system.Version;

      if (system.Platform == PlatformID.Win32NT)
      {
        if (_OSVersion.Major == 6 && _OSVersion.Minor == 3)
          return "Windows 8.1 (6.3.*)";

        if (_OSVersion.Major == 6 && _OSVersion.Minor == 2)
          return "Windows 8 (6.2.*)";

        if (_OSVersion.Major == 6 && _OSVersion.Minor == 1)
          return "Windows 7 (6.1.*)";

        if (_OSVersion.Major == 6 && _OSVersion.Minor == 0)
          return "Windows Vista (6.0.*)";

        if (_OSVersion.Major == 5 && _OSVersion.Minor == 2)
          return "Windows XP 64-bit, Server 2003, Server 2003 R2, Home Server (5.2.*)";

        if (_OSVersion.Major == 5 && _OSVersion.Minor == 1)
          return "Windows XP (5.1.*)";

        if (_OSVersion.Major == 5 && _OSVersion.Minor == 0)
          return "Windows 2000 (5.0.*)";
      }

      return "specified version " + _OSVersion.ToString() + " of platform " + system.Platform.ToString();
    }

    /// <summary>
    /// Checks the running system through CheckOperatingSystem; the exception text names the
    /// required release, not the running one.
    /// </summary>
    public static void Verify(OperatingSystem requiredMinimalOS)
    {
      if (!HOperatingSystem.CheckOperatingSystem(requiredMinimalOS))
        throw HOperatingSystemExceptionCreator.NotSupportedFormat(HOperatingSystem.NotSupportedInThisOSMessageFmt, HOperatingSystem.GetNameOrVersionString(requiredMinimalOS));
    }

    /// <summary>
    /// These parameterless overloads pass the matching reference release to Verify, so they share
    /// its pointer-size rules.
    /// </summary>
    public static void VerifyWindows81orLater()
    {
      HOperatingSystem.Verify(HOperatingSystem.Windows81orServer2012R2);
    }

    public static void VerifyWindows8orLater()
    {
      HOperatingSystem.Verify(HOperatingSystem.Windows8orServer2012);
    }

    public static void VerifyWindows7orLater()
    {
      HOperatingSystem.Verify(HOperatingSystem.Windows7orServer2008R2);
    }

    public static void VerifyWindowsVistaOrLater()
    {
      HOperatingSystem.Verify(HOperatingSystem.WindowsVistaOrServer2008);
    }

    public static void VerifyWindowsHP64BitOrLater()
    {
      HOperatingSystem.Verify(HOperatingSystem.WindowsXP64BitOrServer2003orR2);
    }

    public static void VerifyWindowsHPOrLater()
    {
      HOperatingSystem.Verify(HOperatingSystem.WindowsXP);
    }

    public static void VerifyWindows2000orLater()
    {
      HOperatingSystem.Verify(HOperatingSystem.Windows2000);
    }

    /// <summary>
    /// Tests the system passed in rather than the running one, and puts the fixed 8.1 reference
    /// release in the message whatever the input was.
    /// </summary>
    public static void VerifyWindows81orLater(OperatingSystem system)
    {
      if (!HOperatingSystem.IsWindows81orLaterEx(system))
        throw HOperatingSystemExceptionCreator.NotSupportedFormat(
          HOperatingSystem.NotSupportedInThisOSMessageFmt, HOperatingSystem.GetNameOrVersionString(HOperatingSystem.Windows81orServer2012R2));
    }

    public static void VerifyWindows8orLater(OperatingSystem system)
    {
      if (!HOperatingSystem.IsWindows8orLaterEx(system))
        throw HOperatingSystemExceptionCreator.NotSupportedFormat(
          HOperatingSystem.NotSupportedInThisOSMessageFmt, HOperatingSystem.GetNameOrVersionString(HOperatingSystem.Windows8orServer2012));
    }

    public static void VerifyWindows7orLater(OperatingSystem system)
    {
      if (!HOperatingSystem.IsWindows7orLaterEx(system))
        throw HOperatingSystemExceptionCreator.NotSupportedFormat(
          HOperatingSystem.NotSupportedInThisOSMessageFmt, HOperatingSystem.GetNameOrVersionString(HOperatingSystem.Windows7orServer2008R2));
    }

    public static void VerifyWindowsVistaOrLater(OperatingSystem system)
    {
      if (!HOperatingSystem.IsWindowsVistaOrLaterEx(system))
        throw HOperatingSystemExceptionCreator.NotSupportedFormat(
          HOperatingSystem.NotSupportedInThisOSMessageFmt, HOperatingSystem.GetNameOrVersionString(HOperatingSystem.WindowsVistaOrServer2008));
    }

    public static void VerifyWindowsHP64BitOrLater(OperatingSystem system)
    {
      if (!HOperatingSystem.IsWindowsHP64BitOrLaterEx(system))
        throw HOperatingSystemExceptionCreator.NotSupportedFormat(
          HOperatingSystem.NotSupportedInThisOSMessageFmt, HOperatingSystem.GetNameOrVersionString(HOperatingSystem.WindowsXP64BitOrServer2003orR2));
    }

    public static void VerifyWindowsHPOrLater(OperatingSystem system)
    {
      if (!HOperatingSystem.IsWindowsHPOrLaterEx(system))
        throw HOperatingSystemExceptionCreator.NotSupportedFormat(
          HOperatingSystem.NotSupportedInThisOSMessageFmt, HOperatingSystem.GetNameOrVersionString(HOperatingSystem.WindowsXP));
    }

    public static void VerifyWindows2000orLater(OperatingSystem system)
    {
      if (!HOperatingSystem.IsWindows2000orLaterEx(system))
        throw HOperatingSystemExceptionCreator.NotSupportedFormat(
          HOperatingSystem.NotSupportedInThisOSMessageFmt, HOperatingSystem.GetNameOrVersionString(HOperatingSystem.Windows2000));
    }

    /// <summary>
    /// Format pattern passed, with the release name, to
    /// HOperatingSystemExceptionCreator.NotSupportedFormat; {0} is its only placeholder.
    /// </summary>
    public static string NotSupportedInThisOSMessageFmt
    {
      get
      {
        return "[{0}] This functionality is not supported on this OS version.";
      }
    }
  }
}
