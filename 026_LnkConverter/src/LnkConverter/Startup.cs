/*
 * Runs the console program. Main prepares the console: it sets the title, an optional output width
 * and the Unicode encodings, all steered by environment variables. It then calls Start, and a
 * finally block puts back the encodings and the title. Start initializes the helper library,
 * prints a header and runs Program.Run, then maps the outcome to an exit code and a completion
 * footer. The saved title and the restoreEncoding delegate carry what must be undone, so
 * restoration follows Start whatever the outcome.
 */
using System;
using System.Runtime.CompilerServices;

using CommonHelpers;

namespace LnkConverter
{
  internal static class Startup
  {
    //*************************************************************************

    private const CommonHelpersInitFlags CHInitializationBaseFlags = CommonHelpersInitFlags.Standard | CommonHelpersInitFlags.InteractsWithDesktop;
    /// <summary>
    /// Original console title; it stays null unless PrepareToStart replaced it, and then
    /// RestoreTitle does nothing.
    /// </summary>
    private static string _ConsoleTitleToRestore_;

    //*************************************************************************

    private static HConsole CON { get { return HConsole.StdConIO; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void PrepareToStart()
    {
      CON.UsePendingNewLine = true;
      CON.HandlesCancelEvent = true;
      // The console title can't be read off Windows, so it is kept (and restored) only there.
      if (HAssembly.IsEntryAssembly() && OperatingSystem.IsWindows())
      {
        _ConsoleTitleToRestore_ = Console.Title;
        Console.Title = HProgram.SimpleName + " — " + LnkConverter_Info.LTitle;
      }
      // Optional override of the normal output width; an unset variable or a value that fails
      // invariant integer parsing leaves the width unchanged.
      var outputNormalWidthStr = Environment.GetEnvironmentVariable("LnkConverter.OutputNormalWidth");
      if (outputNormalWidthStr != null)
      {
        int outputNormalWidth;
        // Parsed widths below 10 are raised to 10: "5" gives 10, while "120" stays 120.
        if (HInt32.TryParseInvariant(outputNormalWidthStr, out outputNormalWidth))
          CON.NormalWidth = Math.Max(outputNormalWidth, 10);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int Start(string[] args)
    {
      try
      {
        CommonHelpersLibrary.Initialize(CHInitializationBaseFlags | CommonHelpersInitFlags.InitConsole | CommonHelpersInitFlags.SystemAssemblyUsage | CommonHelpersInitFlags.FullFunctionalMode);
      }
      catch (Exception ex)
      {
        try
        {
          // When initialization fails, the error is printed with the debug flag passed to
          // ComposeChainedMessage, and Start returns the breakdown code without running the
          // program.
          CON.PrintError("=== {0} (\"{1}\"): ===\n\n{2}", HLocal.TEXT("INITIALIZATION ERROR", "ОШИБКА ИНИЦИАЛИЗАЦИИ"), HAssembly.GetCallingAssemblySimpleName(), HException.ComposeChainedMessage(ex, LnkConverter_Info.IsDebugConfiguration));
          return HProgram.BreakdownExitCode;
        }
        catch
        {
          throw;
        }
      }

      Program.PrintLogoInformationHeader();
      // Null marks a run stopped by an HAppExitException that is not a failure; the footer
      // receives true, false or null.
      bool? succeeded;
      try
      {
        Program.Run();
        succeeded = true;
      }
      catch (Exception ex)
      {
        succeeded = false;
        HAppExitException appExitEx;
        if ((appExitEx = ex as HAppExitException) != null)
        {
          if (appExitEx is HAppFailureException)
          {
            // An empty message prints nothing, but the exit code below is still set.
            if (ex.Message != "")
              CON.PrintError(!(appExitEx is AppFailureException), appExitEx.Message);
            // A failure exception without its own exit code falls back to FailureExitCode.
            HProgram.ExitCode = appExitEx.ExitCode ?? HProgram.FailureExitCode;
          }
          else
          {
            succeeded = null;
          }
        }
        else
        {
          // Any other exception runs Escape with its errors swallowed, so the original exception
          // is the one rethrown, with its stack intact.
          try {
            Program.Escape();
          } catch {
          }
          throw;
        }
        // Handled exit exceptions also reach Escape, after the exit code has been set.
        Program.Escape();
      }

      Program.PrintCompletionStatusFooter(succeeded);

      HProgram.PrepareToExit();
      CON.FlushPendingNewLine();

      // Returns HProgram.ExitCode as left by the failure branch or by anything that ran before
      // this point.
      return HProgram.ExitCode;
    }

    //*************************************************************************

    private static int Main(string[] args)
    {
      bool useUnicodeConsole = true;

      try
      {
        PrepareToStart();

        // Only the exact value "1" keeps the console's current encodings.
        if (Environment.GetEnvironmentVariable("LnkConverter.SuppressUnicodeOutput") == "1")
          useUnicodeConsole = false;
      }
      catch (Exception ex)
      {
        try
        {
          // If preparation fails, the exception is written with plain Console, any replaced title
          // is put back, and Main returns 1 without calling Start.
          Console.WriteLine(ex);
          RestoreTitle();
          return 1;
        }
        catch
        {
          throw;
        }
      }

      Action restoreEncoding = null;
      if (useUnicodeConsole)
      {
        // The current encodings are captured first so that a partial switch, or the end of the
        // run, can return to them.
        var inputEncoding = Console.InputEncoding;
        var outputEncoding = Console.OutputEncoding;

        try
        {
          // Off Windows the console's Unicode form is UTF-8.
          Console.OutputEncoding = OperatingSystem.IsWindows() ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8;
        }
        catch
        {
          useUnicodeConsole = false;
        }
        if (useUnicodeConsole)
        {
          try
          {
            Console.InputEncoding = OperatingSystem.IsWindows() ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8;
          }
          catch
          {
            useUnicodeConsole = false;
            // Input could not be switched, so output is put back too, leaving both encodings as
            // they were.
            Console.OutputEncoding = outputEncoding;
          }
        }
        if (useUnicodeConsole)
        {
          restoreEncoding = () =>
          {
            Console.InputEncoding = inputEncoding;
            Console.OutputEncoding = outputEncoding;
          };
          // Ctrl+C also restores the encodings, for the case where the process ends before the
          // finally block below runs.
          Console.CancelKeyPress += (sender, cancelEventArgs) => restoreEncoding();
        }
      }

      try
      {
        return Start(args);
      }
      finally
      {
        // Runs after every return or exception from Start.
        if (restoreEncoding != null)
          restoreEncoding();
        RestoreTitle();
      }
    }

    //*************************************************************************

    private static void RestoreTitle()
    {
      if (_ConsoleTitleToRestore_ != null)
        Console.Title = _ConsoleTitleToRestore_;
    }
  }

}
