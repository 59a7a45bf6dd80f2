using CommonHelpers.WASM;

namespace BookRegistry.Client
{
   /// <summary>
   /// Fire-and-forget calls by method name. Overloads without a delay use a 2-second timeout; the
   /// delayed overloads use the delay as both the wait and the timeout.
   /// </summary>
   internal static class BackwardDeferred
   {
      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( string wasmMethodName ) => Deref.MethodWA( wasmMethodName, timeoutMilliseconds: 2_000 ).RunWithoutAwaiting();

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( string wasmMethodName, object arg ) => Deref.MethodWA( wasmMethodName, arg, timeoutMilliseconds: 2_000 ).RunWithoutAwaiting();

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( string wasmMethodName, object arg_1, object arg_2 ) => Deref.MethodWA( wasmMethodName, arg_1, arg_2, timeoutMilliseconds: 2_000 ).RunWithoutAwaiting();

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( string wasmMethodName, object arg_1, object arg_2, object arg_3 )
      {
         Deref.MethodWA( wasmMethodName, arg_1, arg_2, arg_3, timeoutMilliseconds: 2_000 ).RunWithoutAwaiting();
      }

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4 )
      {
         Deref.MethodWA( wasmMethodName, arg_1, arg_2, arg_3, arg_4, timeoutMilliseconds: 2_000 ).RunWithoutAwaiting();
      }

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4, object arg_5 )
      {
         Deref.MethodWA( wasmMethodName, arg_1, arg_2, arg_3, arg_4, arg_5, timeoutMilliseconds: 2_000 ).RunWithoutAwaiting();
      }


      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( int milliseconds, string wasmMethodName ) => Deref.MethodWA( wasmMethodName, timeoutMilliseconds: milliseconds, milliseconds: milliseconds ).RunWithoutAwaiting();

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( int milliseconds, string wasmMethodName, object arg ) => Deref.MethodWA( wasmMethodName, arg, timeoutMilliseconds: milliseconds, milliseconds: milliseconds ).RunWithoutAwaiting();

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( int milliseconds, string wasmMethodName, object arg_1, object arg_2 )
      {
         Deref.MethodWA( wasmMethodName, arg_1, arg_2, timeoutMilliseconds: milliseconds, milliseconds: milliseconds ).RunWithoutAwaiting();
      }

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3 )
      {
         Deref.MethodWA( wasmMethodName, arg_1, arg_2, arg_3, timeoutMilliseconds: milliseconds, milliseconds: milliseconds ).RunWithoutAwaiting();
      }

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4 )
      {
         Deref.MethodWA( wasmMethodName, arg_1, arg_2, arg_3, arg_4, timeoutMilliseconds: milliseconds, milliseconds: milliseconds ).RunWithoutAwaiting();
      }

      /// <summary>Invokes the WASM method asynchronously without waiting for it to finish.</summary>
      public static void Invoke( int milliseconds, string wasmMethodName, object arg_1, object arg_2, object arg_3, object arg_4, object arg_5 )
      {
         Deref.MethodWA( wasmMethodName, arg_1, arg_2, arg_3, arg_4, arg_5, timeoutMilliseconds: milliseconds, milliseconds: milliseconds ).RunWithoutAwaiting();
      }
   }
}
