using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Principal;
using JetBrains.Annotations;

namespace CommonHelpers
{
	/// <summary>
	/// Auxiliary coding helpers for our Environment.
	/// </summary>
	public static partial class HEnvironment
	{
		/// <summary>
		/// -1 means not specified yet. Until SpecifyIsWASM runs, IsWASM throws. The field is
		/// volatile so a value set on one thread is seen on others.
		/// </summary>
		private static volatile int _IsWASM_ = -1;
		
		// =

		#region User / administrator
		
		[PublicAPI]
		public static string DomainUserName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Environment.UserDomainName + "\\" + Environment.UserName;
		}

		#endregion

		// +

		#region Processor

		[PublicAPI]
		public static ProcessorArchitecture ProcessorArchitecture => HPlatform.GetProcessorArchitecture(true);

		#endregion

		// +

		#region Elevation to admin

		private static bool IsElevatedToAdmin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(
				WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// Returns 1 for admin, 0 for not admin, and -1 when the role check throws
		/// SecurityException.
		/// </summary>
		[PublicAPI]
		public static int TryDetermineIsElevatedToAdmin()
		{
			try
			{
				return HBool.ToInt(IsElevatedToAdmin);
			}
			catch (SecurityException)
			{
				// в песочнице - так бывает...
				return -1;
			}
		}

		/// <summary>
		/// Если <paramref name="accessDenied"/> равно <c>false</c>, то все корректно определено - насколько это вообще возможно.
		/// А когда флаг установлен, определить не получилось - отказ доступа; в этом случае считаем, что прав у нас нет.
		/// </summary>
		[PublicAPI]
		public static bool TryDetermineIsElevatedToAdmin(out bool accessDenied)
		{
			// A negative result is reported as accessDenied with no rights assumed.
			int value = TryDetermineIsElevatedToAdmin();
			if (value < 0)
			{
				accessDenied = true;
				return false;
			}
			accessDenied = false;
			return HBool.FromInt(value);
		}

		#endregion

		// +

		#region WASM - like environment

		/// <exception cref="InvalidOperationException"/>
		public static bool IsWASM
		{
			get
			{
				// The field is read into a local once, so the -1 check and the returned flag come
				// from the same read.
				int wasmFlags = _IsWASM_;
				if (wasmFlags == -1) throw new InvalidOperationException(
					"WASM-environment flag has not been specified.");
				return wasmFlags == 1;
			}
		}

		public static bool? IsWASMSpecification => HOps.IntToNullableBool(_IsWASM_);

		public static void SpecifyIsWASM() => SpecifyIsWASM(true);

		public static void SpecifyIsWASM(bool? value) => _IsWASM_ = HOps.NullableBoolToInt(value);

		#endregion

		// +

		static HEnvironment()
		{
			CommonHelpers_Core.Access();
		}
	}
}
