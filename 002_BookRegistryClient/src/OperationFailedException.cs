/*
 * Exception for failed client operations; each message is passed through HString.ConvertAsText
 * before it reaches the base Exception.
 */
using System;

using CommonHelpers.WASM;

namespace BookRegistry.Client
{
   public class OperationFailedException : Exception
   {
      public OperationFailedException()
      {
      }

      public OperationFailedException( string? message )
         : base( HString.ConvertAsText( message ))
      {
      }

      public OperationFailedException( string? message, Exception? innerException )
         : base( HString.ConvertAsText( message ), innerException )
      {
      }
   }
}
