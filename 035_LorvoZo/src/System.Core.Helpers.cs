/*
 * Creates XHResultException objects from a format or from another exception, and starts up the
 * library. It asks for companion assemblies by a display name built from one shared version and
 * key token, and it tests and enforces full-functional mode. It also turns a set of init flags
 * into ordered startup steps. Both Initialize overloads end in DoInitialize, which first widens
 * the flags by what they imply, then touches the core, records program roles and sets fatal-error
 * and assertion behaviour. Only after that does it load assemblies and invoke their static
 * initializers by reflection. All three try/catch blocks peel away TypeInitializationException and
 * TargetInvocationException layers before the cause is rethrown or wrapped.
 */
using System;
using System.Reflection;

namespace LorvoZo
{
public static class XHResultExceptionCreator
{

#region Constructors

/// <summary>
/// Runs LorvoZo_Core.Access once, before the first use of any member of this class.
/// </summary>
static XHResultExceptionCreator()
{
LorvoZo_Core.Access();
} // XHResultExceptionCreator() static constructor

#endregion

#region Create methods

// 25-06-2011
public static XHResultException Create( string messageFmt, params object[] parameters )
{
XHArgChecking.VerifyNotNulls( messageFmt, parameters ); // should not be null, but may be empty

// For example, Create("Got {0} of {1}", 3, 5) yields an exception whose message is "Got 3 of 5".
return new XHResultException( string.Format(messageFmt, parameters) );
} // Create( messageFmt, parameters )

// 01-07-2011
public static XHResultException Create( Exception error )
{
XHArgChecking.VerifyNotNulls( error );

// The new exception is built from the message text alone, so error is not attached as its inner
// exception.
return new XHResultException( XHException.GetErrorMessage(error) );
} // Create( error )

#endregion

} // XHResultExceptionCreator class

// ============================

public static class LorvoZoLibrary
{

#region Fields

/// <summary>
/// All companion modules are requested with this same version and no key token: they are built
/// unsigned, so the request finds them by simple name.
/// </summary>
private const string s_LibVersion_ = "0.0.0.0";
/// <summary>
/// This is the literal text placed after PublicKeyToken= in the display name, not a null reference.
/// </summary>
private const string s_PublicKeyToken_ = "null";

#endregion

#region Methods

// 25-06-2011     // 12-07-2011     // 06-09-2011     // 21-03-2012     // 27-09-2012
public static Assembly GetOrLoadPAccessAssembly()
{
return XHAssembly.GetOrLoadAssembly(
   "LorvoZo.PAccess", "LorvoZo.PAccess, Version={0}, Culture=neutral, PublicKeyToken={1}",
   new object[] { s_LibVersion_, s_PublicKeyToken_ } );
} // GetOrLoadPAccessAssembly() method


// 12-07-2011     // 06-09-2011     // 21-03-2012     // 27-09-2012
public static Assembly GetOrLoadPlusAssembly()
{
// The tree builds the Plus classes (XHSound, XHBeeper) into the WPF part, LorvoZo.Windows.
return XHAssembly.GetOrLoadAssembly( "LorvoZo.Windows", "LorvoZo.Windows, Version={0}, Culture=neutral, PublicKeyToken={1}",
   new object[] { s_LibVersion_, s_PublicKeyToken_ } );
} // GetOrLoadPlusAssembly() method


// 06-09-2011     // 21-03-2012     // 27-09-2012
public static Assembly GetOrLoadSysUtilsAssembly()
{
return XHAssembly.GetOrLoadAssembly( "LorvoZo.SysUtils", "LorvoZo.SysUtils, Version={0}, Culture=neutral, PublicKeyToken={1}",
   new object[] { s_LibVersion_, s_PublicKeyToken_ } );
} // GetOrLoadSysUtilsAssembly() method


// 27-02-2011     // 12-07-2011     //
public static Assembly GetOrLoadSystemAssembly()
{
// Only this request also names a processor architecture, taken from
// XHPlatform.ProcessorArchitecture as the third format argument.
return XHAssembly.GetOrLoadAssembly(
   "LorvoZo.System", "LorvoZo.System, Version={0}, Culture=neutral, PublicKeyToken={1}, ProcessorArchitecture={2}",
   new object[] { s_LibVersion_, s_PublicKeyToken_, XHPlatform.ProcessorArchitecture } );
} // GetOrLoadSystemAssembly() method


// 27-02-2011     // 12-07-2011     // 06-09-2011     // 21-03-2012     // 27-09-2012
public static Assembly GetOrLoadDataAssembly()
{
return XHAssembly.GetOrLoadAssembly( "LorvoZo.Data", "LorvoZo.Data, Version={0}, Culture=neutral, PublicKeyToken={1}",
   new object[] { s_LibVersion_, s_PublicKeyToken_ } );
} // GetOrLoadDataAssembly() method


// 06-09-2011     // 27-09-2012
public static Assembly GetOrLoadConsoleAssembly()
{
return XHAssembly.GetOrLoadAssembly(
   "LorvoZo.Console", "LorvoZo.Console, Version={0}, Culture=neutral, PublicKeyToken={1}",
   new object[] { s_LibVersion_, s_PublicKeyToken_ } );
} // GetOrLoadConsoleAssembly() method


// 06-09-2011     // 27-09-2012
public static Assembly GetOrLoadUserWinAssembly()
{
return XHAssembly.GetOrLoadAssembly(
   "LorvoZo.UserWin", "LorvoZo.UserWin, Version={0}, Culture=neutral, PublicKeyToken={1}",
   new object[] { s_LibVersion_, s_PublicKeyToken_ } );
} // GetOrLoadUserWinAssembly() method


// 06-09-2011     // 27-09-2012
public static Assembly GetOrLoadWFXAssembly()
{
return XHAssembly.GetOrLoadAssembly( "LorvoZo.WFX", "LorvoZo.WFX, Version={0}, Culture=neutral, PublicKeyToken={1}",
   new object[] { s_LibVersion_, s_PublicKeyToken_ } );
} // GetOrLoadWFXAssembly() method


// 06-09-2011     // 21-03-2012     // 27-09-2012
public static Assembly GetOrLoadWindowsAssembly()
{
// Uses the same simple name and format as GetOrLoadPlusAssembly, so both methods ask for the same
// assembly.
return XHAssembly.GetOrLoadAssembly( "LorvoZo.Windows", "LorvoZo.Windows, Version={0}, Culture=neutral, PublicKeyToken={1}",
   new object[] { s_LibVersion_, s_PublicKeyToken_ } );
} // GetOrLoadWindowsAssembly() method


// 25-06-2011     // 12-07-2011
public static OperatingSystem GetMinimalSupportedOS()
{
// Returns Win32NT version 5.1, the same value GetMinimalSupportedOSforFFM returns.
return new OperatingSystem( PlatformID.Win32NT, new Version(5, 1) ); // WinXP SP1
} // GetMinimalSupportedOS() method


// 12-07-2011
public static OperatingSystem GetMinimalSupportedOSforFFM()
{
return new OperatingSystem( PlatformID.Win32NT, new Version(5, 1) ); // WinXP SP1
} // GetMinimalSupportedOSforFFM() method


// 11-09-2011
public static bool IsInFullFunctionalMode
{
get
   {
   // Reports the outcome of XHOps.Try on CoreSysHelpers.Access; VerifyInFullFunctionalMode and
   // AccessFullFunctionalMode make the same call but throw instead.
   return XHOps.Try(  () => CoreSysHelpers.Access() );
   }
} // IsInFullFunctionalMode property


// 11-09-2011
public static void VerifyInFullFunctionalMode()
{
try
   {
   CoreSysHelpers.Access();
   return;
   }
catch( Exception exc )
   {
   // Walks the InnerException chain and skips wrapper layers, so the first other exception becomes
   // the inner exception. For example, a TypeInitializationException wrapping a
   // TargetInvocationException wrapping a DllNotFoundException attaches the DllNotFoundException.
   for( Exception error = exc; ; error = error.InnerException )
      {
      if( error == null ) break;

      if( error is TypeInitializationException ) continue;

      if( error is TargetInvocationException ) continue;

      throw new InvalidOperationException( "Operation requires full-functional LorvoZo mode.", error );
      } // for

   // Reached only when the chain holds nothing but wrappers and ends in null; then the outermost
   // exception is attached.
   throw new InvalidOperationException( "Operation requires full-functional LorvoZo mode.", exc );
   }
} // VerifyInFullFunctionalMode() method


// 12-07-2011     // 11-09-2011
public static void VerifyEnvironmentForFFM()
{
OperatingSystem neededOS = GetMinimalSupportedOSforFFM();

// Throws when the running OS fails the check against the minimum; the message gets that minimum's
// name or version string.
if( !XHOperatingSystem.CheckOperatingSystem(neededOS) )
   {
   throw XHInvEnvironmentExceptionCreator.Create(
      "LorvoZo Library requires \"{0}\" minimal OS for full-functional mode.",
       XHOperatingSystem.GetNameOrVersionString(neededOS) );
   } // if
} // VerifyEnvironmentForFFM() method


// 11-09-2011
public static void AccessFullFunctionalMode()
{
try
   {
   CoreSysHelpers.Access();
   return;
   }
catch( Exception exc )
   {
   // Same unwrapping as in VerifyInFullFunctionalMode, but the inner cause itself is thrown, not
   // wrapped.
   for( Exception error = exc; ; error = error.InnerException )
      {
      if( error == null ) break;

      if( error is TypeInitializationException ) continue;

      if( error is TargetInvocationException ) continue;

      throw error;
      } // for

   // Only wrappers were found, so the outermost exception is thrown.
   throw exc;
   }
} // AccessFullFunctionalMode() method


// 12-07-2011     // 13-09-2011
public static void Initialize()
{
// A null argument reaches DoInitialize, which reads it as LorvoZoLibInitFlags.None.
DoInitialize( null );
} // Initialize() method


// 12-07-2011     // 13-09-2011     // 10-01-2014
[CLSCompliant(false)]
public static void Initialize( [XHOptional] LorvoZoLibInitFlags initializationFlags )
{
// The enum is boxed to object so that this overload and the parameterless one share DoInitialize.
DoInitialize( initializationFlags );
} // Initialize( initializationFlags ) method


// 10-01-2014
private static void DoInitialize( object initializationFlags )
{
// A null argument means that no flags are set; otherwise the boxed enum is unboxed.
var flags = initializationFlags == null ?
   LorvoZoLibInitFlags.None : (LorvoZoLibInitFlags)initializationFlags;

// Each flag is tested as one bit of the combined value.
bool specifyMainThreadFlag = (flags & LorvoZoLibInitFlags.SpecifyMainThread) != 0;
bool isProcessOwnerFlag = (flags & LorvoZoLibInitFlags.IsProcessOwner) != 0;
bool interactsWithDesktopFlag = (flags & LorvoZoLibInitFlags.InteractsWithDesktop) != 0;

bool fullFunctionalModeFlag = (flags & LorvoZoLibInitFlags.FullFunctionalMode) != 0;
bool avoidFatalErrUnhandledExcFlag =
    (flags & LorvoZoLibInitFlags.AvoidFatalErrorOnUnhandledException) != 0;

bool avoidFatalErrUnhandledExcUndDbgFlag =
    (flags & LorvoZoLibInitFlags.AvoidFatalErrorOnUnhandledExceptionUnderDebugger) != 0;

bool avoidFatalErrorOnAssertionFlag =
    (flags & LorvoZoLibInitFlags.AvoidFatalErrorOnAssertion) != 0;

bool ignoreFatalErrRelatedInitFlag =
    (flags & LorvoZoLibInitFlags.IgnoreFatalErrorRelatedInit) != 0;

bool plusUsageFlag = (flags & LorvoZoLibInitFlags.PlusAssemblyUsage) != 0;
bool pAccessUsageFlag = (flags & LorvoZoLibInitFlags.PAccessAssemblyUsage) != 0;
bool sysUtilsUsageFlag = (flags & LorvoZoLibInitFlags.SysUtilsAssemblyUsage) != 0;
bool dataUsageFlag = (flags & LorvoZoLibInitFlags.DataAssemblyUsage) != 0;

bool conUsageFlag = (flags & LorvoZoLibInitFlags.ConsoleAssemblyUsage) != 0;
bool userWinUsageFlag = (flags & LorvoZoLibInitFlags.UserWinAssemblyUsage) != 0;
bool windowsUsageFlag = (flags & LorvoZoLibInitFlags.WindowsAssemblyUsage) != 0;
bool wfxUsageFlag = (flags & LorvoZoLibInitFlags.WFXAssemblyUsage) != 0;

bool stdAppConWrapperUsageFlag = (flags & LorvoZoLibInitFlags.StdAppConWrapperUsage) != 0;

bool soundUsageFlag = (flags & LorvoZoLibInitFlags.SoundClassUsage) != 0;
bool beeperUsageFlag = (flags & LorvoZoLibInitFlags.BeeperClassUsage) != 0;

// These implications must run in this order. SysUtils turns on full-functional mode before the
// check below turns full mode into process owner, so SysUtilsAssemblyUsage alone ends with
// fullFunctionalMode, plusUsage and isProcessOwner all true.
if( sysUtilsUsageFlag )
   fullFunctionalModeFlag = true;

// Each of these components needs the Plus assembly, so its load is forced here.
if( sysUtilsUsageFlag || conUsageFlag || userWinUsageFlag || wfxUsageFlag ||
   windowsUsageFlag || soundUsageFlag || beeperUsageFlag )
   {
   plusUsageFlag = true;
   } // if

if( fullFunctionalModeFlag )
   isProcessOwnerFlag = true;

try
   {
   // The core is touched before any XHProgram, XHFatalError or assembly step below.
   LorvoZo_Core.Access();

   // Program roles are recorded before the fatal-error flags, and the process-owner choice also
   // picks ProcessOwnerDefaults there.
   if( specifyMainThreadFlag )
      XHProgram.SpecifyMainThread();

   if( isProcessOwnerFlag )
      XHProgram.SpecifyIsProcessOwner();

   if( interactsWithDesktopFlag )
      XHProgram.SpecifyInteractsWithDesktop();

   if( !ignoreFatalErrRelatedInitFlag )
      {
      // Existing flags are ORed with ProcessOwnerDefaults when owner and with
      // AvoidRaiseOnUnhandledExceptionUnderDebugger when asked. The mask is applied last, so
      // RaiseOnUnhandledException is cleared even if the OR just set it.
      XHFatalError.Flags = (XHFatalError.Flags |
            (isProcessOwnerFlag ? XHFatalErrorFlags.ProcessOwnerDefaults : XHFatalErrorFlags.None) |
            (avoidFatalErrUnhandledExcUndDbgFlag ? XHFatalErrorFlags.AvoidRaiseOnUnhandledExceptionUnderDebugger : XHFatalErrorFlags.None)) & ~
            (avoidFatalErrUnhandledExcFlag ? XHFatalErrorFlags.RaiseOnUnhandledException : XHFatalErrorFlags.None);

      // A null value leaves the choice to the assertion class; true is set only when the
      // assertion flag is given.
      XHAssertion.UseExceptions =  !avoidFatalErrorOnAssertionFlag ? (bool?)null : true;
      } // if

   // Full-functional mode is reached through CoreSysHelpers.Access, the same call the mode checks
   // above use.
   if( fullFunctionalModeFlag )
      CoreSysHelpers.Access();

   // Plus is loaded first, because the Sound and Beeper steps below call into it.
   if( plusUsageFlag ) GetOrLoadPlusAssembly();
   if( pAccessUsageFlag ) GetOrLoadPAccessAssembly();
   // SysUtils is loaded, and then its LorvoZo.LorvoZo_SysUtils.Access static method is invoked by
   // reflection.
   if( sysUtilsUsageFlag ) XHMethodInfo.InvokeStaticMethod( GetOrLoadSysUtilsAssembly(),
         "LorvoZo.LorvoZo_SysUtils", "Access" );

   if( dataUsageFlag ) GetOrLoadDataAssembly();

   if( conUsageFlag ) GetOrLoadConsoleAssembly();
   if( userWinUsageFlag ) GetOrLoadUserWinAssembly();
   if( wfxUsageFlag ) GetOrLoadWFXAssembly();
   if( windowsUsageFlag ) GetOrLoadWindowsAssembly();

   // Loads the Console assembly, perhaps a second request after the line above, and invokes
   // XHConsole.InitializeStdAppConWrapper in it.
   if( stdAppConWrapperUsageFlag )
      XHMethodInfo.InvokeStaticMethod( GetOrLoadConsoleAssembly(),
            "LorvoZo.XHConsole", "InitializeStdAppConWrapper" );

   // soundUsageFlag has already forced plusUsageFlag, so Plus was requested at the top of this
   // sequence.
   if( soundUsageFlag )
      XHMethodInfo.InvokeStaticMethod( GetOrLoadPlusAssembly(), "LorvoZo.XHSound", "Initialize" );

   if( beeperUsageFlag )
      XHMethodInfo.InvokeStaticMethod( GetOrLoadPlusAssembly(), "LorvoZo.XHBeeper", "Initialize" );
   }
catch( Exception exc )
   {
   // The same unwrapping as the mode methods. A failure inside a reflected initializer reaches the
   // caller as its own exception type.
   for( Exception error = exc; ; error = error.InnerException )
      {
      if( error == null ) break;

      if( error is TypeInitializationException ) continue;

      if( error is TargetInvocationException ) continue;

      throw error;
      } // for

   // With only wrappers in the chain, the original exception is rethrown with its stack trace
   // kept.
   throw;
   }
} // DoInitialize( initializationFlags ) method

 #endregion

} // LorvoZoLibrary class

} // LorvoZo namespace
