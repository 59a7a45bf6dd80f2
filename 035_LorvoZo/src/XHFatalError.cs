using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace LorvoZo
{
  // Fatal error of the program (e.g. a failed source code assertion when exceptions are not used).
  // The report is always traced; the Flags decide whether it is shown, whether an exception is
  // raised and whether the whole process is terminated.
  public static class XHFatalError
  {
    private static volatile int _Flags_ = (int)XHFatalErrorFlags.Default;

    static XHFatalError()
    {
      LorvoZo_Core.Access();
    }

    internal static void Access()
    {
    }

    public static XHFatalErrorFlags Flags
    {
      get { return (XHFatalErrorFlags)_Flags_; }
      set { _Flags_ = (int)value; }
    }

    public static void RaiseEx( Assembly assembly, string cause, [XHOptional] string message,
        [XHOptional] Exception error, [XHOptional] StackTrace innerCauseStackTrace,
        [XHOptional] StackTrace outerCauseStackTrace )
    {
      XHArgChecking.VerifyNotNulls( assembly, cause );

      var flags = Flags;
      var report = ComposeReport( assembly, cause, message, error, innerCauseStackTrace, outerCauseStackTrace );

      XHTrace.Tracer.PrintError( report );

      if( ( flags & XHFatalErrorFlags.ShowReport ) != 0 )
        ShowReport( cause, report );

      // Under a debugger the exception is not raised when AvoidRaiseOnUnhandledExceptionUnderDebugger is set.
      if( ( flags & XHFatalErrorFlags.RaiseOnUnhandledException ) != 0 &&
          !( ( flags & XHFatalErrorFlags.AvoidRaiseOnUnhandledExceptionUnderDebugger ) != 0 && Debugger.IsAttached ) )
      {
        if( ( flags & XHFatalErrorFlags.UseFatalErrorException ) != 0 || error == null )
          throw new XHFatalErrorException( report );

        ExceptionDispatchInfo.Capture( error ).Throw();
      }

      if( ( flags & XHFatalErrorFlags.TerminateEntireProcess ) != 0 )
      {
        XHProgram.PrepareToExit( XHProgram.BreakdownExitCode );
        Win32.TerminateProcess( Win32.GetCurrentProcess(), unchecked( (uint)XHProgram.BreakdownExitCode ) );
      }
    }

    private static string ComposeReport( Assembly assembly, string cause, string message, Exception error,
        StackTrace innerCauseStackTrace, StackTrace outerCauseStackTrace )
    {
      var sb = new StringBuilder();

      sb.AppendLine( cause );
      sb.AppendFormat( "Module: {0}", assembly.GetName().Name ).AppendLine();
      if( message != null )
        sb.AppendFormat( "Message: {0}", message ).AppendLine();
      if( error != null )
        sb.AppendFormat( "Error: {0}", XHException.ComposeChainedMessage( error ) ).AppendLine();
      if( innerCauseStackTrace != null )
        sb.AppendLine( "Stack trace:" ).Append( innerCauseStackTrace.ToString() );
      if( outerCauseStackTrace != null )
        sb.AppendLine( "Stack trace of the caller in the main thread:" ).Append( outerCauseStackTrace.ToString() );

      return sb.ToString().TrimEnd();
    }

    // A program on the desktop gets a message box; any other writes the report to the error stream.
    private static void ShowReport( string cause, string report )
    {
      if( XHProgram.InteractsWithDesktopSpecification == true )
        Win32.MessageBox( IntPtr.Zero, report, cause, Win32.MB_OK | Win32.MB_ICONERROR | Win32.MB_SYSTEMMODAL );
      else
        Console.Error.WriteLine( report );
    }
  } // XHFatalError class
}
