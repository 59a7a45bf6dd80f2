/*
 * Reports the process pointer width and the processor architecture, read from Win32 system
 * information. HPlatform.ProcessorArchitecture asks for the process view, and
 * HEnvironment.ProcessorArchitecture asks for the native view.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace CommonHelpers
{
	public static class HPlatform
	{
		/// <summary>
		/// IntPtr.Size of 4 gives 32 and 8 gives 64; checked makes an overflow throw instead of
		/// wrap.
		/// </summary>
		public static int Bitness => checked(IntPtr.Size * 8);

		public static bool Is32BitPlatform => Bitness == 32;

		public static bool Is64BitPlatform => Bitness == 64;

		public static bool Is128BitPlatform => Bitness == 128;

		public static ProcessorArchitecture ProcessorArchitecture => GetProcessorArchitecture(false);

		// -

		/// <exception cref="NotSupportedException"/>
		public static NotSupportedException CreateNotSupportedOperationException()
		{
			return new NotSupportedException("Operation is not supported on this platform.");
		}

		// -

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ProcessorArchitecture GetProcessorArchitecture(bool nativeEnvironment)
		{
			Win32_Core.SYSTEM_INFO sysInfo;
			// The native call reports the machine's own architecture even for a 32-bit process on
			// a 64-bit system; the other call reports the process view.
			if (nativeEnvironment) Win32_Core.GetNativeSystemInfo(out sysInfo);
			else Win32_Core.GetSystemInfo(out sysInfo);

			switch (sysInfo.wProcessorArchitecture)
			{
				case Win32_Core.PROCESSOR_ARCHITECTURE_AMD64: return ProcessorArchitecture.Amd64;
				case Win32_Core.PROCESSOR_ARCHITECTURE_IA64: return ProcessorArchitecture.IA64;
				case Win32_Core.PROCESSOR_ARCHITECTURE_INTEL: return ProcessorArchitecture.X86;
				// Architectures other than these three throw; the message names the view that was
				// queried, not the raw code.
				default: throw HOpFailedExceptionCreator.Create(
					"Unknown processor architecture ({0}).", nativeEnvironment ? "native environment" :
						"process environment");
			}
		}

		// +

		static HPlatform()
		{
			CommonHelpers_Core.Access();
		}
	}
}
