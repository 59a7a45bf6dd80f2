/*
 * Entry point of the WebAssembly client. It registers an initializer that calls
 * App.RegisterAsbtractions, hands the arguments and packed layout to WasmProgram and runs its
 * startup. The remaining members forward language and build-configuration queries to WasmProgram.
 */
using BookRegistry.Client.DB;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.Components.Authorization;
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client
{
    public partial class Program
    {
        public static async Task Main(string[] args)
        {
            WasmProgram.ApplicationInitializer += () => { App.RegisterAsbtractions(); return true; };

            WasmProgram.AppArguments = args;
            WasmProgram.PackedLayout = Program.packedLayout;
            await WasmProgram.Main_A();
        }
        /// <summary>
        /// Sets the language that TryLoadConfiguration later parses.
        /// </summary>
        [HThreadStatic] public static void UseLanguage(string? language) => WasmProgram.Language = language;

        public static bool IsDebugConfiguration => WasmProgram.IsDebugConfiguration;
        public static bool IsReleaseConfiguration => WasmProgram.IsReleaseConfiguration;
        public static string? ConfigurationName => WasmProgram.ConfigurationName;
    }
}
