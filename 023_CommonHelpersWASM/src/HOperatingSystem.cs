/*
 * Compares Windows version numbers against fixed thresholds in three forms. Properties read
 * Environment.OSVersion, Ex methods first require a non-null OperatingSystem on
 * PlatformID.Win32NT, and Verify methods throw NotSupportedException instead of returning false.
 * CheckOperatingSystem and Verify(OperatingSystem) take the minimum as an OperatingSystem and
 * decide by major version, then minor, then service pack text. Too-old errors are formatted from
 * NotSupportedInThisOSMessageFmt with the required system's name or VersionString.
 */
using System;
using CommonHelpers;


namespace CommonHelpers.WASM {
    public static class HOperatingSystem {
        #region Delayed initialized readonly fields

        public static readonly OperatingSystem Windows81orServer2012R2;
        public static readonly OperatingSystem Windows8orServer2012;
        public static readonly OperatingSystem Windows7orServer2008R2;
        public static readonly OperatingSystem WindowsVistaOrServer2008;
        public static readonly OperatingSystem WindowsXP64BitOrServer2003orR2;
        public static readonly OperatingSystem WindowsXP;
        public static readonly OperatingSystem Windows2000;

        #endregion

        #region Current operating system

        /// <summary>
        /// Only PlatformID.Win32NT counts as Windows here.
        /// </summary>
        public static bool IsWindows {
            get {
                return Environment.OSVersion.Platform == PlatformID.Win32NT;
            }
        }

        /// <summary>
        /// Reads only the major and minor numbers of Environment.OSVersion, without checking the
        /// platform: 6.2 gives false, while 6.3 and 10.0 give true.
        /// </summary>
        public static bool IsWindows81orLater {
            get {
                var osVersion = Environment.OSVersion.Version;
                var osMajorVersion = osVersion.Major;
                var osMinorVersion = osVersion.Minor;
                return (osMajorVersion > 6) || ((osMajorVersion == 6) && (osMinorVersion >= 3));
            }
        }

        /// <summary>
        /// Threshold 6.2: 6.1 gives false, while 6.2 and 7.0 give true.
        /// </summary>
        public static bool IsWindows8orLater {
            get {
                var osVersion = Environment.OSVersion.Version;
                var osMajorVersion = osVersion.Major;
                var osMinorVersion = osVersion.Minor;
                return (osMajorVersion > 6) || ((osMajorVersion == 6) && (osMinorVersion >= 2));
            }
        }

        /// <summary>
        /// Threshold 6.1: 6.0 gives false and 6.1 gives true.
        /// </summary>
        public static bool IsWindows7orLater {
            get {
                var osVersion = Environment.OSVersion.Version;
                var osMajorVersion = osVersion.Major;
                var osMinorVersion = osVersion.Minor;
                return (osMajorVersion > 6) || ((osMajorVersion == 6) && (osMinorVersion >= 1));
            }
        }


        /// <summary>
        /// The major version alone decides: 6.0 and above give true, 5.2 gives false.
        /// </summary>
        public static bool IsWindowsVistaOrLater {
            get {
                var osVersion = Environment.OSVersion.Version;
                var osMajorVersion = osVersion.Major;
                return osMajorVersion >= 6;
            }
        }


        /// <summary>
        /// Threshold 5.2: 5.1 gives false, while 5.2 and 6.0 give true.
        /// </summary>
        public static bool WindowsHP64BitOrLater {
            get {
                var osVersion = Environment.OSVersion.Version;
                var osMajorVersion = osVersion.Major;
                var osMinorVersion = osVersion.Minor;
                return (osMajorVersion > 5) || ((osMajorVersion == 5) && (osMinorVersion >= 2));
            }
        }


        /// <summary>
        /// Threshold 5.1: 5.0 gives false and 5.1 gives true.
        /// </summary>
        public static bool IsWindowsHPOrLater {
            get {
                var osVersion = Environment.OSVersion.Version;
                var osMajorVersion = osVersion.Major;
                var osMinorVersion = osVersion.Minor;
                return (osMajorVersion > 5) || ((osMajorVersion == 5) && (osMinorVersion >= 1));
            }
        }


        /// <summary>
        /// Any major version of 5 or more qualifies; 4.0 gives false.
        /// </summary>
        public static bool IsWindows2000orLater {
            get {
                var osVersion = Environment.OSVersion.Version;
                var osMajorVersion = osVersion.Major;
                return osMajorVersion >= 5;
            }
        }
        #endregion

        #region Other operating systems

        public static bool IsWindowsOS(OperatingSystem system) {
            // Null is answered with false instead of a NullReferenceException.
            if (system == null) {
                return false;
            }
            return system.Platform == PlatformID.Win32NT;
        }


        public static bool IsWindows81orLaterEx(OperatingSystem system) {
            // A null or non-Win32NT system is rejected before its numbers are read, so a
            // non-Windows system reporting 10.0 still gives false.
            if ((system == null) || (system.Platform != PlatformID.Win32NT)) {
                return false;
            }
            var osVersion = system.Version;
            var osMajorVersion = osVersion.Major;
            var osMinorVersion = osVersion.Minor;
            return (osMajorVersion > 6) || ((osMajorVersion == 6) && (osMinorVersion >= 3));
        }


        public static bool IsWindows8orLaterEx(OperatingSystem system) {
            // Same guard, then threshold 6.2.
            if ((system == null) || (system.Platform != PlatformID.Win32NT)) {
                return false;
            }
            var osVersion = system.Version;
            var osMajorVersion = osVersion.Major;
            var osMinorVersion = osVersion.Minor;
            return (osMajorVersion > 6) || ((osMajorVersion == 6) && (osMinorVersion >= 2));
        }


        public static bool IsWindows7orLaterEx(OperatingSystem system) {
            // Guard as above; 6.1 and later pass.
            if ((system == null) || (system.Platform != PlatformID.Win32NT)) {
                return false;
            }
            var osVersion = system.Version;
            var osMajorVersion = osVersion.Major;
            var osMinorVersion = osVersion.Minor;
            return (osMajorVersion > 6) || ((osMajorVersion == 6) && (osMinorVersion >= 1));
        }


        public static bool IsWindowsVistaOrLaterEx(OperatingSystem system) {
            // After the guard only the major version matters: it must be 6 or more.
            if ((system == null) || (system.Platform != PlatformID.Win32NT)) {
                return false;
            }
            var osVersion = system.Version;
            var osMajorVersion = osVersion.Major;
            return osMajorVersion >= 6;
        }


        public static bool IsWindowsHP64BitOrLaterEx(OperatingSystem system) {
            // Guard, then the 5.2 threshold, the same one WindowsHP64BitOrLater applies to the
            // current system.
            if ((system == null) || (system.Platform != PlatformID.Win32NT)) {
                return false;
            }
            var osVersion = system.Version;
            var osMajorVersion = osVersion.Major;
            var osMinorVersion = osVersion.Minor;
            return (osMajorVersion > 5) || ((osMajorVersion == 5) && (osMinorVersion >= 2));
        }


        public static bool IsWindowsHPOrLaterEx(OperatingSystem system) {
            // Guard, then threshold 5.1 as in IsWindowsHPOrLater.
            if ((system == null) || (system.Platform != PlatformID.Win32NT)) {
                return false;
            }
            var osVersion = system.Version;
            var osMajorVersion = osVersion.Major;
            var osMinorVersion = osVersion.Minor;
            return (osMajorVersion > 5) || ((osMajorVersion == 5) && (osMinorVersion >= 1));
        }


        public static bool IsWindows2000orLaterEx(OperatingSystem system) {
            // Guard, then any major version of 5 or more.
            if ((system == null) || (system.Platform != PlatformID.Win32NT)) {
                return false;
            }
            return system.Version.Major >= 5;
        }
        #endregion

        #region Operating system check methods

        /// <summary>
        /// Ensures, that this OS is not older than specified by parameter <paramref name="requiredMinimalOS"/>
        /// </summary>
        /// <param name="requiredMinimalOS"></param>
        public static bool CheckOperatingSystem(OperatingSystem requiredMinimalOS) {
            // requiredMinimalOS must not be null, because its Platform is read first; any platform
            // other than Win32NT gives false.
            switch (requiredMinimalOS.Platform) {
                default:
                    return false;
                case PlatformID.Win32NT: {
                    // Build and Revision play no role; only Major, Minor and ServicePack are
                    // compared.
                    var requestedOSMajorVersion = requiredMinimalOS.Version.Major;
                    var actualOSVersion = Environment.OSVersion;
                    var actualOSMajorVersion = actualOSVersion.Version.Major;
                    // A differing major decides alone. With 6.1 required, an actual 10.0 returns
                    // true and an actual 5.2 returns false, without looking at minor numbers.
                    if (actualOSMajorVersion > requestedOSMajorVersion) {
                        return true;
                    } else if (actualOSMajorVersion < requestedOSMajorVersion) {
                        return false;
                    }
                    // Reached only when the majors are equal; the minor numbers then decide the
                    // same way.
                    var requestedOSMinorVersion = requiredMinimalOS.Version.Minor;
                    var actualOSMinorVersion = actualOSVersion.Version.Minor;
                    if (actualOSMinorVersion > requestedOSMinorVersion) {
                        return true;
                    } else if (actualOSMinorVersion < requestedOSMinorVersion) {
                        return false;
                    }
                    // With major and minor equal, the service pack strings are compared ordinally
                    // ignoring case, and a result of zero or more passes.
                    var requestedSPVersion = requiredMinimalOS.ServicePack;
                    var actualSPVersion = actualOSVersion.ServicePack;
                    var compareRes = String.Compare(actualSPVersion, requestedSPVersion, StringComparison.OrdinalIgnoreCase);
                    return compareRes >= 0;
                }
            }
        }


        public static string GetNameOrVersionString(OperatingSystem system) {
            // Win32NT systems are named by VersionString; other platforms get a generic text with
            // the four-part Version appended.
            switch (system.Platform) {
                default: {
                    return "Unknown operating system platform " + system.Version.ToString(4);
                }
                case PlatformID.Win32NT: {
                    return system.VersionString;
                }
            }
        }


        #endregion

        #region Verify operating system methods

        /// <summary>
        /// Ensures, that this OS is not older than specified by parameter <paramref name="requiredMinimalOS"/>
        /// </summary>
        /// <param name="requiredMinimalOS"></param>
        public static void Verify(OperatingSystem requiredMinimalOS) {
            // Follows the same major, minor, service pack sequence as CheckOperatingSystem, but a
            // failure throws NotSupportedException and success simply returns.
            switch (requiredMinimalOS.Platform) {
                default: {
                    // A non-Win32NT minimum is reported by platform name with its own message, not
                    // the too-old format.
                    var str = String.Format("Операционная система не поддерживается: {0}",
                        requiredMinimalOS.Platform);
                    throw new NotSupportedException(str);
                }
                case PlatformID.Win32NT: {
                    var requestedOSMajorVersion = requiredMinimalOS.Version.Major;
                    var actualOSVersion = Environment.OSVersion;
                    var actualOSMajorVersion = actualOSVersion.Version.Major;
                    if (actualOSMajorVersion > requestedOSMajorVersion) {
                        return;
                    } else if (actualOSMajorVersion < requestedOSMajorVersion) {
                        // The message names the required system by its VersionString.
                        string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                            requiredMinimalOS.VersionString);
                        throw new NotSupportedException(msg);
                    }
                    // Equal majors: the minor numbers decide in the same way.
                    var requestedOSMinorVersion = requiredMinimalOS.Version.Minor;
                    var actualOSMinorVersion = actualOSVersion.Version.Minor;
                    if (actualOSMinorVersion > requestedOSMinorVersion) {
                        return;
                    } else if (actualOSMinorVersion < requestedOSMinorVersion) {
                        string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                            requiredMinimalOS.VersionString);
                        throw new NotSupportedException(msg);
                    }
                    var requestedSPVersion = requiredMinimalOS.ServicePack;
                    var actualSPVersion = actualOSVersion.ServicePack;
                    var compareRes = String.Compare(actualSPVersion, requestedSPVersion, StringComparison.OrdinalIgnoreCase);
                    // Equal versions pass only when the current service pack string does not sort
                    // before the required one.
                    if (compareRes < 0) {
                        string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                            requiredMinimalOS.VersionString);
                        throw new NotSupportedException(msg);
                    }
                    return;
                }
            }
        }


        /// <summary>
        /// Uses the same 6.3 test as IsWindows81orLater; on failure the message reads "OS is too
        /// old: required (Windows 8.1) or newer".
        /// </summary>
        public static void VerifyWindows81orLater() {
            var osVersion = Environment.OSVersion.Version;
            var osMajorVersion = osVersion.Major;
            var osMinorVersion = osVersion.Minor;
            if (!((osMajorVersion > 6) || ((osMajorVersion == 6) && (osMinorVersion >= 3)))) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows 8.1");
                throw new NotSupportedException(msg);
            }
        }


        /// <summary>
        /// Same pattern with threshold 6.2 and the name Windows 8 in the message.
        /// </summary>
        public static void VerifyWindows8orLater() {
            var osVersion = Environment.OSVersion.Version;
            var osMajorVersion = osVersion.Major;
            var osMinorVersion = osVersion.Minor;
            if (!((osMajorVersion > 6) || ((osMajorVersion == 6) && (osMinorVersion >= 2)))) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows 8");
                throw new NotSupportedException(msg);
            }
        }


        /// <summary>
        /// Threshold 6.1, with a message naming Windows 7.
        /// </summary>
        public static void VerifyWindows7orLater() {
            var osVersion = Environment.OSVersion.Version;
            var osMajorVersion = osVersion.Major;
            var osMinorVersion = osVersion.Minor;
            if (!((osMajorVersion > 6) || ((osMajorVersion == 6) && (osMinorVersion >= 1)))) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows 7");
                throw new NotSupportedException(msg);
            }
        }


        /// <summary>
        /// Throws when the major version is below 6.
        /// </summary>
        public static void VerifyWindowsVistaOrLater() {
            var osVersion = Environment.OSVersion.Version;
            var osMajorVersion = osVersion.Major;
            if (osMajorVersion < 6) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows Vista");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindowsHP64BitOrLater() {
            // Reuses the WindowsHP64BitOrLater property, so its 5.2 threshold applies.
            var been = HOperatingSystem.WindowsHP64BitOrLater;
            if (!been) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows XP 64-Bit Edition / Windows Server 2003 / Windows Server 2003 R2");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindowsHPOrLater() {
            // Reuses IsWindowsHPOrLater, with threshold 5.1.
            var been = HOperatingSystem.IsWindowsHPOrLater;
            if (!been) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "WindowsXP / Windows 2003");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindows2000orLater() {
            // Reuses IsWindows2000orLater, so any major below 5 throws.
            var been = HOperatingSystem.IsWindows2000orLater;
            if (!been) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows 2000");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindows81orLater(OperatingSystem system) {
            // Delegates to the Ex test, so a null or non-Windows system throws the same too-old
            // exception as an old Windows version.
            bool latest = IsWindows81orLaterEx(system);
            if (!latest) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows 8.1");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindows8orLater(OperatingSystem system) {
            // Ex-based: null, non-Windows and pre-6.2 systems all throw.
            bool latest = IsWindows8orLaterEx(system);
            if (!latest) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows 8");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindows7orLater(OperatingSystem system) {
            // Ex-based, with threshold 6.1.
            bool latest = IsWindows7orLaterEx(system);
            if (!latest) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows 7");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindowsVistaOrLater(OperatingSystem system) {
            // Ex-based test of major version 6 or more.
            bool latest = IsWindowsVistaOrLaterEx(system);
            if (!latest) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows Vista");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindowsHP64BitOrLater(OperatingSystem system) {
            // Ex-based 5.2 test.
            bool latest = HOperatingSystem.IsWindowsHP64BitOrLaterEx(system);
            if (!latest) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows XP 64-Bit Edition / Windows Server 2003 / Windows Server 2003 R2");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindowsHPOrLater(OperatingSystem system) {
            // Ex-based 5.1 test.
            bool latest = HOperatingSystem.IsWindowsHPOrLaterEx(system);
            if (!latest) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows XP / Windows 2003");
                throw new NotSupportedException(msg);
            }
        }


        public static void VerifyWindows2000orLater(OperatingSystem system) {
            // Ex-based test of major 5 or more.
            bool latest = HOperatingSystem.IsWindows2000orLaterEx(system);
            if (!latest) {
                string msg = String.Format(HOperatingSystem.NotSupportedInThisOSMessageFmt,
                    "Windows 2000");
                throw new NotSupportedException(msg);
            }
        }

        #endregion

        #region Messages

        /// <summary>
        /// Holds a single {0} placeholder, which every too-old error in this class fills with the
        /// required OS's name or VersionString.
        /// </summary>
        public static string NotSupportedInThisOSMessageFmt {
            get { return "OS is too old: required ({0}) or newer"; }
        }

        #endregion
    }
}
