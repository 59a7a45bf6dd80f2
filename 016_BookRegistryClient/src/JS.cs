/*
 * Thin wrappers over the Blazor JS runtime held by UOApplication, each printing the identifier to
 * the console before the call. The synchronous pair passes NoTimeout to the runtime, and the async
 * pair returns the runtime's ValueTask for the caller to await.
 */
using TELRENEX;
using CommonHelpers.WASM;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace BookRegistry.Client
{
   static class JS
   {
      public static void Invoke( string identifier, params object[] args )
      {
         // Logged in every build, unlike the DEBUG-only DebugConsole output.
         Console.WriteLine( $"CALLING: {identifier}" );

         UOApplication.BlazorJSRuntime.InvokeVoid( identifier, timeout: UOTimedThreadQueue.NoTimeout, args );
      }

      public static TResult Invoke<TResult>( string identifier, params object[] args )
      {
         Console.WriteLine( $"CALLING: {identifier}" );

         return UOApplication.BlazorJSRuntime.Invoke<TResult>( identifier, timeout: UOTimedThreadQueue.NoTimeout, args );
      }

      public static ValueTask Invoke_A( string identifier, params object[] args )
      {
         Console.WriteLine( $"CALLING: {identifier}" );

         return UOApplication.BlazorJSRuntime.InvokeVoidAsync( identifier, args );
      }

      public static ValueTask<TResult> Invoke_A<TResult>( string identifier, params object[] args )
      {
         Console.WriteLine( $"CALLING: {identifier}" );

         return UOApplication.BlazorJSRuntime.InvokeAsync<TResult>( identifier, args );
      }
   }
}
