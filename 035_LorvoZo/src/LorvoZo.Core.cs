/*
 * Holds process-wide program settings together with byte formatting and parsing helpers. XHProgram
 * keeps its state in volatile static fields: two tri-state flags stored as ints where -1 means not
 * yet specified, optional overrides for the temp folder, main module name, main thread and entry
 * arguments that fall back to values read from the runtime, and exit codes guarded by two lock
 * objects. The strict getters such as IsProcessOwner, InteractsWithDesktop and MainThread throw
 * until the matching Specify method has stored a value, so those calls must come first. XHByte
 * renders a byte as plain, space-padded, zero-padded or hex text and forwards each parse overload
 * to a generic parser with byte as the type argument. Both static constructors call
 * LorvoZo_Core.Access before either class is first used.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace LorvoZo
{
    /// <summary>
    /// Every member is static, so all threads and callers in the process share one copy of each
    /// setting.
    /// </summary>
    public static class XHProgram
    {
        /*[[======================================================================>>
        | Definitions:
        >>]]======================================================================*/

        private static volatile int _IsProcessOwner_ = -1;

        /*[[======================================================================>>
        > If the current program is the process owner?
        >>*/ public static bool IsProcessOwner
        {
            get
            {
                // The volatile field is read once into a local, so the -1 check and the final
                // comparison see the same value even if another thread writes the field in
                // between.
                int _temp_ = _IsProcessOwner_;

                // -1 is the initial value and means no Specify call has stored the flag yet;
                // reading it in that state is treated as a usage error.
                if (_temp_ == -1)
                {
                    throw new InvalidOperationException(
                        "Process owner flag was not specified.");
                }

                // Any stored value other than -1 counts as true only when it equals exactly 1.
                return _temp_ == 1;
            }
        }

        /*[[======================================================================>>
        > Gets the specification of <see cref="IsProcessOwner"/>, a NULLABLE<bool>.
        >>*/
        public static bool? IsProcessOwnerSpecification
        {
            get
            {
                // Unlike IsProcessOwner this never throws; the raw field, including the initial
                // -1, is handed to XHOps.IntToNullableBool for conversion.
                return XHOps.IntToNullableBool(_IsProcessOwner_);
            }
        }

        /*[[======================================================================>>
        > Specify that the current program is the process owner.
        >>*/
        public static void SpecifyIsProcessOwner()
        {
            // Forwards true to the nullable overload, which does the actual store.
            SpecifyIsProcessOwner((bool?)true);
        }

        public static void SpecifyIsProcessOwner(bool? value)
        {
            // Whatever XHOps.NullableBoolToInt returns here decides how IsProcessOwner later
            // reads: -1 makes it throw, 1 makes it true, any other value makes it false.
            _IsProcessOwner_ = XHOps.NullableBoolToInt(value);
        }

        /// <summary>
        /// Uses the same tri-state encoding as the process owner flag and also starts at -1,
        /// meaning not specified.
        /// </summary>
        private static volatile int _InteractsWithDesktop_ = -1;

        /*[[======================================================================>>
        > If the current program interacts with the Windows desktop?
        >>*/
        public static bool InteractsWithDesktop
        {
            get
            {
                // Read once into a local so the check and the comparison below use one consistent
                // value.
                int _temp_ = _InteractsWithDesktop_;

                // Reading before any SpecifyInteractsWithDesktop call throws rather than guessing
                // a default.
                if (_temp_ == -1)
                {
                    throw new InvalidOperationException(
                        "Desktop interaction flag was not specified.");
                }

                // Only a stored 1 reads as true; every other value except -1 reads as false.
                return _temp_ == 1;
            }
        }

        /*[[======================================================================>>
        > Gets the specification of <see cref="InteractsWithDesktop"/>,
        > a NULLABLE<bool>.
        >>*/
        public static bool? InteractsWithDesktopSpecification
        {
            get
            {
                // Does not throw; the unspecified -1 is passed to XHOps.IntToNullableBool like any
                // other stored value.
                return XHOps.IntToNullableBool(_InteractsWithDesktop_);
            }
        }

        /*[[======================================================================>>
        > Specify that the current program interacts with the Windows desktop.
        >>*/
        public static void SpecifyInteractsWithDesktop()
        {
            // Forwards true to the nullable overload.
            SpecifyInteractsWithDesktop((bool?)true);
        }

        /*[[======================================================================>>
        > Specify that the current program interacts with the Windows desktop if
        > <paramref name="value"/> is true, does not if false or ignores the
        > specification otherwise.
        >>*/
        public static void SpecifyInteractsWithDesktop(bool? value)
        {
            _InteractsWithDesktop_ = XHOps.NullableBoolToInt(value);
        }

        /*[[======================================================================>>
        > Name of the file containing the executable code that is started by
        > Windows.
        >>*/
        public static string EntryModuleName
        {
            get
            {
                // Takes only the file name part of EntryModulePath, so it follows the same
                // managed-or-native fallback.
                return Path.GetFileName(EntryModulePath);
            }
        }

        /*[[======================================================================>>
        > A string containing the absolute file path of the file containing the
        > executable code that is started by Windows.
        >>*/
        public static string EntryModulePath
        {
            // NoInlining keeps this getter as its own method frame rather than letting it be
            // merged into callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // GetEntryAssembly can return null when the process was not started from a managed
                // executable, for example when managed code is hosted from native code.
                var _assembly_ = Assembly.GetEntryAssembly();

                // If the current process starts from managed code?

                if (_assembly_ != null)
                {
                    // Return the file path of the entry assembly.
                    return _assembly_.ManifestModule.FullyQualifiedName;
                }

                // Retrieve and return the file path of the process module.
                return Process.GetCurrentProcess().MainModule.FileName;
            }
        }

        /*[[======================================================================>>
        > A string containing the directory path of the file containing the
        > executable code that is started by Windows.
        >>*/
        public static string EntryModuleDirectory
        {
            // Built from EntryModulePath, so it shares its fallback; for a path in a drive root it
            // is that root folder.
            get { return Path.GetDirectoryName(EntryModulePath); }
        }

        /*[[======================================================================>>
        > Gets the short name of the module file that is running this process.
        >>*/
        private static string ProcessModuleName
        {
            // Always reports the native process module, ignoring any managed entry assembly;
            // MainModuleName uses it only as its fallback.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Process.GetCurrentProcess().MainModule.ModuleName; }
        }

        /*[[======================================================================>>
        > Gets the version number of the file containing the entry point code.
        >>*/
        public static Version Version
        {
            // There is no fallback here, so this needs a managed entry assembly; when
            // GetEntryAssembly returns null the call fails instead of returning a value.
            get { return Assembly.GetEntryAssembly().GetName().Version; }
        }

        /*[[======================================================================>>
        > Returns the number of entry point arguments specified on the command
        > line.
        >>*/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetEntryPointArgCountFromCommandLine()
        {
            // GetCommandLineArgs puts the program name at index 0, so one is subtracted to count
            // only the arguments after it; for the command line app.exe a b this returns 2.
            return Environment.GetCommandLineArgs().Length - 1;
        }

        /*[[======================================================================>>
        > Returns entry point arguments specified on the command line. If there
        > are none, an empty array is returned.
        >>*/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string[] GetEntryPointArgsFromCommandLine()
        {
            // Index 0 of this array is the program name, which is why only arrays longer than one
            // hold entry point arguments.
            var _args_ = Environment.GetCommandLineArgs();

            // If the program was started with a command line that has
            // specifiend entry point arguments?

            if (_args_.Length > 1)
            {
                // Return another array containing entry point arguments.
                return XHArray.Extract(_args_, 1);
            }

            // Return an empty array.
            return new string[0];
        }

        /*[[======================================================================>>
        > Gets the path of the temporary files folder. Usually, this equals
        > `System.IO.Path.GetTempPath()`.
        >>*/
        public static string TempFolderPath
        {
            // Uses the stored full path rather than the raw specification, so a relative path
            // given earlier stays resolved against the current directory as it was when specified;
            // with nothing specified the system temp path is returned.
            get { return _TempFolderFullPath_ ?? Path.GetTempPath(); }
        }

        /// <summary>
        /// Raw value exactly as the caller passed it, returned unchanged by
        /// TempFolderPathSpecification.
        /// </summary>
        private static volatile string _TempFolderPath_;
        /// <summary>
        /// Absolute form of the same value, computed once when specified and returned by
        /// TempFolderPath.
        /// </summary>
        private static volatile string _TempFolderFullPath_;
        
        /*[[======================================================================>>
        > Gets the specification of the temporary files folder path.
        >>*/
        public static string TempFolderPathSpecification
        {
            get { return _TempFolderPath_; }
        }

        /*[[======================================================================>>
        > Specify the path of the folder for creating temporary files.
        >>*/
        public static void SpecifyTempFolderPath([XHOptional] string value)
        {
            // The full path is computed before either field is written, so if Path.GetFullPath
            // throws on bad path text both fields keep their previous values.
            _TempFolderFullPath_ = value != null ? Path.GetFullPath(value) : null;
            // Null clears both fields, which sends TempFolderPath back to Path.GetTempPath.
            _TempFolderPath_ = value;
        }

        /*[[======================================================================>>
        > Prepare the temporary files folder. If nescessary, the folder is
        > created.
        >>*/
        public static void PrepareTempFolder()
        {
            // Passes the effective folder, so with nothing specified the system temp path is
            // created if absent and then stored as the specification.
            PrepareTempFolder(TempFolderPath);
        }
        
        public static void PrepareTempFolder(string path)
        {
            // A null path is rejected before any file system call is made.
            XHArgChecking.VerifyNotNull(path);
            
            // CreateDirectory also creates any missing parent folders and does nothing when the
            // folder already exists.
            Directory.CreateDirectory(path);
            // Stored only after creation succeeds, so a failing CreateDirectory leaves the
            // previous specification in place.
            SpecifyTempFolderPath(path);
        }

        /*[[======================================================================>>
        > Process exit code that indicates successful completion.
        >>*/
        public const int SuccessfulExitCodeDefault = 0;
        
        /*[[======================================================================>>
        > Process exit code that indicates general failure.
        >>*/
        public const int FailureExitCodeDefault = 1;

        /*[[======================================================================>>
        > Process exit code that indicates program breakdown.
        >>*/
        public const int BreakdownExitCodeDefault = -1;
        
        /// <summary>
        /// Current exit code for each outcome, starting from the public default constants; the
        /// property setters replace them under _SyncRoot_.
        /// </summary>
        private static volatile int _SuccessfulExitCode_ = SuccessfulExitCodeDefault;
        private static volatile int _FailureExitCode_ = FailureExitCodeDefault;
        private static volatile int _BreakdownExitCode_ = BreakdownExitCodeDefault;

        /// <summary>
        /// Last code written through the ExitCode setter; starts as the success default 0.
        /// </summary>
        private static volatile int _ExitCode_ = SuccessfulExitCodeDefault;

        /// <summary>
        /// Optional policy consulted by OverwriteExitCode; null means any different value replaces
        /// the current code.
        /// </summary>
        private static volatile XHOverwriteExitCodeCallback _OverwriteExitCodeCallback_;

        /// <summary>
        /// Guards writes of the three outcome codes and the overwrite callback.
        /// </summary>
        private static readonly object _SyncRoot_ = new object();
        /// <summary>
        /// Serializes each change of _ExitCode_ together with its write to Environment.ExitCode, so
        /// the two are updated as one step.
        /// </summary>
        private static readonly object _ExitSyncObject_ = new object();
        
        /*[[======================================================================>>
        > Process exit code that indicates successful completion.
        >>*/
        [DefaultValue(SuccessfulExitCodeDefault)]
        public static int SuccessfulExitCode
        {
            // Read without taking the lock; the volatile field gives the most recently written
            // value.
            get { return _SuccessfulExitCode_; }

            set
            {
                // Writes are serialized with the other outcome codes and the callback through the
                // shared _SyncRoot_.
                lock (_SyncRoot_)
                {
                    _SuccessfulExitCode_ = value;
                }
            }
        }
        
        /*[[======================================================================>>
        > Process exit code that indicates general failure.
        >>*/
        [DefaultValue(FailureExitCodeDefault)]
        public static int FailureExitCode
        {
            // Read without the lock, like the other outcome codes.
            get { return _FailureExitCode_; }

            set
            {
                lock (_SyncRoot_)
                {
                    _FailureExitCode_ = value;
                }
            }
        }
        
        /*[[======================================================================>>
        > Process exit code that indicates program breakdown.
        >>*/
        [DefaultValue(BreakdownExitCodeDefault)]
        public static int BreakdownExitCode
        {
            // Read without the lock, like the other outcome codes.
            get { return _BreakdownExitCode_; }

            set
            {
                lock (_SyncRoot_)
                {
                    _BreakdownExitCode_ = value;
                }
            }
        }

        /// <summary>
        /// The callback receives the current exit code first and the proposed one second, and its
        /// result decides whether OverwriteExitCode replaces the code.
        /// </summary>
        public static XHOverwriteExitCodeCallback OverwriteExitCodeCallback
        {
            get { return _OverwriteExitCodeCallback_; }

            set
            {
                lock (_SyncRoot_)
                {
                    _OverwriteExitCodeCallback_ = value;
                }
            }
        }

        /*[[======================================================================>>
        > Wrapped system exit code of the current process.
        >>*/
        public static int ExitCode
        {
            // Returns the wrapped value, not Environment.ExitCode read back.
            get { return _ExitCode_; }

            set
            {
                // OverwriteExitCode already holds this lock when it calls the setter; Monitor
                // locks are reentrant, so the nested entry on the same thread does not block.
                lock (_ExitSyncObject_)
                {
                    // Assigning the value already stored skips both the domain check and the
                    // Environment write.
                    if (value != _ExitCode_)
                    {
                        // Stored before the domain check, so in a non-default application domain
                        // the field keeps the new value even though the exception is thrown and
                        // Environment.ExitCode stays unchanged.
                        _ExitCode_ = value;

                        if (!XHAppDomain.IsInDefaultAppDomain)
                        {
                            throw new XHOperationFailedException(
                                "Can not set program exit code in "
                                + "non-default application domain.");
                        }

                        // Only reached in the default application domain, where the process exit
                        // code can be set.
                        Environment.ExitCode = _ExitCode_;
                    }
                }
            }
        }

        /*[[======================================================================>>
        > Sets the current process exit code to indicate successful completion.
        >>*/
        public static void SetSuccessfulExitCode()
        {
            // Reads the configured code at call time, so a changed SuccessfulExitCode takes effect
            // here.
            ExitCode = SuccessfulExitCode;
        }
        
        /*[[======================================================================>>
        > Sets the current process exit code to indicate general failure.
        >>*/
        public static void SetFailureExitCode()
        {
            // Reads the configured failure code at call time.
            ExitCode = FailureExitCode;
        }
        
        /*[[======================================================================>>
        > Sets the current process exit code to indicate program breakdown.
        >>*/
        public static void SetBreakdownExitCode()
        {
            // Reads the configured breakdown code at call time; its default is -1.
            ExitCode = BreakdownExitCode;
        }

        /// <summary>
        /// Returns true only when the decision below allows the new value to be assigned.
        /// </summary>
        public static bool OverwriteExitCode(int value)
        {
            lock (_ExitSyncObject_)
            {
                // Copied once so both checks below use the same callback even if
                // OverwriteExitCodeCallback is replaced meanwhile, since that setter takes a
                // different lock.
                var _callback_ = _OverwriteExitCodeCallback_;

                // With a callback, its answer alone decides; without one, any different value
                // wins. Example: current 0, proposed 1, no callback gives assignment and true;
                // proposed 0 gives false. A callback approving an equal value still returns true,
                // though the setter then writes nothing.
                if ((_callback_ != null && _callback_(_ExitCode_, value))
                    || (_callback_ == null && value != _ExitCode_))
                {
                    ExitCode = value;
                    
                    return true;
                }

                return false;
            }
        }

        public static int PrepareToExit()
        {
            // Re-applies the currently stored code through the overload below.
            return PrepareToExit(_ExitCode_);
        }
        
        public static int PrepareToExit(int exitCode)
        {
            // Outside the default domain the code is not assigned, which avoids the exception the
            // ExitCode setter would throw there; the given value is still returned.
            if (XHAppDomain.IsInDefaultAppDomain)
            {
                ExitCode = exitCode;
            }

            // Called after the exit code is applied and before the value is handed back.
            XHGC.CollectAndWait();
            
            return exitCode;
        }

        [XHNotNull]
        public static string SimpleName
        {
            // File name of MainModuleName without its extension, for example Tool.exe gives Tool.
            get { return Path.GetFileNameWithoutExtension(MainModuleName); }
        }

        public static bool IsMainModuleNameSpecified
        {
            // True once a non-null name has been specified; MainModuleName itself never needs
            // this, since it falls back.
            get { return _MainModuleName_ != null; }
        }

        /// <summary>
        /// Optional override; null makes MainModuleName fall back to module names read from the
        /// runtime.
        /// </summary>
        private static volatile string _MainModuleName_;

        [XHNotNull]
        public static string MainModuleName
        {
            get
            {
                // Read once into a local so the null check and the return use the same value.
                string _temp_ = _MainModuleName_;

                if (_temp_ != null)
                {
                    return _temp_;
                }
                
                Assembly _assembly_ = Assembly.GetEntryAssembly();

                // With a managed entry assembly its manifest module name is used, otherwise the
                // native process module name.
                return _assembly_ != null
                    ? _assembly_.ManifestModule.Name : ProcessModuleName;
            }
        }

        public static bool IsMainThreadSpecified
        {
            get { return _MainThread_ != null; }
        }

        /// <summary>
        /// Null until SpecifyMainThread is called; MainThread throws while it is null.
        /// </summary>
        private static volatile Thread _MainThread_;

        [XHNotNull]
        public static Thread MainThread
        {
            get
            {
                // Read once so the null check and the return use the same thread reference.
                Thread _temp_ = _MainThread_;

                if (_temp_ != null)
                {
                    return _temp_;
                }
                
                throw new InvalidOperationException(
                    "Main program thread was not specified.");
            }
        }

        /// <summary>
        /// Null until specified; GetEntryPointArguments then reads the command line instead.
        /// </summary>
        private static volatile string[] _EntryPointArguments_;

        public static bool AreEntryPointArgumentsSpecified
        {
            get { return _EntryPointArguments_ != null; }
        }
        
        public static bool HasEntryPointArguments
        {
            // Based on the command line count, not on any specified argument array.
            get { return EntryPointArgumentCount > 0; }
        }

        public static int EntryPointArgumentCount
        {
            // Always counts the command line, so after SpecifyEntryPointArguments this can differ
            // from GetEntryPointArguments().Length.
            get { return GetEntryPointArgCountFromCommandLine(); }
        }

        public static string MainModuleNameSpecification
        {
            get { return _MainModuleName_; }
        }

        public static void SpecifyMainModuleName([XHOptional] string value)
        {
            // Null clears the override and restores the runtime fallback in MainModuleName.
            _MainModuleName_ = value;
        }

        public static bool IsInMainThread
        {
            // Goes through MainThread, so with no main thread specified this throws
            // InvalidOperationException instead of returning false.
            get { return MainThread == Thread.CurrentThread; }
        }

        public static Thread MainThreadSpecification
        {
            get { return _MainThread_; }
        }
        
        public static void SpecifyMainThread()
        {
            // Records the calling thread, so it has to run on the thread meant to count as main.
            SpecifyMainThread(Thread.CurrentThread);
        }
        
        public static void SpecifyMainThread([XHOptional] Thread value)
        {
            // Passing null clears the specification, after which MainThread and IsInMainThread
            // throw again.
            _MainThread_ = value;
        }
        
        public static void VerifyInMainThread()
        {
            // Throws the unspecified-thread error first if no main thread was ever set.
            if (!IsInMainThread)
            {
                throw new InvalidOperationException(
                    "Current thread is not main program thread.");
            }
        }
        
        public static void VerifyNotInMainThread()
        {
            // Also throws, through MainThread, when no main thread was specified.
            if (IsInMainThread)
            {
                throw new InvalidOperationException(
                    "Operation can not be performed in "
                    + "main program thread.");
            }
        }

        public static bool IsMainThread(Thread thread)
        {
            // Throws when no main thread was specified; once one is, a null argument simply gives
            // false.
            return thread == MainThread;
        }

        public static string[] GetEntryPointArguments()
        {
            // A specified array is returned as is, even when empty; only null falls back to
            // parsing the command line.
            return _EntryPointArguments_ ?? GetEntryPointArgsFromCommandLine();
        }

        public static string[] EntryPointArgumentsSpecification
        {
            get { return _EntryPointArguments_; }
        }

        public static void SpecifyEntryPointArguments([XHOptional] string[] value)
        {
            // Null clears the override so the command line is used again.
            _EntryPointArguments_ = value;
        }

        /*[[======================================================================>>
        > Causes class initialization. Does nothing.
        >>*/
        internal static void Access()
        {
        }

        /// <summary>
        /// Runs LorvoZo_Core.Access before any member of this class is first used.
        /// </summary>
        static XHProgram() { LorvoZo_Core.Access(); }
    }
}
namespace LorvoZo
{
    /*[[======================================================================>>
    > Extends the <see cref="T:Byte"/> value type.
    > Value type: [System.Byte]
    > Minimum value of type: [<see cref="F:System.Byte.MinValue">System.Byte.MinValue</see>]
    > Maximum value of type: [<see cref="F:System.Byte.MaxValue">System.Byte.MaxValue</see>]
    >>*/
    public static class XHByte
    {
        /*[[======================================================================>>
        > Maximum width of normal value string representations.
        >>*/
        public const int StdMaxWidth = 3;

        /*[[======================================================================>>
        > A string representing the specified number.
        >>*/
        public static string ToNormalString(byte value)
        {
            // The G format with invariant info gives plain decimal digits with no separators, 0 to
            // 255, so at most three characters, matching StdMaxWidth.
            return value.ToString("G", NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Pads on the left with spaces: 7 with width 3 gives two spaces followed by 7.
        /// </summary>
        public static string ToFixedWidthStr(byte value, int width = StdMaxWidth,
            char? overflowChar = '*')
        {
            // Space padding and the given overflow marker are passed to the shared formatter.
            return ToFixedWidthStrEx(value, width, overflowChar, ' ');
        }

        /// <summary>
        /// Pads on the left with zeros: 7 with width 3 gives 007.
        /// </summary>
        public static string ToDigitalStr(byte value, int width = StdMaxWidth,
            char? overflowChar = '*')
        {
            // Zero padding and the given overflow marker are passed to the shared formatter.
            return ToFixedWidthStrEx(value, width, overflowChar, '0');
        }

        /*[[======================================================================>>
        > Returns the hexadecimal string representing the specified number.
        >>*/
        public static string ToHexString(byte value)
        {
            // Defaults to no prefix.
            return ToHexString(value, false);
        }

        /*[[======================================================================>>
        > Returns the hexadecimal string representing the specified number.
        >>*/
        public static string ToHexString(byte value, bool withPrefix)
        {
            // sizeof(byte) is 1, so the hex text is two digits wide.
            return Numeric.ToHexString(value, sizeof(byte) * 2, withPrefix);
        }

        /*[[======================================================================>>
        > Returns the high four bits of the specified number.
        >>*/
        public static byte HighPart(byte value)
        {
            // Shifting a byte right by 4 leaves 0 to 15, so the checked cast never overflows; 0xAB
            // gives 0x0A.
            return checked((byte)(value >> 4));
        }

        /*[[======================================================================>>
        > Returns the low four bits of the specified number.
        >>*/
        public static byte LowPart(byte value)
        {
            // The mask keeps bits 0 to 3, so the result is 0 to 15; 0xAB gives 0x0B.
            return checked((byte)(value & 0x0F));
        }

        /*[[======================================================================>>
        > Returns a byte-flag value with the specfied bit to be 0x01 and all other
        > bits 0x00. You can combine more than one flag-bit value by bitwise
        > OR-operator (|).
        >>*/
        public static byte Flag(int bitNo)
        {
            // Bit numbers outside the range a byte can hold are rejected before the shift.
            if (!XHOps.IsBetween(bitNo, 0, 7))
            {
                throw new ArgumentOutOfRangeException();
            }

            // For bitNo 3 the shift gives 8, that is 0x08; results of several calls can be joined
            // with a bitwise OR.
            return checked((byte)(1 << bitNo));
        }

        /// <summary>
        /// Runs LorvoZo_Core.Access before any member of this class is first used.
        /// </summary>
        static XHByte() { LorvoZo_Core.Access(); }

        public static string ToFixedWidthStrEx(byte value,
            int width, char? overflowChar, char padChar)
        {
            // A width of zero or less throws before any formatting.
            if (width <= 0) throw new ArgumentOutOfRangeException();

            var _str_ = ToNormalString(value);

            // An exact fit is returned unchanged; text that is too long is also returned unchanged
            // when overflowChar is null, so the result can then be wider than width.
            if (_str_.Length == width
                || (_str_.Length > width && overflowChar == null))
            {
                return _str_;
            }

            // Shorter text is padded on the left. Longer text keeps its last width minus one
            // digits behind the overflow marker: 255 with width 2 and an asterisk gives an
            // asterisk then 5; with width 1 only the asterisk remains.
            return _str_.Length <= width
                ? _str_.PadLeft(width, padChar)
                : overflowChar + (width > 1
                    ? _str_.Substring(_str_.Length - width + 1) : "");
        }

        public static byte HexParse(string src)
        {
            // Each hex overload forwards to XHHexParser with byte as the type argument, passing
            // options and the default value through unchanged.
            return XHHexParser.Parse<byte>(src);
        }

        public static byte HexParse(string src, byte def)
        {
            return XHHexParser.Parse<byte>(src, def);
        }

        public static byte HexParse(string src, XHHexParseOptions options)
        {
            return XHHexParser.Parse<byte>(src, options);
        }

        public static byte HexParse(string src, XHHexParseOptions options, byte def)
        {
            return XHHexParser.Parse<byte>(src, options, def);
        }
        
        /*[[======================================================================>>
        > Attempts to parse a string that represents a hexadecimal number
        > in to a <see cref="T:XHByte"/> value. Indicates whether the source
        > string is successfully parsed or not.
        >>*/
        public static bool TryHexParse(string src, out byte dst)
        {
            // The try overloads report success as the return value and write the parsed value to
            // dst.
            return XHHexParser.TryParse<byte>(src, out dst);
        }

        public static bool TryHexParse(string src, byte def, out byte dst)
        {
            return XHHexParser.TryParse<byte>(src, def, out dst);
        }

        /*[[======================================================================>>
        > Attempts to parse a string that represents a hexadecimal number
        > in to a <see cref="T:XHByte"/> value. Indicates whether the source
        > string is successfully parsed or not. If not, an exception
        > <see cref="XHParseValueException"/> object providing information about
        > the failure is returned.
        >>*/
        public static bool TryHexParse(string src, out byte dst, out XHParseValueException e)
        {
            // The overloads with an out XHParseValueException forward to the parser overload that
            // also reports the failure details.
            return XHHexParser.TryParse(src, out dst, out e);
        }

        public static bool TryHexParse(string src, byte def,
            out byte dst, out XHParseValueException e)
        {
            return XHHexParser.TryParse(src, def, out dst, out e);
        }

        public static bool TryHexParse(string src, XHHexParseOptions options, out byte dst)
        {
            return XHHexParser.TryParse<byte>(src, options, out dst);
        }

        public static bool TryHexParse(string src, XHHexParseOptions options,
            byte def, out byte dst)
        {
            return XHHexParser.TryParse(src, options, def, out dst);
        }

        public static bool TryHexParse(string src, XHHexParseOptions options,
            out byte dst, out XHParseValueException e)
        {
            return XHHexParser.TryParse(src, options, out dst, out e);
        }

        public static bool TryHexParse(string src, XHHexParseOptions options,
            byte def, out byte dst, out XHParseValueException e)
        {
            return XHHexParser.TryParse(src, options, def, out dst, out e);
        }

        /*[[======================================================================>>
        > Parses a string representing a normal (non-hexadecimal) number into a
        > <see cref="T:XHByte"/> value.
        >>*/
        public static byte Parse(string src)
        {
            // Overloads without NumberStyles go to XHValueParser; those taking NumberStyles go to
            // XHNumParser.
            return XHValueParser.Parse<byte>(src);
        }

        public static byte Parse(string src, byte def)
        {
            return XHValueParser.Parse(src, def);
        }

        public static byte Parse(string src, NumberStyles styles)
        {
            // The NumberStyles argument is passed through unchanged to XHNumParser.
            return XHNumParser.Parse<byte>(src, styles);
        }

        public static byte Parse(string src, NumberStyles styles, byte def)
        {
            return XHNumParser.Parse(src, styles, def);
        }

        public static byte Parse(string src, IFormatProvider provider)
        {
            return XHValueParser.Parse<byte>(src, provider);
        }

        public static byte Parse(string src, IFormatProvider provider, byte def)
        {
            return XHValueParser.Parse(src, provider, def);
        }

        public static byte Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return XHNumParser.Parse<byte>(src, styles, provider);
        }

        public static byte Parse(string src, NumberStyles styles,
            IFormatProvider provider, byte def)
        {
            return XHNumParser.Parse(src, styles, provider, def);
        }

        public static byte ParseInvariant(string src)
        {
            // Invariant overloads go to XHNumParser.ParseInvariant, so the result does not depend
            // on the current culture.
            return XHNumParser.ParseInvariant<byte>(src);
        }

        public static byte ParseInvariant(string src, byte def)
        {
            return XHNumParser.ParseInvariant(src, def);
        }

        public static byte ParseInvariant(string src, NumberStyles styles)
        {
            return XHNumParser.ParseInvariant<byte>(src, styles);
        }

        public static byte ParseInvariant(string src, NumberStyles styles, byte def)
        {
            return XHNumParser.ParseInvariant(src, styles, def);
        }
        
        /*[[======================================================================>>
        > Attempts to convert a string to a value of type <see cref="T:XHByte"/>.
        > Determines whether the source string is converted or not.
        >>*/
        public static bool TryParse(string src, out byte dst)
        {
            // Plain try overloads without NumberStyles go to XHValueParser, like the matching
            // Parse overloads.
            return XHValueParser.TryParse<byte>(src, out dst);
        }

        public static bool TryParse(string src, byte def, out byte dst)
        {
            return XHValueParser.TryParse(src, def, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, out byte dst)
        {
            // Try overloads with NumberStyles go to XHNumParser, like the matching Parse
            // overloads.
            return XHNumParser.TryParse<byte>(src, styles, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, byte def, out byte dst)
        {
            return XHNumParser.TryParse(src, styles, def, out dst);
        }

        public static bool TryParse(string src, IFormatProvider provider, out byte dst)
        {
            return XHValueParser.TryParse<byte>(src, provider, out dst);
        }

        public static bool TryParse(string src, IFormatProvider provider, byte def, out byte dst)
        {
            return XHValueParser.TryParse(src, provider, def, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles,
            IFormatProvider provider, out byte dst)
        {
            return XHNumParser.TryParse<byte>(src, styles, provider, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles,
            IFormatProvider provider, byte def, out byte dst)
        {
            return XHNumParser.TryParse(src, styles, provider, def, out dst);
        }

        public static bool TryParseInvariant(string src, out byte dst)
        {
            // Invariant try overloads use XHNumParser.TryParseInvariant, independent of the
            // current culture.
            return XHNumParser.TryParseInvariant<byte>(src, out dst);
        }

        public static bool TryParseInvariant(string src, byte def, out byte dst)
        {
            return XHNumParser.TryParseInvariant(src, def, out dst);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, out byte dst)
        {
            return XHNumParser.TryParseInvariant<byte>(src, styles, out dst);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles,
            byte def, out byte dst)
        {
            return XHNumParser.TryParseInvariant(src, styles, def, out dst);
        }

        public static bool TryParse(string src, out byte dst, out XHParseValueException e)
        {
            // From here on each try overload also returns the failure through an
            // XHParseValueException, routed to the same parser as its counterpart without it.
            return XHValueParser.TryParse(src, out dst, out e);
        }

        public static bool TryParse(string src, byte def, out byte dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, def, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles,
            out byte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles,
            byte def, out byte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, def, out dst, out e);
        }

        public static bool TryParse(string src, IFormatProvider provider,
            out byte dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, provider, out dst, out e);
        }

        public static bool TryParse(string src, IFormatProvider provider,
            byte def, out byte dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, provider, def, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles,
            IFormatProvider provider, out byte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, provider, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles,
            IFormatProvider provider, byte def, out byte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, provider, def, out dst, out e);
        }

        public static bool TryParseInvariant(string src,
            out byte dst, out XHParseValueException e)
        {
            // Invariant try overloads that report the failure also go to XHNumParser.
            return XHNumParser.TryParseInvariant(src, out dst, out e);
        }

        public static bool TryParseInvariant(string src, byte def,
            out byte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, def, out dst, out e);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles,
            out byte dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, styles, out dst, out e);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles,
            byte def, out byte dst, out XHParseValueException e)
        {
            // The last overload combines styles, default value and failure reporting in one call
            // to XHNumParser.TryParseInvariant.
            return XHNumParser.TryParseInvariant(src, styles, def, out dst, out e);
        }
    }
}
