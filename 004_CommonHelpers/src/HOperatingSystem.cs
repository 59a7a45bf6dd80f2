/*
 * Checks the host's Windows version against fixed minimum versions, from NT 5.0 to NT 6.3. Checks
 * against the host go through CheckOperatingSystem(required), which passes either on a plain
 * platform and version comparison or when a cached registry probe reports Windows 10 or later.
 * Checks on a given OperatingSystem go through the private overload, which falls back to the host
 * rules when the given value matches the host's platform and version. The Verify methods turn a
 * failed check into PlatformNotSupportedException, with a localized message that names the
 * required version.
 */
using System;
using System.Reflection;
using Microsoft.Win32;

#pragma warning disable CA1416 // Validate platform compatibility

namespace CommonHelpers
{
	public static partial class HOperatingSystem
	{
		/// <summary>
		/// GetNameOrVersionString matches these exact instances by reference, so only they get
		/// friendly names.
		/// </summary>
		public static readonly OperatingSystem
			// Minimal recognized version: Windows NT 5.0 = Windows 2000 Server.
			Windows81orServer2012R2 = new OperatingSystem(PlatformID.Win32NT, new Version(6, 3)),
			Windows8orServer2012 = new OperatingSystem(PlatformID.Win32NT, new Version(6, 2)),
			Windows7orServer2008R2 = new OperatingSystem(PlatformID.Win32NT, new Version(6, 1)),
			WindowsVistaOrServer2008 = new OperatingSystem(PlatformID.Win32NT, new Version(6, 0)),
			WindowsXP64BitOrServer2003orR2 = new OperatingSystem(PlatformID.Win32NT, new Version(5, 2)),
			WindowsXP = new OperatingSystem(PlatformID.Win32NT, new Version(5, 1)),
			Windows2000 = new OperatingSystem(PlatformID.Win32NT, new Version(5, 0));

		// -

		public static bool IsWindows => IsWindowsOS(Environment.OSVersion);

		// -

		private static readonly object _Windows10orLaterSyncObject_ = new object();
		/// <summary>
		/// Null until first read, then holds the probe result for the rest of the process.
		/// </summary>
		private static bool? _IsProbablyWindows10orLater_ = null;

		// Windows 10+ provides CurrentMajorVersionNumber.
		public static bool IsProbablyWindows10orLater
		{
			get
			{
				lock (_Windows10orLaterSyncObject_)
				{
					// Only Win32NT hosts reporting version 6.2 or later are probed; other hosts
					// are cached as false without touching the registry.
					if (_IsProbablyWindows10orLater_ == null) if (IsWindowsOS(Environment.OSVersion) &&
						Environment.OSVersion.Version >= Windows8orServer2012.Version)
					{
						try
						{
							// Only the presence of the value counts, not its content; GetValue
							// returns the null default when the value is missing.
							_IsProbablyWindows10orLater_ =
								Registry.GetValue($@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion",
									"CurrentMajorVersionNumber", null)
								// null = not found.
								!= null;
						}
						catch
						{
							// Any failure, such as denied registry access, is cached as false, so
							// the probe is never retried.
							_IsProbablyWindows10orLater_ = false;
						}
					}
					else _IsProbablyWindows10orLater_ = false;
					// The lock makes the probe run once even when several threads read the
					// property at the same time.
					return _IsProbablyWindows10orLater_.Value;
				}
			}
		}

		public static bool IsWindows81orLater => IsWindows81orLaterEx(Environment.OSVersion);

		public static bool IsWindows8orLater => IsWindows8orLaterEx(Environment.OSVersion);

		public static bool IsWindows7orLater => IsWindows7orLaterEx(Environment.OSVersion);

		public static bool IsWindowsVistaOrLater => IsWindowsVistaOrLaterEx(Environment.OSVersion);

		public static bool WindowsHP64BitOrLater => IsWindowsHP64BitOrLaterEx(Environment.OSVersion);

		public static bool IsWindowsHPOrLater => IsWindowsHPOrLaterEx(Environment.OSVersion);

		public static bool IsWindows2000orLater => IsWindows2000orLaterEx(Environment.OSVersion);

		/// <summary>
		/// Only the platform is checked; the version does not matter.
		/// </summary>
		public static bool IsWindowsOS(OperatingSystem system) => system.Platform == PlatformID.Win32NT;

		// -

		public static bool IsWindows81orLaterEx(OperatingSystem system) =>
			CheckOperatingSystem(system, Windows81orServer2012R2);

		public static bool IsWindows8orLaterEx(OperatingSystem system) =>
			CheckOperatingSystem(system, Windows8orServer2012);

		public static bool IsWindows7orLaterEx(OperatingSystem system) =>
			CheckOperatingSystem(system, Windows7orServer2008R2);

		public static bool IsWindowsVistaOrLaterEx(OperatingSystem system) =>
			CheckOperatingSystem(system, WindowsVistaOrServer2008);

		public static bool IsWindowsHP64BitOrLaterEx(OperatingSystem system) =>
			CheckOperatingSystem(system, WindowsXP64BitOrServer2003orR2);

		public static bool IsWindowsHPOrLaterEx(OperatingSystem system) => CheckOperatingSystem(system, WindowsXP);

		public static bool IsWindows2000orLaterEx(OperatingSystem system) => CheckOperatingSystem(system, Windows2000);

		private static bool CheckOperatingSystem(OperatingSystem system, OperatingSystem requiredMinimalOS)
		{
			HArgChecking.VerifyNotNull(system);
			// Version == compares by value, so a copy of Environment.OSVersion also takes the host
			// path, where the Windows 10 probe can make the check pass.
			OperatingSystem host = Environment.OSVersion;
			// The host's own reported version keeps the host rules, including the Windows 10 detection.
			if (system.Platform == host.Platform && system.Version == host.Version)
				return CheckOperatingSystem(requiredMinimalOS);
			HArgChecking.VerifyNotNull(requiredMinimalOS);
			// A non-host system is compared directly: NT 6.1 against a required 6.2 gives false,
			// and a different platform always gives false.
			return system.Platform == requiredMinimalOS.Platform && system.Version >= requiredMinimalOS.Version;
		}

		// -

		public static bool CheckOperatingSystem(OperatingSystem requiredMinimalOS)
		{
			HArgChecking.VerifyNotNull(requiredMinimalOS);
			OperatingSystem sys = Environment.OSVersion;
			// Plain comparison of the reported platform and version.
			bool honest = sys.Platform == requiredMinimalOS.Platform && sys.Version >= requiredMinimalOS.Version;
			if (honest) return true;
			// A positive Windows 10 probe satisfies every requirement, whatever its platform or
			// version.
			if (IsProbablyWindows10orLater) return true;
			return false;
		}

		public static string GetNameOrVersionString(OperatingSystem system)
		{
			HArgChecking.VerifyNotNull(system);
			// The instances are compared by reference, so new OperatingSystem(Win32NT, new
			// Version(6, 1)) falls through to VersionString.
			if (system.Platform == PlatformID.Win32NT)
			{
				if (system == Windows81orServer2012R2) return "Windows 8.1 / Windows Server 2012 R2";
				if (system == Windows8orServer2012) return "Windows 8 / Windows Server 2012";
				if (system == Windows7orServer2008R2) return "Windows 7 / Windows Server 2008 R2";
				if (system == WindowsVistaOrServer2008) return "Windows Vista / Windows Server 2008";
				if (system == WindowsXP64BitOrServer2003orR2)
					return "Windows HP 64 Bit Edition / Windows Server 2003 / Windows Server 2003 R2";
				if (system == WindowsXP) return "Windows XP";
				if (system == Windows2000) return "Windows 2000";
			}
			return system.VersionString;
		}

		// +

		static HOperatingSystem()
		{
			CommonHelpers_Core.Access();
		}
	}

	public static partial class HOperatingSystem
	{
		public static void Verify(OperatingSystem requiredMinimalOS)
		{
			HArgChecking.VerifyNotNull(requiredMinimalOS);
			// Always checks the host, through the one-argument CheckOperatingSystem.
			if (!CheckOperatingSystem(requiredMinimalOS))
				throw new PlatformNotSupportedException(
					string.Format(NotSupportedInThisOSMessageFmt, GetNameOrVersionString(requiredMinimalOS)));
		}

		/// <summary>
		/// Passing Environment.OSVersion sends the check down the host path of the private
		/// CheckOperatingSystem.
		/// </summary>
		public static void VerifyWindows81orLater() => VerifyWindows81orLater(Environment.OSVersion);

		public static void VerifyWindows8orLater() => VerifyWindows8orLater(Environment.OSVersion);

		public static void VerifyWindows7orLater() => VerifyWindows7orLater(Environment.OSVersion);

		public static void VerifyWindowsVistaOrLater() => VerifyWindowsVistaOrLater(Environment.OSVersion);

		public static void VerifyWindowsHP64BitOrLater() => VerifyWindowsHP64BitOrLater(Environment.OSVersion);

		public static void VerifyWindowsHPOrLater() => VerifyWindowsHPOrLater(Environment.OSVersion);

		public static void VerifyWindows2000orLater() => VerifyWindows2000orLater(Environment.OSVersion);

		public static void VerifyWindows81orLater(OperatingSystem system) => Verify(system, Windows81orServer2012R2);

		public static void VerifyWindows8orLater(OperatingSystem system) => Verify(system, Windows8orServer2012);

		public static void VerifyWindows7orLater(OperatingSystem system) => Verify(system, Windows7orServer2008R2);

		public static void VerifyWindowsVistaOrLater(OperatingSystem system) => Verify(system, WindowsVistaOrServer2008);

		public static void VerifyWindowsHP64BitOrLater(OperatingSystem system) =>
			Verify(system, WindowsXP64BitOrServer2003orR2);

		public static void VerifyWindowsHPOrLater(OperatingSystem system) => Verify(system, WindowsXP);

		public static void VerifyWindows2000orLater(OperatingSystem system) => Verify(system, Windows2000);

		private static void Verify(OperatingSystem system, OperatingSystem requiredMinimalOS)
		{
			// The system argument is checked for null inside CheckOperatingSystem.
			HArgChecking.VerifyNotNull(requiredMinimalOS);
			if (!CheckOperatingSystem(system, requiredMinimalOS))
				throw new PlatformNotSupportedException(
					string.Format(NotSupportedInThisOSMessageFmt, GetNameOrVersionString(requiredMinimalOS)));
		}

		// -

		public static string NotSupportedInThisOSMessageFmt
		{
			get
			{
				// A resource string looked up for this getter comes first; the built-in text is
				// used only when none is found.
				string cached = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());
				if (cached != null) return cached;
				string result;
				switch (HInCodeSupportedLanguageSelector.UILanguage)
				{
					case HInCodeSupportedLanguage.English:
						// The doubled braces leave a literal {0} in the text, which Verify later
						// fills through string.Format.
						result = $"Operation is not supported in this operating system.\nRequired minimal OS-version: \"{{0}}\".";
						break;

					case HInCodeSupportedLanguage.Russian:
						result = $"Операция не поддерживается в данной операционной системе.\nМинимальная версия ОС: \"{{0}}\".";
						break;

					// Any UI language other than English or Russian ends in an assertion failure.
					default: throw HAssertionFailure.DEAD_BRANCH();
				}
				return result;
			}
		}

	}
}
