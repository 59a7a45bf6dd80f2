/*
 * Sets up the library at process start. Initialize turns init flags into boolean switches, widens
 * some to the assemblies or roles they depend on, and records the raw flags. Then, in a fixed
 * order, it touches the core, registers program roles, adjusts fatal-error and assertion
 * behaviour, loads companion assemblies and runs reflective initializers. Failures pass through a
 * handler that strips TypeInitializationException and TargetInvocationException wrappers. The
 * full-functional-mode probes on FFM.Access unwrap the same way, and each GetOrLoad method
 * resolves a companion assembly by name, version constant and a shared public key token.
 */
using System;
using System.Reflection;

namespace CommonHelpers
{
	//##################################################################################################

	/// <summary>
	/// Provides global initialization of the CommonHelpers library. 
	/// </summary>
	public static
	class CommonHelpersLibrary
	{
		//
		// members
		//

		private static CommonHelpersInitFlags? _InitializationFlags_;

		//
		// constants
		//

		private
		const string VersionString_CommonHelpers_2 = "2021.01.18.0";
		private
		const string VersionString_CommonHelpers_3 = "2021.01.18.0";
		private
		const string VersionString_CommonHelpers_Sys = "2021.01.18.0";
		private
		const string VersionString_CommonHelpers_CPP = "2021.01.18.0";
		private
		const string VersionString_UserWin = "2021.01.18.0";
		private
		const string VersionString_WFX = "2021.01.18.0";

		/// <summary>
		/// Numbers understood by GetOrLoadAssemblyByNo: 2 resolves CommonHelpers.2 and 3
		/// CommonHelpers.3, so HSound, HBeeper and HConsole are all looked up in CommonHelpers.2.
		/// </summary>
		const int CommonHelpersAssemblyNo_Plus = 2;
		const int CommonHelpersAssemblyNo_Console = 2;
		const int CommonHelpersAssemblyNo_Data = 3;

		//
		// methods
		//

		public static
		OperatingSystem  GetMinimalSupportedOS()
		{
			// Win32NT with version 5.1; GetMinimalSupportedOSforFFM returns an equal requirement,
			// and that is the one VerifyEnvironmentForFFM checks.
			return new OperatingSystem( PlatformID.Win32NT, new Version(5,1) );
		}

		public static
		OperatingSystem GetMinimalSupportedOSforFFM()
		{
			return new OperatingSystem( PlatformID.Win32NT, new Version(5,1) );
		}

		public static
		bool IsInFullFunctionalMode
		{
			get
			{
				// Probes with the same FFM.Access call that the Verify and Access methods below
				// use, handed to HOps.Try to yield a bool.
				return HOps.Try( () => FFM.Access() );
			}
		}

		public static
		bool IsWASM
		{
			get
			{
				return HEnvironment.IsWASMSpecification == true;
			}
		}

		/// <summary>
		/// Verifies full-functional mode container availability for CommonHelpers Library.
		/// </summary>
		public static
		void VerifyInFullFunctionalMode()
		{
			try
			{
				FFM.Access();
			}
			catch( Exception e )
			{
				// Walks the InnerException chain past TypeInitializationException and
				// TargetInvocationException layers and wraps the first other exception. For
				// example, a TypeInitializationException holding a PlatformNotSupportedException
				// yields an InvalidOperationException whose inner exception is the
				// PlatformNotSupportedException.
				for( Exception ex=e; ex!=null; ex=ex.InnerException ) if(
					ex is TypeInitializationException ||
					ex is TargetInvocationException
				)
					continue;
				else
					throw new InvalidOperationException(
						"Operation requires full-functional CommonHelpers mode.", ex );

				// Reached only when every link in the chain is one of the two wrapper types, so
				// the outermost exception becomes the inner one.
				throw new InvalidOperationException(
					"Operation requires full-functional CommonHelpers mode.", e );
			}
		}

		/// <summary>
		/// Verifies environment for FFM mode setup around CommonHelpers Library.
		/// </summary>
		public static
		void VerifyEnvironmentForFFM()
		{
			// The build-time Win32 check runs first, so the OS version is compared only in a Win32
			// build.
			if( !HCompilationCH.IsWin32 ) throw new InvalidOperationException(
				"Win32 compilation is required for full-functional mode (CommonHelpers).");

			OperatingSystem minimalOS = CommonHelpersLibrary.GetMinimalSupportedOSforFFM();
			if( !HOperatingSystem.CheckOperatingSystem( minimalOS ) )
				throw HInvEnvironmentExceptionCreator.Create(
					"CommonHelpers Library requires \"{0}\" minimal OS for full-functional mode.",
					HOperatingSystem.GetNameOrVersionString( minimalOS )
				);
		}

		public static void AccessFullFunctionalMode( )
		{
			try
			{
				FFM.Access();
			}
			catch( Exception e )
			{
				// Same unwrapping as VerifyInFullFunctionalMode, but the first non-wrapper
				// exception is rethrown as is instead of wrapped, so callers see the underlying
				// exception type.
				for( Exception ex=e; ex!=null; ex=ex.InnerException ) if(
					ex is TypeInitializationException ||
					ex is TargetInvocationException
				)
					continue;
				else
					throw ex;

				// A chain of wrappers only is rethrown as the original exception with its stack
				// trace.
				throw;
			}
		}

		public static
		void Initialize()
		{
			// Null makes DoInitialize use zero flags, which are still recorded, so
			// InitializationFlags is non-null after either overload runs.
			DoInitialize( null );
		}

		[CLSCompliant( false )]
		public static
		void Initialize( [HOptional] CommonHelpersInitFlags initializationFlags )
		{
			DoInitialize( initializationFlags );
		}

		private static
		void DoInitialize( object initializationFlags )
		{
			// Flags arrive boxed so null and the enum share one parameter; null maps to 0, so
			// every switch below starts false.
			CommonHelpersInitFlags initFlags = initializationFlags == null ? 0 : (CommonHelpersInitFlags)initializationFlags;

			bool isInSpecifyMainThread       = ( initFlags & CommonHelpersInitFlags.SpecifyMainThread                    ) != 0;
			bool isInIsProcessOwner          = ( initFlags & CommonHelpersInitFlags.IsProcessOwner                       ) != 0;
			bool isInInteractsWithDesktop    = ( initFlags & CommonHelpersInitFlags.InteractsWithDesktop                 ) != 0;
			bool isInFullFunctionalModeUsage = ( initFlags & CommonHelpersInitFlags.FullFunctionalMode                    ) != 0;
			bool isIn_DoNotUseFatalError      = ( initFlags & CommonHelpersInitFlags.AvoidFatalErrorOnUnhandledException  ) != 0;
			bool isIn_DoNotUseFatalErrorUnDbg = ( initFlags & CommonHelpersInitFlags.AvoidFatalErrorOnUnhandledExceptionUnderDebugger ) != 0;
			bool is_DoNotUseFatalErrorOnAsrt  = ( initFlags & CommonHelpersInitFlags.AvoidFatalErrorOnAssertion           ) != 0;
			bool isInIgnoreFatalErrorRelInit = ( initFlags & CommonHelpersInitFlags.IgnoreFatalErrorRelatedInit         ) != 0;
			bool isInSecondAssemblyUsage     = ( initFlags & CommonHelpersInitFlags.SecondAssemblyUsage                  ) != 0;
			bool isInThirdAssemblyUsage      = ( initFlags & CommonHelpersInitFlags.ThirdAssemblyUsage                   ) != 0;
			bool isInSystemAssemblyUsage     = ( initFlags & CommonHelpersInitFlags.SystemAssemblyUsage                  ) != 0;
			bool isInUserWinAssemblyUsage    = ( initFlags & CommonHelpersInitFlags.UserWinAssemblyUsage                 ) != 0;
			bool isInWFXAssemblyUsage        = ( initFlags & CommonHelpersInitFlags.WFXAssemblyUsage                     ) != 0;
			bool isInStdAppConWrapperUsage   = ( initFlags & CommonHelpersInitFlags.StdAppConWrapperUsage                ) != 0;
			bool isInSoundClassUsage         = ( initFlags & CommonHelpersInitFlags.SoundClassUsage                      ) != 0;
			bool isInBeeperClassUsage        = ( initFlags & CommonHelpersInitFlags.BeeperClassUsage                     ) != 0;

			// The console wrapper, HSound and HBeeper live in CommonHelpers.2, so requesting any
			// of them loads that assembly before their reflective initializers run further down.
			if( isInStdAppConWrapperUsage || isInSoundClassUsage || isInBeeperClassUsage )
				isInSecondAssemblyUsage = true;

			// Full-functional mode implies loading CommonHelpers.Sys and registering process
			// ownership, which also turns on the fatal-error display flags below; these implied
			// settings are not written back into initFlags.
			if( isInFullFunctionalModeUsage )
			{
				isInSystemAssemblyUsage = isInIsProcessOwner = true;
			}

			// Stored before the try block, so the flags stay recorded even when a later step
			// throws.
			InitializationFlags = initFlags;

			try
			{
				// must invoke CommonHelpers_Core.Access() for correct component initializing
				CommonHelpers_Core.Access();

				if( isInSpecifyMainThread )
                {
					HProgram.SpecifyMainThread( );
				}

				if( isInIsProcessOwner )
				{
					// specify that the process is owner of the current AppDomain
					HProgram.SpecifyIsProcessOwner( );
				}

				if( isInInteractsWithDesktop )
				{
					// specify whether the process interacts with the desktop
					HProgram.SpecifyInteractsWithDesktop( );
				}

				// Bits are only added to the existing HFatalError.Flags, except FatalExit, which
				// the final mask can clear. Example: FullFunctionalMode plus
				// AvoidFatalErrorOnUnhandledException makes isInIsProcessOwner true. That adds
				// ShowMessage, ShowCallStack and FatalExit, then the ~FatalExit mask removes
				// FatalExit, leaving ShowMessage and ShowCallStack. Without the avoid flag the
				// ~None mask keeps everything.
				if( !isInIgnoreFatalErrorRelInit )
				{
					//
					// fatal error and related management
					//

					HFatalError.Flags = (
						HFatalError.Flags | ( isInIsProcessOwner ?
							HFatalErrorFlags.ShowMessage | HFatalErrorFlags.ShowCallStack | HFatalErrorFlags.FatalExit : HFatalErrorFlags.None
						) | (
						isIn_DoNotUseFatalErrorUnDbg ?
							HFatalErrorFlags.DoNotUseFatalErrorUnDbg : HFatalErrorFlags.None
						)
					) & (
						isIn_DoNotUseFatalError ?
							~HFatalErrorFlags.FatalExit : ~HFatalErrorFlags.None
					);

					// Null keeps the default assertion behaviour; true is set only when fatal
					// errors on assertions are to be avoided.
					HAssertion.UseExceptions = is_DoNotUseFatalErrorOnAsrt ? (bool?)true : null;
				}

				// Loading order is 2, 3, Sys, then FFM, then UserWin and WFX, so CommonHelpers.Sys
				// is requested before FFM.Access whenever full-functional mode is on.
				if(isInSecondAssemblyUsage)
				{
					CommonHelpersLibrary.GetOrLoadCommonHelpersAssembly_2( );
				}

				if(isInThirdAssemblyUsage)
				{
					CommonHelpersLibrary.GetOrLoadCommonHelpersAssembly_3( );
				}

				if(isInSystemAssemblyUsage)
				{
					CommonHelpersLibrary.GetOrLoadCommonHelpersAssembly_Sys( );
				}

				if(isInFullFunctionalModeUsage)
				{
					// Access to the part of CommonHelpers Library available in FFM
					FFM.Access();
				}

				if(isInUserWinAssemblyUsage)
				{
					CommonHelpersLibrary.GetOrLoadUserWinAssembly( );
				}

				if(isInWFXAssemblyUsage)
				{
					CommonHelpersLibrary.GetOrLoadWFXAssembly( );
				}

				// Invoked by type and method name through reflection, so renaming HConsole or
				// InitializeStdAppConWrapper breaks this step only at run time; any
				// TargetInvocationException layer is stripped by the handler below.
				if(isInStdAppConWrapperUsage)
				{
					// 'CommonHelpers.2' contains class 'HConsole'
					HMethodInfo.InvokeStaticMethod( CommonHelpersLibrary.GetOrLoadAssembly_HConsole(),
						"CommonHelpers.HConsole", "InitializeStdAppConWrapper" );
				}

				if(isInSoundClassUsage)
				{
					// 'CommonHelpers.2' contains class 'HSound'
					HMethodInfo.InvokeStaticMethod( CommonHelpersLibrary.GetOrLoadAssembly_HSound(),
						"CommonHelpers.HSound", "Initialize" );
				}

				if(isInBeeperClassUsage)
				{
					// 'CommonHelpers.2' contains class 'HBeeper'
					HMethodInfo.InvokeStaticMethod( CommonHelpersLibrary.GetOrLoadAssembly_HBeeper(),
						"CommonHelpers.HBeeper", "Initialize" );
				}
			}
			catch( Exception e )
			{
				// Rethrows the innermost exception that is not a wrapper, so callers of Initialize
				// see the underlying error rather than the TypeInitializationException around it.
				for( Exception ex=e; ex!=null; ex=ex.InnerException ) if(
					ex is TypeInitializationException ||
					ex is TargetInvocationException
				)
					continue;
				else
					throw ex;

				throw;
			}
		}

		//
		//##########################################################################################

		#region Global assemblies management

		internal
		static
		CommonHelpersInitFlags? InitializationFlags
		{
			get
			{
				// Reads and writes share SychRoot; the value is null until DoInitialize first
				// stores flags.
				lock( SychRoot )
				{
					return _InitializationFlags_;
				}
			}

			private set
			{
				lock( SychRoot )
				{
					_InitializationFlags_ = value;
				}
			}
		}

		//
		//##########################################################################################

		public static
		Assembly GetOrLoadCommonHelpersAssembly()
		{
			// This method uses a literal version while the companion methods below use constants.
			// All of them resolve through HAssembly.GetOrLoadAssembly with the same public key
			// token, passing the assembly name as both name arguments.
			return
				HAssembly.GetOrLoadAssembly( "CommonHelpers",
					"CommonHelpers",
					"2021.01.18.0",
					"1fa2f5a4f1a747ec" );
		}

		public static
		Assembly GetOrLoadCommonHelpersAssembly_2()
		{
			return
				HAssembly.GetOrLoadAssembly( "CommonHelpers.2",
					"CommonHelpers.2",
					VersionString_CommonHelpers_2,
					"1fa2f5a4f1a747ec" );
		}

		public static
		Assembly GetOrLoadCommonHelpersAssembly_3()
		{
			return
				HAssembly.GetOrLoadAssembly( "CommonHelpers.3",
					"CommonHelpers.3",
					VersionString_CommonHelpers_3,
					"1fa2f5a4f1a747ec" );
		}

		public static
		Assembly GetOrLoadCommonHelpersAssembly_Sys()
		{
			return
				HAssembly.GetOrLoadAssembly( "CommonHelpers.Sys",
					"CommonHelpers.Sys",
					VersionString_CommonHelpers_Sys,
					"1fa2f5a4f1a747ec" );
		}

		public static
		Assembly GetOrLoadCommonHelpersAssembly_CPP()
		{
			return
				HAssembly.GetOrLoadAssembly( "CommonHelpers.CPP",
					"CommonHelpers.CPP",
					VersionString_CommonHelpers_CPP,
					"1fa2f5a4f1a747ec" );
		}

		public static
		Assembly GetOrLoadUserWinAssembly()
		{
			return
				HAssembly.GetOrLoadAssembly( "UserWin",
					"UserWin",
					VersionString_UserWin,
					"1fa2f5a4f1a747ec" );
		}

		public static
		Assembly GetOrLoadWFXAssembly()
		{
			return
				HAssembly.GetOrLoadAssembly( "WFX",
					"WFX",
					VersionString_WFX,
					"1fa2f5a4f1a747ec" );
		}

		//
		//##########################################################################################

		private
		static
		Assembly GetOrLoadAssembly_HConsole()
		{
			// Goes through the numeric mapping, so changing CommonHelpersAssemblyNo_Console moves
			// this lookup without touching the method.
			return GetOrLoadAssemblyByNo( CommonHelpersAssemblyNo_Console );
		}

		private
		static
		Assembly GetOrLoadAssembly_HSound()
		{
			return GetOrLoadAssemblyByNo( CommonHelpersAssemblyNo_Plus );
		}

		private
		static
		Assembly GetOrLoadAssembly_HBeeper()
		{
			return GetOrLoadAssemblyByNo( CommonHelpersAssemblyNo_Plus );
		}

		//
		//##########################################################################################

		private
		static
		Assembly GetOrLoadAssemblyByNo( int assemblyNo )
		{
			// 1 yields the assembly executing this code, 2 and 3 the companion assemblies; any
			// other number, such as 0 or 4, throws ArgumentException.
			switch(assemblyNo)
			{
				case 1: return Assembly.GetExecutingAssembly();
				case 2: return GetOrLoadCommonHelpersAssembly_2();
				case 3: return GetOrLoadCommonHelpersAssembly_3();
				default: throw new ArgumentException( "Incorrect CommonHelpers assembly no." );
			}
		}

		#endregion // Global assemblies management

		//
		//##########################################################################################

		private
		static
		readonly object SychRoot = new object();
	}

	//##################################################################################################

	/// <summary>
	/// Representing full-function mode requirements attribute.
	/// </summary>
	/// <remarks>
	/// Used for marking of members that are available in full-functional mode only.
	/// </remarks>
	[AttributeUsage( AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property )]
	public sealed
	class HFullFunctionalModeRequiredAttribute : Attribute
	{
		/// <summary>
		/// Carries no data; only its presence on an assembly, class, method or property matters.
		/// </summary>
		public
		HFullFunctionalModeRequiredAttribute()
		{
		}
	}

	//##################################################################################################

}
