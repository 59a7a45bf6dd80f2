/*
 * Static gatekeeper over ForeOperation's shared static state. It reports whether an operation text
 * is set, cancels operations, and polls every 500 ms until the operation clears. WaitOperation_A
 * gives up with false while an open operation is active. ESC_WaitOperation_A instead deactivates
 * any open operation and keeps polling under a 10-second timed callback. ESC_WaitInterception maps
 * a level to no check, a wait or a consistency report, and skips all of these during a reset.
 */
using TELRENEX;
using CommonHelpers.WASM;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

#pragma warning disable IDE0060 // Remove unused parameter
namespace BookRegistry.Client
{
   static class Exclusive
   {
      #region - Activation

      /// <summary>
      /// An operation counts as present whenever its text is set, regardless of IsOpen or IsActive.
      /// </summary>
      public static bool HasOperation => ForeOperation.OperationText != null;

      /// <summary>
      /// Level 0 always yields false; other levels also need the text set and no reset in progress.
      /// </summary>
      public static bool HasOperationAt( int level ) => level != 0 && !ForeOperation.IsInReset && HasOperation;

      public static void SetCancellation( CancellationTokenSource source ) => ESCRetVoid.Invoke( () => source.Cancel() );

      public static bool WasAbandonedOrCancelled { get; private set; }

      /// <summary>
      /// Sets the abandoned flag, which no code here clears, then deactivates an open operation;
      /// the delegate returns true.
      /// </summary>
      public static bool CancelOperation()
         => ESCRetVal.Invoke( () =>
            {
               WasAbandonedOrCancelled = true;
               ForeOperation.Deactivate();
               return true;
            } );

      public static bool HasExplicitLock { get; private set; } = false;
      #endregion

      #region - Waiting

      #region - Application-level Operations

      /// <summary>
      /// For example, an open, inactive operation with its text set is deactivated on the first
      /// pass. The loop then waits 500 ms, and the second pass sees null text and returns true.
      /// </summary>
      public static async Task<bool> WaitOperation_A()
      {
         return await ESCRetVal.InvokeAsync
            ( async () =>
              {
                 while ( true )
                 {
                    // During a reset the wait ends at once with true; an open, active operation at
                    // that point is reported as a bug.
                    if ( ForeOperation.IsInReset )
                    {
                       ForeOperation.VerifyAccess();

                       if ( ForeOperation.IsOpen )
                       {
                          if ( !ForeOperation.IsActive )
                          {
                             // it is suffient to signal ForeOperation.Deactivate()
                          }
                          else
                             UtilX.HandlePossibleBugProgrammingError( 3174 );
                       }

                       break;
                    }

                    if ( ForeOperation.OperationText == null )
                    {
                       break;
                    }

                    if ( ForeOperation.IsOpen )
                    {
                       // An active operation is not interrupted; the caller gets false
                       // immediately, without waiting.
                       if ( ForeOperation.IsActive )
                          return false;
                       else
                          ForeOperation.Deactivate();
                    }
                    else
                       UtilX.HandlePossibleBugProgrammingError( 3191 );


                    await Task.Delay( 500 );
                 }

                 return true;
              } );
      }

      public static async Task ESC_WaitOperation_A()
      {
         // A 10-second timed callback with an empty body is armed before polling and disabled
         // afterward, both through ESCRetVoid.
         ESCRetVoid.Invoke( () => UOTimedFutureCallback.ToSet( 10_000 ).With( () => { } ) );
         {
            await ESCRetVal.InvokeAsync
               ( async () =>
                 {
                    while ( true )
                    {
                       if ( ForeOperation.IsInReset )
                       {
                          ForeOperation.VerifyAccess();

                          if ( ForeOperation.IsOpen )
                          {
                             if ( !ForeOperation.IsActive )
                             {
                                // it is suffient to signal ForeOperation.Deactivate()
                             }
                             else
                                UtilX.HandlePossibleBugProgrammingError( 3174 );
                          }

                          break;
                       }

                       if ( ForeOperation.OperationText == null )
                       {
                          break;
                       }

                       // Unlike WaitOperation_A, this also deactivates an active operation, so the
                       // wait never returns early.
                       if ( ForeOperation.IsOpen )
                       {
                          ForeOperation.Deactivate();
                       }
                       else
                          UtilX.HandlePossibleBugProgrammingError( 3191 );


                       await Task.Delay( 500 );
                    }
                 } );
         }
         ESCRetVoid.Invoke( () => UOTimedFutureCallback.Disable() );
      }
      #endregion

      #region - Reset/Nullification

      /// <summary>
      /// The compiler fills in the caller's member name, which must not be null; the type is
      /// reduced to its assembly-qualified name for the report.
      /// </summary>
      public static Task ESC_WaitInterception( int level, Type methodType, [CallerMemberName, HRequired]string? methodNameOrSignature = null )
      {
         methodNameOrSignature.RequiresNotNull();

         return ESC_WaitInterception( level, methodType.AssemblyQualifiedName!, methodNameOrSignature );
      }

      public static Task ESC_WaitInterception( int level, string methodTypeName, [CallerMemberName, HRequired]string? methodNameOrSignature = null )
      {
         methodNameOrSignature.RequiresNotNull();

         // No level is checked while a reset is in progress.
         if ( ForeOperation.IsInReset )
            return Task.CompletedTask;

         // Level 0 does nothing, level 1 waits for the operation to clear, and level 2 reports if
         // an operation text is still set; any other level is reported as a programming error.
         switch ( level )
         {
            case 0:
               break;

            case 1:
               return ESC_WaitOperation_A();

            case 2:
               if ( HasOperation )
                  UtilX.HandlePossibleBugProgrammingError( 3193, $"{MethodBase.GetCurrentMethod()!.Name}\n{methodTypeName} . {methodNameOrSignature}" );
               break;

            default:
               UtilX.HandlePossibleBugProgrammingError( 3194 );
               break;
         }

         return Task.CompletedTask;
      }

      /// <summary>
      /// Same level mapping as above, reporting the method's name instead of a type and member.
      /// </summary>
      public static Task ESC_WaitInterception( int level, MethodBase method )
      {
         if ( ForeOperation.IsInReset )
            return Task.CompletedTask;

         switch ( level )
         {
            case 0:
               break;

            case 1:
               return ESC_WaitOperation_A();

            case 2:
               if ( HasOperation )
                  UtilX.HandlePossibleBugProgrammingError( 3196, $"{MethodBase.GetCurrentMethod()!.Name}\n{method.Name}" );
               break;

            default:
               UtilX.HandlePossibleBugProgrammingError( 3197 );
               break;
         }

         return Task.CompletedTask;
      }
      #endregion
      #endregion
   }
}
