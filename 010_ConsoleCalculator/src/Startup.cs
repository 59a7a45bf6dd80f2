/*
 * Hosts the entry point. Main sets the invariant culture, initializes the helper library and
 * console in PrepareToStart, switches the Windows console to UTF-16, then runs Program.Run through
 * Start. Start turns exit exceptions into messages and an exit code, and the finally block in Main
 * restores the saved encodings and window title whatever Start does.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Threading;

using CommonHelpers;

namespace ConsoleCalculator {

public static class Startup {

	private static HConsole CON => HConsole.StdConIO;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static void PrepareToStart() {
		CommonHelpersLibrary.Initialize(CommonHelpersInitFlags.STANDARD_SETTINGS | CommonHelpersInitFlags.LOAD_CONSOLE);

		CON.HandlesCancelEvent = true;
		CON.UsePendingNewLine = true;

		if(HAssembly.IsEntryAssembly()) {
			if(HOperatingSystem.IsWindows) {
				_ConsoleTitleToRestore_ = Console.Title;
			}

			Console.Title = string.Format("{0} {1} {2}", HProgram.SimpleName, '—', "based on CommonHelpers library (DotNetHelpers)");
		}

		// Only the value "1" mutes; a missing setting leaves sound on.
		HSound.IsMute = (ConfigurationManager.AppSettings["Mute"] == "1");
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static int Start(string[] args) {
		try {
			Program.Run();
		}
		catch(HAppExitException e) {
			if(e is HAppFailureException hae) {
				// Unexpected arguments are shown as a plain message and leave the exit code
				// untouched.
				if(hae.AssociatedData == AppExitFailureExceptionMarkers.UnexpectedArguments) {
					CON.PrintExpressive(hae.Message);
				}
				else {
					CON.ReportError(hae);
					// Falls back to the library's failure code when the exception carries none.
					HProgram.ExitCode = e.ExitCode ?? HProgram.FailureExitCode;
				}
			}

			CON.PerformExitionDialog(true);
		}

		CON.PrintOperation(true, "Exiting the program");
		CON.FlushPendingNewLine();

		return HProgram.PrepareToExit();
	}


	private static int Main(string[] args) {
		Thread.CurrentThread.CurrentCulture =
		Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;

		try {
			PrepareToStart();
		}
		catch(Exception e) {
			// If initialization fails, the program prints the exception and exits with 1 without
			// running the calculator.
			try {
				Console.WriteLine(e);
				RestoreTitle();
				return 1;
			}
			catch { throw; }
		}


		bool resetEncoding = OperatingSystem.IsWindows();	// elsewhere the terminal stays UTF-8: UTF-16 there garbles output and keys
		Action restoreEncoding = null;
		if(resetEncoding) {
			Encoding inputEncoding = Console.InputEncoding,
					 outputEncoding = Console.OutputEncoding;

			try {
				Console.OutputEncoding = System.Text.Encoding.Unicode;	// UTF-16
			}
			catch {
				resetEncoding = false;
			}

			if(resetEncoding) {
				try {
					Console.InputEncoding = System.Text.Encoding.Unicode;	// UTF-16
				} catch {
					// Output was already switched, so it is put back to leave both encodings as
					// they were.
					resetEncoding = false;
					Console.OutputEncoding = outputEncoding;
				}
			}

			if(resetEncoding) {
				restoreEncoding = () => {
					Console.InputEncoding = inputEncoding;
					Console.OutputEncoding = outputEncoding;
				};

				// Restores the saved encodings if the process is interrupted by the cancel key.
				Console.CancelKeyPress += (object sender, ConsoleCancelEventArgs cancelEventArgs) => restoreEncoding();
			}
		}

		Console.TreatControlCAsInput = true;

		int exitCode;

		try {
			exitCode = Start(args);
		}
		finally {
			restoreEncoding?.Invoke();
			RestoreTitle();
		}

		return exitCode;
	}


	private static void RestoreTitle() {
		// The title is saved only on Windows for the entry assembly; otherwise it stays as set.
		if(_ConsoleTitleToRestore_ is not null) Console.Title = _ConsoleTitleToRestore_;
	}

	private static string _ConsoleTitleToRestore_;

} // end of static class Startup

} // end of namespace ConsoleCalculator
