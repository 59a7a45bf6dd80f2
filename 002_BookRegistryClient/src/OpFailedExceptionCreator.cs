/*
 * Builds OperationFailedException from a format string or from another exception's message. Do
 * runs an action and rethrows anything it throws as such an exception.
 */
using System;

using CommonHelpers.WASM;

namespace BookRegistry.Client
{
   public static class OpFailedExceptionCreator
   {
      public static OperationFailedException Create( string messageFmt, params object?[] parameters )
      {
         return new OperationFailedException( string.Format( messageFmt, parameters ));
      }

      public static OperationFailedException Create( Exception error )
      {
         return new OperationFailedException( HException.GetErrorMessage( error ));
      }

      public static void Do( Action action )
      {
         try
         {
            action();
         }
         catch( Exception e )
         {
            throw Create( e );
         }
      }
   }
}
