using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;


namespace CommonHelpers
{
  /// <summary>
  /// Provides means to query and specify of application main module file name, main thread, and more.
  /// </summary>
  public static class HProgram
  {
    #region Fields

    /// <summary>
    /// Guards the exit code settings and the callback setter. _ExitSyncObject_ separately
    /// serializes changes of the current exit code.
    /// </summary>
    private static readonly Object _SyncRoot_ = new Object();
    private static readonly Object _ExitSyncObject_ = new Object();

    // HProgram.MainModuleName property
    //
    private static volatile String? _MainModuleName_;

    // HProgram.MainThread property
    //
    private static volatile Thread? _MainThread_;

    // HProgram.EntryPointArguments property
    //
    private static volatile String[]? _EntryPointArguments_;

    // HProgram.IsProcessOwner property
    //
    private static volatile int _IsProcessOwner_ = -1;

    // HProgram.InteractsWithDesktop property
    //
    private static volatile int _InteractsWithDesktop_ = -1;

    // HProgram.TempFolderPath property
    //
    private static volatile String? _TempFolderPath_;
    /// <summary>
    /// Full path computed once when the path is specified, and returned by TempFolderPath.
    /// _TempFolderPath_ keeps the value as given.
    /// </summary>
    private static volatile String? _TempFolderFullPath_;

    #endregion
    #region MainModuleName, SimpleName Properties

    /// <summary>
    /// Gets simple name of main module file (i.e. module file name without a dot and an extension).
    /// </summary>
    /// <value>
    /// Simple file name of main module of application.
    /// </value>
    /// <seealso cref="MainModuleName"/>
    [HNotNull]
    public static String SimpleName
    {
      get
      {
        // Example: "Tool.exe" gives "Tool".
        return Path.GetFileNameWithoutExtension( MainModuleName );
      }
    }

    /// <summary>
    /// Gets a value indicating whether <see cref="MainModuleName"/> is specified explicitly.
    /// </summary>
    /// <value>
    /// A <see cref="Boolean"/> value.
    /// </value>
    /// <see cref="MainModuleNameSpecification"/>
    public static Boolean IsMainModuleNameSpecified
    {
      get
      {
        return _MainModuleName_ != null;
      }
    }

    /// <summary>
    /// Gets a name of the main module file.
    /// </summary>
    /// <value>
    /// File name of the main module.
    /// </value>
    /// <remarks>
    /// If the main module name of the application is not explicitly specified via <see cref="SpecifyMainModuleName"/>,
    /// the name is derived from the manifest module name or from the entry module name.
    /// If this fails, the name of the current process module is used.
    /// </remarks>
    /// <seealso cref="MainModuleNameSpecification"/>
    [HNotNull]
    public static String MainModuleName
    {
      get
      {
        // The volatile field is read once, so a concurrent SpecifyMainModuleName cannot change it
        // between the check and the return.
        String? fileName = _MainModuleName_;
        if( fileName != null ) return fileName;

        // GetEntryAssembly returns null when the process was started from unmanaged code, and the
        // process main module name is used instead. Either way the result is a file name without a
        // directory.
        Assembly? rootAssembly = Assembly.GetEntryAssembly();
        return rootAssembly != null ? rootAssembly.ManifestModule.Name : ProcessModuleName;
      }
    }

    /// <summary>
    /// Gets the main module file name specification value.
    /// </summary>
    /// <returns>
    /// Main module file name if it was specified; otherwise, <c>null</c>.
    /// </returns>
    /// <seealso cref="IsMainModuleNameSpecified"/>
    /// <seealso cref="MainModuleName"/>
    /// <seealso cref="SpecifyMainModuleName"/>
    public static String? MainModuleNameSpecification
    {
      get
      {
        return _MainModuleName_;
      }
    }

    /// <summary>
    /// Specifies the main module file name.
    /// </summary>
    /// <param name="value">
    /// The new file name. <c>null</c> is allowed. Default value is <c>null</c>.
    /// </param>
    public static void SpecifyMainModuleName( [HOptional] String? value )
    {
      _MainModuleName_ = value;
    }

    #endregion
    #region MainThread Property and Methods

    /// <summary>
    /// Gets a value indicating whether current thread is the main program thread.
    /// </summary>
    /// <value>
    /// A <see cref="Boolean"/> value.
    /// </value>
    public static Boolean IsInMainThread
    {
      get
      {
        // Throws InvalidOperationException through MainThread when no main thread was specified,
        // rather than returning false.
        return MainThread == Thread.CurrentThread;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the main program thread was specified explicitly.
    /// </summary>
    /// <value>
    /// A <see cref="Boolean"/> value.
    /// </value>
    /// <see cref="MainThreadSpecification"/>
    public static Boolean IsMainThreadSpecified
    {
      get
      {
        return _MainThread_ != null;
      }
    }

    /// <summary>
    /// Gets the main program thread.
    /// </summary>
    /// <value>
    /// A <see cref="Thread"/> instance.
    /// </value>
    [HNotNull]
    public static Thread MainThread
    {
      get 
      {
        Thread? t = _MainThread_;

        if (t != null)
          return t;
        throw new InvalidOperationException( "Main program thread was not specified." );
      }
    }

    /// <summary>
    /// Gets the main thread specification value.
    /// </summary>
    /// <returns>
    /// A <see cref="Thread"/> instance if main thread was specified; otherwise, <c>null</c>.
    /// </returns>
    /// <seealso cref="IsInMainThread"/>
    /// <seealso cref="MainThread"/>
    /// <seealso cref="SpecifyMainThread(Thread)"/>
    public static Thread? MainThreadSpecification
    {
      get
      {
        return _MainThread_;
      }
    }

    /// <summary>
    /// Specifies the current thread as the main program thread.
    /// </summary>
    public static void SpecifyMainThread()
    {
      SpecifyMainThread( Thread.CurrentThread );
    }

    /// <summary>
    /// Specifies the specific thread as the main program thread.
    /// </summary>
    /// <param name="value">
    /// A <see cref="Thread"/> instance. Default value is <c>null</c>.
    /// </param>
    public static void SpecifyMainThread( [HOptional] Thread? value )
    {
      // null clears the specification; after that, MainThread, IsInMainThread and IsMainThread
      // throw.
      _MainThread_ = value;
    }

    /// <summary>
    /// Specifies whether current thread is the main program thread and throws 
    /// <see cref="InvalidOperationException"/> if it is not.
    /// </summary>
    /// <seealso cref="IsInMainThread"/>
    /// <seealso cref="VerifyNotInMainThread"/>
    public static void VerifyInMainThread()
    {
      if( !IsInMainThread )
          throw new InvalidOperationException( "Current thread is not main program thread." );
    }

    /// <summary>
    /// Specifies whether current thread is not the main program thread and throws 
    /// <see cref="InvalidOperationException"/> if it is.
    /// </summary>
    /// <seealso cref="IsInMainThread"/>
    /// <seealso cref="VerifyInMainThread"/>
    public static void VerifyNotInMainThread()
    {
      if( IsInMainThread )
          throw new InvalidOperationException( "Operation can not be performed in main program thread." );
    }

    /// <summary>
    /// Determines whether specified thread is the main program thread.
    /// </summary>
    /// <param name="thread">
    /// A <see cref="Thread"/> instance representing a thread to be verified.
    /// </param>
    /// <returns>
    /// <c>true</c> if the thread is main; otherwise <c>false</c>.
    /// </returns>
    public static Boolean IsMainThread( Thread thread )
    {
      // Like IsInMainThread, this throws if no main thread was specified.
      return thread == MainThread;
    }

    #endregion
    #region EntryPointArguments Property and Methods

    /// <summary>
    /// Retrieves an array of arguments passed to the entry point (usually <c>Main</c> function) of the program.
    /// </summary>
    /// <returns>
    /// An array of <see cref="String"/> instances representing the entry point arguments of the program.
    /// </returns>
    public static String[] GetEntryPointArguments()
    {
      // An explicitly specified array is returned as stored. Otherwise a new array is built from
      // the process command line on each call.
      return _EntryPointArguments_ ?? GetEntryPointArgsFromCommandLine();
    }

    /// <summary>
    /// Gets a value indicating whether entry point arguments were specified explicitly.
    /// </summary>
    /// <value>
    /// A <see cref="Boolean"/> value.
    /// </value>
    /// <see cref="EntryPointArgumentsSpecification"/>
    public static Boolean AreEntryPointArgumentsSpecified
    {
      get
      {
        return _EntryPointArguments_ != null;
      }
    }

    /// <summary>
    /// Gets a value indicating whether program is started with one or more arguments.
    /// </summary>
    /// <value>
    /// A <see cref="Boolean"/> value.
    /// </value>
    /// <see cref="EntryPointArgumentCount"/>
    public static Boolean HasEntryPointArguments
    {
      get
      {
        return EntryPointArgumentCount > 0;
      }
    }

    /// <summary>
    /// Gets the number of entry point arguments.
    /// </summary>
    /// <value>
    /// A <see cref="Int32"/> value.
    /// </value>
    /// <seealso cref="HasEntryPointArguments"/>
    public static Int32 EntryPointArgumentCount
    {
      get
      {
        String[]? args = _EntryPointArguments_;
        return args != null ? args.Length : GetEntryPointArgCountFromCommandLine();
      }
    }

    /// <summary>
    /// Gets the entry point arguments specification value.
    /// </summary>
    /// <returns>
    /// An array of <c>Strings</c> instances representing the entry point arguments of the program;
    /// or <c>null</c> if they were not specified.
    /// </returns>
    /// <seealso cref="AreEntryPointArgumentsSpecified"/>
    /// <seealso cref="GetEntryPointArguments"/>
    /// <seealso cref="SpecifyEntryPointArguments"/>
    public static String[]? EntryPointArgumentsSpecification
    {
      get
      {
        return _EntryPointArguments_;
      }
    }

    /// <summary>
    /// Specifies explicitly the entry point arguments.
    /// </summary>
    /// <param name="value">
    /// The program entry point arguments. <c>null</c> is allowed. Default value is <c>null</c>.
    /// </param>
    public static void SpecifyEntryPointArguments( [HOptional] String[]? value )
    {
      // null reverts to reading the process command line.
      _EntryPointArguments_ = value;
    }

    #endregion

    internal static void Access() { }

    [SuppressMessage( "Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline", Justification = "Thread safety." )]
    static HProgram()
    {
      CommonHelpers_Core.Access();
    }

    #region IsProcessOwner Property

    /// <summary>
    /// Gets a value indicating whether main process of the program is the owner process.
    /// </summary>
    /// <value>
    /// A <see cref="Boolean"/> value.
    /// </value>
    public static Boolean IsProcessOwner
    {
      get
      {
        // -1 marks an unspecified flag; 1 reads as true and any other value as false. The field is
        // read once, so the check and the result use the same value.
        int value = _IsProcessOwner_;

        if( value == -1 )
          throw new InvalidOperationException( "Process owner flag has not been specified." );
        
        return value == 1;
      }
    }

    /// <summary>
    /// Gets the state of the process owner flag.
    /// </summary>
    /// <value>
    /// A <see cref="Boolean"/> value if it was specified; ot <c>null</c> otherwise.
    /// </value>
    /// <see cref="IsProcessOwner"/>
    /// <see cref="SpecifyIsProcessOwner()"/>
    public static Boolean? IsProcessOwnerSpecification
    {
      get
      {
        return HOps.IntToNullableBool( _IsProcessOwner_ );
      }
    }

    /// <summary>
    /// Specifies that main process of the program is the owner process.
    /// </summary>
    public static void SpecifyIsProcessOwner()
    {
      SpecifyIsProcessOwner( true );
    }

    /// <summary>
    /// Specifies whether main process of the program is the owner process.
    /// </summary>
    /// <param name="value">
    /// A <see cref="Boolean"/> value.
    /// </param>
    public static void SpecifyIsProcessOwner( Boolean? value )
    {
      _IsProcessOwner_ = HOps.NullableBoolToInt( value );
    }

    #endregion
    #region InteractsWithDesktop Property

    /// <summary>
    /// Gets a value indicating whether main process of the program interacts with desktop.
    /// </summary>
    /// <value>
    /// A <see cref="Boolean"/> value.
    /// </value>
    public static Boolean InteractsWithDesktop
    {
      get
      {
        // Same tri-state reading as IsProcessOwner: -1 throws, 1 is true, anything else is false.
        int value = _InteractsWithDesktop_;

        if( value == -1 )
          throw new InvalidOperationException( "Desktop interaction flag has not been specified." );
        
        return value == 1;
      }
    }

    /// <summary>
    /// Gets the state of the desktop interaction flag.
    /// </summary>
    /// <value>
    /// A <see cref="Boolean"/> value if it was specified; ot <c>null</c> otherwise.
    /// </value>
    /// <see cref="InteractsWithDesktop"/>
    /// <see cref="SpecifyInteractsWithDesktop()"/>
    public static Boolean? InteractsWithDesktopSpecification
    {
      get
      {
        return HOps.IntToNullableBool( _InteractsWithDesktop_ );
      }
    }

    /// <summary>
    /// Specifies that main process of the program interacts with desktop.
    /// </summary>
    public static void SpecifyInteractsWithDesktop()
    {
      SpecifyInteractsWithDesktop( true );
    }

    /// <summary>
    /// Specifies whether main process of the program interacts with desktop.
    /// </summary>
    /// <param name="value">
    /// A <see cref="Boolean"/> value.
    /// </param>
    public static void SpecifyInteractsWithDesktop( Boolean? value )
    {
      _InteractsWithDesktop_ = HOps.NullableBoolToInt( value );
    }

    #endregion
    #region EntryModuleName, EntryModulePath, MainModuleName, MainModulePath properties

    public static String EntryModuleName
    {
      get
      {
        // Example: "C:\Apps\Tool.exe" gives "Tool.exe".
        return Path.GetFileName( EntryModulePath );
      }
    }

    public static String EntryModulePath
    {
      [MethodImpl( MethodImplOptions.NoInlining )]
      get
      {
        Assembly? rootAssembly = Assembly.GetEntryAssembly();

        // FullyQualifiedName is the full path of the manifest module file. The process main module
        // is the fallback when there is no managed entry assembly.
        return rootAssembly != null ? rootAssembly.ManifestModule.FullyQualifiedName : Process.GetCurrentProcess().MainModule.FileName;
      }
    }

    public static String EntryModuleDirectory
    {
      // Directory part only, without a trailing separator.
      get { return Path.GetDirectoryName( EntryModulePath ); }
    }

    private static String ProcessModuleName
    {
      [MethodImpl( MethodImplOptions.NoInlining )]
      get
      {
        return Process.GetCurrentProcess().MainModule.ModuleName;
      }
    }

    #endregion
    #region Version Property

    public static Version Version
    {
      get
      {
        Assembly rootAssembly = Assembly.GetEntryAssembly();
        return rootAssembly.GetName().Version;
      }
    }

    #endregion
    #region Arguments

    [MethodImpl( MethodImplOptions.NoInlining )]
    private static Int32 GetEntryPointArgCountFromCommandLine()
    {
      // Element 0 is the program path. A bare start gives 0, and "Tool.exe a b" gives 2.
      return Environment.GetCommandLineArgs().Length - 1;
    }

    [MethodImpl( MethodImplOptions.NoInlining )]
    private static String[] GetEntryPointArgsFromCommandLine()
    {
      String[] args = Environment.GetCommandLineArgs();

      // Drops element 0; if only the program path is present, an empty array is returned.
      return args.Length > 1 ? HArray.Extract( args, 1 ) : new String[0];
    }

    #endregion
    #region TempFolderPath Property and Methods

    /// <summary>
    /// Gets the path to the application temporary folder.
    /// </summary>
    /// <value>
    /// A path to the application temporary folder.
    /// </value>
    /// <remarks>
    /// Default path is the system temporary folder path.
    /// </remarks>
    /// <seealso cref="SpecifyTempFolderPath"/>
    /// <seealso cref="PrepareTempFolder()"/>
    /// <seealso cref="PrepareTempFolder(String)"/>
    public static String TempFolderPath
    {
      get
      {
        // GetTempPath ends with a directory separator. A specified path is returned in full form
        // exactly as resolved, which may lack one.
        return _TempFolderFullPath_ ?? System.IO.Path.GetTempPath();
      }
    }

    /// <summary>
    /// Gets the temporary folder path specification value.
    /// </summary>
    /// <returns>
    /// The temporary folder path if it was specified; otherwise, <c>null</c>.
    /// </returns>
    /// <seealso cref="TempFolderPath"/>
    /// <seealso cref="SpecifyTempFolderPath"/>
    public static String? TempFolderPathSpecification
    {
      get
      {
        return _TempFolderPath_;
      }
    }

    /// <summary>
    /// Specifies path to the application temporary folder.
    /// </summary>
    /// <param name="value">
    /// Path.
    /// </param>
    /// <seealso cref="TempFolderPath"/>
    public static void SpecifyTempFolderPath( [HOptional] String? value )
    {
      // Resolved now against the current directory, so a later directory change does not move the
      // folder. An invalid path throws here, before either field changes.
      String? fullPath = value != null ? Path.GetFullPath( value ) : null;

      _TempFolderFullPath_ = fullPath;
      _TempFolderPath_ = value;
    }

    /// <summary>
    /// Prepares temporary folder for the use.
    /// </summary>
    /// <remarks>
    /// Temporary folder path is retrieved via <see cref="TempFolderPath"/> property.
    /// </remarks>
    public static void PrepareTempFolder()
    {
      PrepareTempFolder( TempFolderPath );
    }

    /// <summary>
    /// Prepares temporary folder for the use.
    /// </summary>
    /// <param name="path">
    /// A path to the folder to be prepared.
    /// </param>
    public static void PrepareTempFolder( String path )
    {
      HArgChecking.VerifyNotNull( path );

      // Also creates missing parent folders, and does nothing if the folder already exists.
      Directory.CreateDirectory( path );

      // Records the path as the specification, so PrepareTempFolder() with nothing specified pins
      // the system temp path from then on.
      SpecifyTempFolderPath( path );
    }

    #endregion
    #region Exit code
    #region Exit code - names and values

    public const Int32 SuccessfulExitCodeDefault = 0;
    public const Int32 FailureExitCodeDefault    = 1;
    /// <summary>
    /// Windows reads exit codes as unsigned 32-bit values, so -1 shows up as 4294967295.
    /// </summary>
    public const Int32 BreakdownExitCodeDefault  = -1;

    /// <summary>
    /// Start at the constants. The setters lock, while the getters rely on volatile reads.
    /// </summary>
    private static volatile Int32 _SuccessfulExitCode_ = SuccessfulExitCodeDefault;
    private static volatile Int32 _FailureExitCode_    = FailureExitCodeDefault;
    private static volatile Int32 _BreakdownExitCode_  = BreakdownExitCodeDefault;

    [DefaultValue( SuccessfulExitCodeDefault )]
    public static Int32 SuccessfulExitCode
    {
      get { return _SuccessfulExitCode_; }
      set { lock( _SyncRoot_ ) _SuccessfulExitCode_ = value; }
    }

    [DefaultValue( FailureExitCodeDefault )]
    public static Int32 FailureExitCode
    {
      get { return _FailureExitCode_; }
      set { lock( _SyncRoot_ ) _FailureExitCode_ = value; }
    }
    
    [DefaultValue( BreakdownExitCodeDefault )]
    public static Int32 BreakdownExitCode
    {
      get { return _BreakdownExitCode_; }
      set { lock( _SyncRoot_ ) _BreakdownExitCode_ = value; }
    }

    #endregion

    private static volatile Int32 _ExitCode_ = SuccessfulExitCodeDefault;

    private static volatile HOverwriteExitCodeCallback? _OverwriteExitCodeCallback_;
    /// <seealso cref="OverwriteExitCode"/>
    /// Note that setting <see cref="ExitCode"/> property directly does not trigger this callback.
    public static HOverwriteExitCodeCallback? OverwriteExitCodeCallback
    {
      get
      {
        return _OverwriteExitCodeCallback_;
      }

      set
      {
        lock( _SyncRoot_ )
          _OverwriteExitCodeCallback_ = value;
      }
    }

    /// <seealso cref="OverwriteExitCode"/>
    /// <seealso cref="OverwriteExitCodeCallback"/>
    public static Int32 ExitCode
    {
      get
      {
        return _ExitCode_;
      }

      set
      {
        // Setting the current value again does nothing: there is no domain check and no write to
        // Environment.ExitCode.
        lock( _ExitSyncObject_ ) {
          if( value != _ExitCode_ ) {
            _ExitCode_ = value;
            if( !HAppDomain.IsInDefaultAppDomain )
              throw new HOperationFailedException( "Can not set program exit code in non-default application domain." );
            // Environment.ExitCode is the code the process returns when Main returns void.
            Environment.ExitCode = _ExitCode_;
          }
        }
      }
    }

    #region Changing exit code methods

    /// <summary>
    /// Sets the exit code to <see cref="SuccessfulExitCode"/>.
    /// </summary>
    public static void SetSuccessfulExitCode()
    {
      ExitCode = SuccessfulExitCode;
    }

    /// <summary>
    /// Sets the exit code to <see cref="FailureExitCode"/>.
    /// </summary>
    public static void SetFailureExitCode()
    {
      ExitCode = FailureExitCode;
    }

    /// <summary>
    /// Sets the exit code to <see cref="BreakdownExitCode"/>.
    /// </summary>
    public static void SetBreakdownExitCode()
    {
      ExitCode = BreakdownExitCode;
    }

    /// <summary>
    /// Sets the exit code to the new value if this value has higher precedence than the current one.
    /// </summary>
    /// <param name="value">A new exit code value.</param>
    /// <returns><c>true</c> if new exit code value was set; otherwise, <c>false</c>.</returns>
    public static Boolean OverwriteExitCode( Int32 value )
    {
      lock( _ExitSyncObject_ ) {
        // The callback is copied once, so a concurrent change of OverwriteExitCodeCallback cannot
        // swap it in the middle of the decision.
        HOverwriteExitCodeCallback? cb = _OverwriteExitCodeCallback_;

        // The callback receives (current, proposed) and decides alone. With no callback, any
        // different value wins: with current 1, proposing 0 sets 0.
        if( cb != null && cb( _ExitCode_, value ) || cb == null && value != _ExitCode_ ) {
          // Monitor locks are re-entrant, so the setter's lock on the same object does not block
          // here.
          ExitCode = value;
          return true;
        }
        else
          return false;
      }
    }

    #endregion
    #region Preparation and termination methods

    /// <summary>
    /// Performs final operations before application termination and returns its exit code.
    /// </summary>
    /// <remarks>
    /// Current <see cref="ExitCode"/> is used.
    /// </remarks>
    /// <returns>
    /// An <see cref="ExitCode"/> value.
    /// </returns>
    public static Int32 PrepareToExit()
    {
      // Uses the stored field directly, without taking the lock.
      return PrepareToExit( _ExitCode_ );
    }

    /// <summary>
    /// Performs final operations before application termination and returns specified exit code.
    /// </summary>
    /// <param name="exitCode">Exit code.</param>
    /// <returns>
    /// An <see cref="ExitCode"/> value.
    /// </returns>
    public static Int32 PrepareToExit( Int32 exitCode )
    {
      // Outside the default domain the exit code is not stored, because the setter would throw
      // there. The value is still returned so Main can return it.
      if( HAppDomain.IsInDefaultAppDomain ) ExitCode = exitCode;

      HGC.CollectAndWait();

      return exitCode;
    }

    #endregion
    #endregion
  }
}
