/*
 * Base for property classes whose getters route values through Get or Value.
 * ReturnIgnoreRefChecking turns a static flag on for the length of a body and then restores its
 * prior value.
 */
using CommonHelpers.WASM;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BookRegistry.Client
{
   public class PropertyNNBase
   {
      /// <summary>
      /// Because the field is static, every instance and derived class shares it.
      /// </summary>
      static bool __IgnoreRefChecking;

      #region - Support

      [HStrictResult]
      [HOptionalResult]
      protected T? Get<T>( T? value, [CallerMemberName]string? propertyName = null ) where T : class
      {
         System.Diagnostics.Debug.Assert( propertyName != null );

         if ( __IgnoreRefChecking )
            return value;

         // At run time both branches return value as given, including null; the flag alters no
         // result here.
         return value!;
      }

      [HStrictResult]
      protected T Value<T>( T? nullableValue, [CallerMemberName]string? propertyName = null ) where T : struct
      {
         System.Diagnostics.Debug.Assert( propertyName != null );

         // Reading .Value on a null Nullable<T> throws InvalidOperationException, so a missing
         // value surfaces at the getter.
         return nullableValue!.Value;
      }
      #endregion

      #region - Null-check Flags

      [HStrictResult]
      public static R ReturnIgnoreRefChecking<R>( Func<R> body )
      {
         // The prior value is saved and restored rather than set to false, so nested calls stay
         // correct: an inner call restores true for its outer one.
         bool ignoreRefChecking = __IgnoreRefChecking;
         R returnValue;

         __IgnoreRefChecking = true;
         {
            returnValue = body();
         }
         __IgnoreRefChecking = ignoreRefChecking;

         return returnValue;
      }

      /// <summary>Always return in a new body delegate instance</summary>
      [HStrictResult]
      public async static Task<R> ReturnIgnoreRefChecking_A<R>( Func<Task<R>> bodyA )
      {
         // The task is awaited before the prior flag is restored.
         bool ignoreRefChecking = __IgnoreRefChecking;
         R returnValue;

         __IgnoreRefChecking = true;
         {
            var task = bodyA();

            returnValue = await task;
         }
         __IgnoreRefChecking = ignoreRefChecking;

         return returnValue;
      }
      #endregion
   }
}
