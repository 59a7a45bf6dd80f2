/*
 * Entry point of the web service: it reads the hosting environment, initializes the helper
 * library, switches the Windows console to UTF-16 and restores the original encodings on exit or
 * Ctrl+C, then builds and runs the ASP.NET Core host. If PrepareToStart throws, the exception is
 * written with plain Console and Main returns 1 without starting the host.
 */
using System;
using System.Runtime.CompilerServices;

using CommonHelpers;

using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;

namespace BookRegistry.Server
{
internal static class ProgramStart
{
	private static HConsole CON => HConsole.StdConIO;

	private static int Main(string[] args)
	{
		try {
			PrepareToStart();
		} catch (Exception exc) {
			Console.WriteLine(exc.ToString());
			return 1;
		}

		var encodingEstablished = OperatingSystem.IsWindows(); // elsewhere the console stays UTF-8: Encoding.Unicode there would write UTF-16 bytes
		Action? restoreEncoding = null;
		var origInputEncoding = Console.InputEncoding;
		var origOutputEncoding = Console.OutputEncoding;
		// Output is switched before input; if input then fails, output is put back so both
		// encodings stay unchanged together.
		if(encodingEstablished) try {
			Console.OutputEncoding = System.Text.Encoding.Unicode;
		} catch {
			encodingEstablished = false;
		}
		if(encodingEstablished) {
			try {
				Console.InputEncoding = System.Text.Encoding.Unicode;
			} catch {
				encodingEstablished = false;
				Console.OutputEncoding = origOutputEncoding;
			}
		}
		if(encodingEstablished) {
			restoreEncoding = () => {
				Console.InputEncoding = origInputEncoding;
				Console.OutputEncoding = origOutputEncoding;
			};
			// A Ctrl+C that ends the process skips the finally below, so restoring is also hooked
			// here.
			Console.CancelKeyPress += (object? sender, ConsoleCancelEventArgs cancelEventArgs) => restoreEncoding();
		}

		try {
			return Start(args);
		} finally {
			// restoreEncoding stays null when the encodings were never changed.
			restoreEncoding?.Invoke();
		}
	}
	public static string EnvironmentName { get; private set; } = "";
	public static bool IsDevelopmentEnvironment { get; private set; }

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void PrepareToStart()
	{
		// An unset or empty variable becomes "Production", and this value is captured before the
		// variable is overwritten at the end of this method.
		EnvironmentName = HString.SubstNullOrEmpty(Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT"), "Production");
		IsDevelopmentEnvironment = HString.Equals(EnvironmentName, "Development", true);
		CommonHelpersLibrary.Initialize(
			  CommonHelpersInitFlags.InitConsole
			| CommonHelpersInitFlags.InitRandom
		);

		// Read again here, so "DebugExpose" (any casing) also marks the program as
		// desktop-interactive.
		var aspEnv = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT"); // Normally: "Development", "Staging", "Production"
		if( HString.Equals(aspEnv, "Development", true)
		 || HString.Equals(aspEnv, "DebugExpose", true) 
		) {
			HProgram.SpecifyInteractsWithDesktop();
		}

		//
		// Either VSCODE debugger can't set it or has a bug 
		// that the environment var is unset by an external debugger. No matter what,
		// we prepare for any possibility.
		//
		Environment.SetEnvironmentVariable("ASPNETCORE_ENVIRONMENT", "Development");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static int Start(string[] args)
	{
	    CON.UsePendingNewLine = true;
        CON.PrintHeader("BookRegistry app. Web-service (Blazor_WASM+TS+ADO+TSQL) | {0}:", "© Example Author, 2020");
		CON.PrintOperation("The server is starting");

		IHost host;
		try {
			host = CreateHostBuilder(args).Build();
		} catch(Exception) {
			throw;
		}
		// Run blocks until the host shuts down; only then are the footer and exit code produced.
		host.Run();

        CON.PrintFooter("BookRegistry.Server Web-service is off.");
		return HProgram.SuccessfulExitCode;
	}

	/// <summary>
	/// The Startup class supplies service registration and the request pipeline.
	/// </summary>
	private static IHostBuilder CreateHostBuilder(string[] args) => Host.CreateDefaultBuilder(args)
		.ConfigureWebHostDefaults(webBuilder => { webBuilder.UseStartup<Startup>();} );
}
} // end of ns BookRegistry
