/*
 * Entry point. PrepareToStart initializes the helper library and, for the Development or
 * DebugExpose environment, marks the program as interacting with the desktop. If that fails, the
 * exception is printed and Main returns 1. Otherwise Main switches the console to UTF-16 on
 * Windows only, runs the web host through Start, and restores the earlier encodings when Start
 * returns or throws, or when Ctrl+C is pressed. Start prints a header, blocks while the host runs,
 * then prints a footer and returns the success code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using DebugCodes;
using CommonHelpers;

using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace MyFlat {
    internal class ProgramStart {
        private static HConsole CON => HConsole.StdConIO;

        private static int Main(string[] args) {
            try {
                PrepareToStart();
            }
            catch(Exception e) {
                Console.WriteLine(e.ToString());
                return 1;
            }
            Boolean encodingEstablished = OperatingSystem.IsWindows(); // elsewhere the console stays UTF-8: Encoding.Unicode there would write UTF-16 bytes
            // Stays null unless both encodings were switched, so the finally block restores
            // nothing in that case.
            Action restoreEncoding = null;
            Encoding inputEncoding = Console.InputEncoding;
            Encoding outputEncoding = Console.OutputEncoding;
            if(encodingEstablished) try {
                Console.OutputEncoding = Encoding.Unicode;
            }
            catch {
                encodingEstablished = false;
            }
            if(encodingEstablished) {
                try {
                    Console.InputEncoding = Encoding.Unicode;
                }
                catch {
                    // If switching the input encoding fails, the output encoding is set back at
                    // once so the console is not left half converted.
                    encodingEstablished = false;
                    Console.OutputEncoding = outputEncoding;
                }
            }
            if(encodingEstablished) {
                restoreEncoding = delegate {
                    Console.InputEncoding = inputEncoding;
                    Console.OutputEncoding = outputEncoding;
                };
                // Ctrl+C also restores the encodings; a second restore in finally just sets the
                // same saved values again.
                Console.CancelKeyPress += (
                    (sender,cancelEventArgs)=>restoreEncoding()
                );
            }
            try {
                return Start(args);
            }
            finally {
                restoreEncoding?.Invoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PrepareToStart() {
            CommonHelpersLibrary.Initialize(
                CommonHelpers.CommonHelpersInitFlags.Standard
            );
            String envName = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT");
            if(HString.Equals(envName, "Development", true) || HString.Equals(envName, "DebugExpose", true)){
                HProgram.SpecifyInteractsWithDesktop();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Int32 Start(String[] args) {
            CON.UsePendingNewLine = true;
            BaseModuleInit.Initialize();
            CON.PrintHeader("MyFlat app. Web-service (MVC_Razor+TS+ADO+TSQL) | {0}:", "© John Q.Sample, 2020");
            CON.PrintOperation("The server is starting");
            try {
                // Run blocks until the host shuts down; an exception is rethrown and skips the
                // footer, so the footer prints only after a normal stop.
                CreateHostBuilder(args).Build().Run();
            }
            catch(Exception) {
                throw;
            }
            CON.PrintFooter("MyFlat app. Web-service is off.");
            return HProgram.SuccessfulExitCode;
        }

        /// <summary>
        /// The default host builder loads the configuration that Startup receives and hands it
        /// ConfigureServices and Configure.
        /// </summary>
        private static IHostBuilder CreateHostBuilder(String[] args) {
            return Host.CreateDefaultBuilder(HArgChecking.NN(args)).ConfigureWebHostDefaults(
                delegate (IWebHostBuilder webBuilder) {
                    webBuilder.UseStartup<Startup>();
                }
            );
        }

    }
}
