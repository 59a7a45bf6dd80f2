// MyFlat's controller base (the Do…/Attempt_A/CON members that MvcControllerBase,
// GeneralApiResponseController and HomeController call): taken from BookRegistry.Server's
// XControllerBase (003_BookRegistryServer/src/XControllerBase.cs), over Controller (the MVC views
// need View/ViewData), with only the members MyFlat calls; MSG and QueryContext are MyFlat's.
using System;
using System.Runtime.CompilerServices;

using System.Threading;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;
using static CommonHelpers.HException;
using static CommonHelpers.HArgChecking;
using CommonHelpers;

namespace MyFlat
{
    /*<TXControllerBase>*/
    public abstract class XControllerBase : Controller
    {
        //=[Attempt]===================================
        [HAsyncStatic] protected static async Task<Exception?> Attempt_A( Func<Task> bodyA )
        {
            // Requires an action already opened by one of the Do… wrappers on the same async flow.
            // Outside one, this throws InvalidOperationException before the body runs.
            // ReportException below also needs that active action to name the controller in the
            // log.
            VerifyActive();

            try
            {
                await bodyA().ConfigureAwait(false);
                // Null means the body succeeded, so the caller tests the returned value instead of
                // catching an exception.
                return null;
            }
            catch(Exception e)
            {
                // The failure is logged and handed back rather than rethrown. The surrounding Do…
                // body therefore goes on, and that wrapper's own catch never sees the exception.
                ReportException(e);
                return e;
            }
        }

        //<<<<<< DoInner_A >>>>>>
        #region DoInner_A

      #pragma warning disable CS8602, CS8603, CS8604, CS8625

        //
        //-----------------------
        // • Auto 
        //-----------------------
        [HAsyncStatic] protected Task<object?> DoAuto_A<T>( /*<I></R></I>*/ string  methodNameOrSignature, /*<T></R></T>*/ Func<string,T>  errorResponseCreator, Func<Task<T>>  bodyA ) where T : class => DoAuto_A( errorResponseCreator, bodyA, methodNameOrSignature );

        /// <summary>
        /// The method name comes from CallerMemberName, so an action named Index that calls this
        /// without the name argument gets "Index". The result is typed object? because one action
        /// can return either the body's T or the error object built by the creator.
        /// </summary>
        [HAsyncStatic] protected async Task<object?> DoAuto_A<T>( /*<T></R></T>*/ Func<string,T>  errorResponseCreator, Func<Task<T>>  bodyA, [CallerMemberName][HRequired] /*<I></R></I>*/ string? methodNameOrSignature = null ) where T : class
        {
            // BeginDo runs before the try. If it throws, for example on a nested Do… call, the
            // finally with EndDo is not reached, so an outer action's state is left as it was.
            BeginDo( methodNameOrSignature );

            try
            {
              #pragma warning disable CS8628
                return await bodyA().ConfigureAwait(false);
              #pragma warning restore CS8628
            }
            catch(Exception e)
            {
                // The catch runs before the finally, so the action info is still set here and
                // ReportException can read the controller and method names.
                ReportException(e);
                // The creator receives the user-facing text that MSG.ServerError builds from the
                // exception. If the creator itself throws, that exception leaves this method after
                // the finally has run.
                T? response = errorResponseCreator( MSG.ServerError(e) );

                // A null from the creator becomes a fresh HUnsuccessException, so the failure path
                // never returns null.
                if( response is null )
                    throw ErrorResponseCreatorReturnedNull_Error;

                return response;
            }
            finally
            {
                // EndDo clears the action info, resets QueryContext and flushes the pending
                // console line. This happens whether the body returned, failed or the creator
                // threw.
                EndDo();
            }
        }

        //
        //-----------------------
        // • Dynamic 
        //-----------------------
        //+++++++++++++
        [HAsyncStatic] protected Task<object?> DoDynamic_A<T>( /*<I></R></I>*/ string methodNameOrSignature, /*<T></R></T>*/ Func<string,T>  errorResponseCreator, Func<Task<object?>>  bodyA ) where T : class => DoDynamic_A( errorResponseCreator, bodyA, methodNameOrSignature );

        [HAsyncStatic] protected async Task<object?> DoDynamic_A<T>( /*<T></R></T>*/ Func<string,T>  errorResponseCreator, Func<Task<object?>>  bodyA, [CallerMemberName][HRequired] /*<I></R></I>*/ string? methodNameOrSignature = null ) where T : class
        {
            // These four lines repeat BeginDo's steps in the same order. The finally below differs
            // from EndDo because it does not call QueryContext.Reset.
            VerifyNotActive();
            OnPrepareContext();
            _AsyncLocalInfo_.Value = new CurrentInfo( GetType(), NN(methodNameOrSignature) );
            PrintInMethod();

            try
            {
              #pragma warning disable CS8628
                // Whatever object the body returns, including null, is passed through unchanged.
                return await bodyA().ConfigureAwait(false);
              #pragma warning restore CS8628
            }
            catch(Exception e)
            {
                ReportException(e);
                T? response = errorResponseCreator( MSG.ServerError(e) );

                if( response is null )
                    throw ErrorResponseCreatorReturnedNull_Error;

                return response;
            }
            finally
            {
                // Clearing the info ends the action on this flow. Attempt_A, or anything else that
                // reads ActionContext later on this flow, now throws InvalidOperationException.
                _AsyncLocalInfo_.Value = null;
                CON.FlushPendingNewLine();
            }
        }

        //
        //------------------------
        // • Explicit 
        //------------------------
        [HAsyncStatic] protected Task<ActionResult> DoExplicit_A( /*<I></R></I>*/ string methodNameOrSignature, /*<T></R></T>*/ Func<Task<ActionResult>>  bodyA ) => DoExplicit_A( bodyA, methodNameOrSignature );

        [HAsyncStatic] protected async Task<ActionResult> DoExplicit_A( /*<T></R></T>*/ Func<Task<ActionResult>>  bodyA, [CallerMemberName][HRequired] /*<I></R></I>*/ string? methodNameOrSignature = null )
        {
            // Same state handling as DoAuto_A. What differs is only what a failure returns.
            BeginDo( methodNameOrSignature );

            try
            {
                return await bodyA().ConfigureAwait(false);
            }
            catch(Exception e)
            {
                ReportException(e);
                // With no error response creator, a failure becomes a bare status 500 result. The
                // exception text goes only to the trace and console output.
                return new StatusCodeResult(500); //InternalServerError
            }
            finally
            {
                EndDo();
            }
        }

        //+++++++++++++++
        [HAsyncStatic] protected Task<ActionResult<T>> DoExplicit_A<T>( /*<I></R></I>*/ string methodNameOrSignature, /*<T></R></T>*/ Func<string,T> errorResponseCreator, Func<Task<ActionResult<T>>>  bodyA ) where T : class => DoExplicit_A( errorResponseCreator, bodyA, methodNameOrSignature );

        [HAsyncStatic] protected async Task<ActionResult<T>> DoExplicit_A<T>( /*<T></R></T>*/ Func<string,T> errorResponseCreator, Func<Task<ActionResult<T>>>  bodyA, [CallerMemberName][HRequired] /*<I></R></I>*/ string? methodNameOrSignature = null ) where T : class
        {
            // Same opening as DoDynamic_A: no nested action, then the context hook, the action
            // info and the log line.
            VerifyNotActive();
            OnPrepareContext();
            _AsyncLocalInfo_.Value = new CurrentInfo( GetType(), NN(methodNameOrSignature) );
            PrintInMethod();

            try
            {
                return await bodyA().ConfigureAwait(false);
            }
            catch( Exception e )
            {
                ReportException( e );
                T? response = errorResponseCreator( MSG.ServerError(e) );

                if( response is null )
                    throw ErrorResponseCreatorReturnedNull_Error;
              #pragma warning disable CS8619, CS8620
                // The error object of type T converts implicitly to ActionResult<T>, so it is sent
                // as the action's value.
                return response;
              #pragma warning restore CS8619, CS8620
            }
            finally
            {
                // As in DoDynamic_A, only the info is cleared and the console flushed;
                // QueryContext is not reset here.
                _AsyncLocalInfo_.Value = null;
                CON.FlushPendingNewLine();
            }
        }

        #endregion

        //
        //----------------------------------
        // • Exception handling + logging 
        //----------------------------------
        protected static HConsole CON => HConsole.StdConIO;

        //<<<<<< DoInner >>>>>>
        #region DoInner 

        //
        //-----------------------
        // • Auto 
        //-----------------------
        [HAsyncStatic] protected object? DoAuto<T>( /*<I></R></I>*/ string methodNameOrSignature, /*<T></R></T>*/ Func<string,T>  errorResponseCreator, Func<T>  body ) where T : class => DoAuto( errorResponseCreator, body, methodNameOrSignature );

        /// <summary>
        /// Synchronous twin of DoAuto_A. The body runs to completion inside the try, so the finally
        /// runs as soon as it returns or throws.
        /// </summary>
        [HAsyncStatic] protected object? DoAuto<T>( /*<T></R></T>*/ Func<string,T>  errorResponseCreator, Func<T>  body, [CallerMemberName][HRequired] /*<I></R></I>*/ string? methodNameOrSignature = null ) where T : class
        {
            BeginDo( methodNameOrSignature );

            try
            {
                return body();
            }
            catch(Exception e)
            {
                ReportException(e);
                T? response = errorResponseCreator( MSG.ServerError(e) );

                if( response is null )
                    throw ErrorResponseCreatorReturnedNull_Error;
                //---
                return response;
            }
            finally
            {
                EndDo();
            }
        }

        //
        //-----------------------
        // • Dynamic 
        //-----------------------
        //+++++++++++++
        [HAsyncStatic] protected object? DoDynamic<T>( /*<I></R></I>*/ string methodNameOrSignature, /*<T></R></T>*/ Func<string,T>  errorResponseCreator, Func<object?>  body ) where T : class => DoDynamic( errorResponseCreator, body, methodNameOrSignature );

        [HAsyncStatic] protected object? DoDynamic<T>( /*<T></R></T>*/ Func<string,T>  errorResponseCreator, Func<object?>  body, [CallerMemberName][HRequired] /*<I></R></I>*/ string? methodNameOrSignature = null ) where T : class
        {
            // The opening steps are inlined here too, so a nested call throws before the try and
            // leaves the outer action untouched.
            VerifyNotActive();
            OnPrepareContext();
            _AsyncLocalInfo_.Value = new CurrentInfo( GetType(), NN(methodNameOrSignature) );
            PrintInMethod();

            try
            {
                return body();
            }
            catch(Exception e)
            {
                ReportException(e);
                T? response = errorResponseCreator( MSG.ServerError(e) );

                if( response is null )
                    throw ErrorResponseCreatorReturnedNull_Error;
              #pragma warning disable CS8603, CS8619, CS8620
                return response;
              #pragma warning restore CS8603, CS8619, CS8620
            }
            finally
            {
                _AsyncLocalInfo_.Value = null;
                CON.FlushPendingNewLine();
            }
        }

        //
        //------------------------
        // • Explicit 
        //------------------------
        [HAsyncStatic] protected ActionResult DoExplicit( /*<I></R></I>*/ string methodNameOrSignature, /*<T></R></T>*/ Func<ActionResult>  body ) => DoExplicit( body, methodNameOrSignature );

        [HAsyncStatic] protected ActionResult DoExplicit( /*<T></R></T>*/ Func<ActionResult>  body, [CallerMemberName][HRequired] /*<I></R></I>*/ string? methodNameOrSignature = null )
        {
            // Synchronous twin of DoExplicit_A without a type argument. A failure yields the same
            // status 500 result.
            BeginDo( methodNameOrSignature );

            try
            {
                return body();
            }
            catch(Exception e)
            {
                ReportException(e);
                return new StatusCodeResult(500); //InternalServerError
            }
            finally
            {
                EndDo();
            }
        }

        //+++++++++++++++
        [HAsyncStatic] protected ActionResult<T> DoExplicit<T>( /*<I></R></I>*/ string methodNameOrSignature, /*<T></R></T>*/ Func<string,T> errorResponseCreator, Func<ActionResult<T>>  body ) where T : class => DoExplicit( errorResponseCreator, body, methodNameOrSignature );

        [HAsyncStatic] protected ActionResult<T> DoExplicit<T>( /*<T></R></T>*/ Func<string,T>  errorResponseCreator, Func<ActionResult<T>>  body, [CallerMemberName][HRequired] /*<I></R></I>*/ string? methodNameOrSignature = null ) where T : class
        {
            // Synchronous twin of DoExplicit_A<T>, with the same inlined opening and the same
            // finally without QueryContext.Reset.
            VerifyNotActive();
            OnPrepareContext();
            _AsyncLocalInfo_.Value = new CurrentInfo( GetType(), NN(methodNameOrSignature) );
            PrintInMethod();

            try
            {
                return body();
            }
            catch(Exception e)
            {
                ReportException(e);
                T? response = errorResponseCreator( MSG.ServerError(e) );

                if( response is null )
                    throw ErrorResponseCreatorReturnedNull_Error;
              #pragma warning disable CS0029, CS8603
                return response;
              #pragma warning restore CS0029, CS8603
            }
            finally
            {
                _AsyncLocalInfo_.Value = null;
                CON.FlushPendingNewLine();
            }
        }

      #pragma warning restore CS8602, CS8603, CS8604, CS8625

        #endregion

        //++++++++++++++++++
        private static HUnsuccessException ErrorResponseCreatorReturnedNull_Error => new("Specified error response creator callback unexpectedly returned null.");

        //+++[Locals]++++++++++++++++++
        [HAsyncStatic][HThreadStatic] protected virtual void OnPrepareContext() {}

        /// <summary>
        /// Logs the start of an action, for example "[HomeController] Index". Both values come
        /// through VerifyActive, so this works only after the info has been set.
        /// </summary>
        [HAsyncStatic] private static void PrintInMethod() => CON.PrintOperation( "[{0}] {1}", CurrentActionName, CurrentMethodNameOrSignature );

        [HAsyncStatic] private static void ReportException( [HRequired] Exception e )
        {
            e = NN(e);

            // The whole chain of inner exceptions, with stack traces, is composed once and sent to
            // both outputs.
            string eInfo = ComposeChainedMessage(e, withStackTrace:true);
            // The trace copy is prefixed with the controller and method, for example "Exception in
            // [HomeController] Index:". The console copy below carries the text alone.
            HTrace.PrintError( "Exception in [{0}] {1}:\n{2}", CurrentActionName, CurrentMethodNameOrSignature, eInfo );

            CON.PrintError( eInfo );
        }

        [HAsyncStatic] private static string? CurrentActionName => ActionContext.ActionName;

        [HAsyncStatic] private static string CurrentMethodNameOrSignature => ActionContext.MethodNameOrSignature;

        /// <summary>
        /// Every read of the current action goes through VerifyActive, so a missing action throws
        /// instead of yielding null.
        /// </summary>
        [HAsyncStatic][HStrictResult] private static CurrentInfo ActionContext => VerifyActive();

        //.............................
        [HAsyncStatic] private static CurrentInfo VerifyActive()
        {
            CurrentInfo? info = _AsyncLocalInfo_.Value;

            if( info is null )
                throw new InvalidOperationException( "Action operation is not active (\""+nameof(XControllerBase)+"\")." );

            return info;
        }

        [HAsyncStatic] private static void VerifyNotActive()
        {
            // Only one action may be open per async flow. A Do… call made from inside another Do…
            // body throws here.
            if( _AsyncLocalInfo_.Value is not null )
                throw new InvalidOperationException( "Attempt to repeatedely open action operation (\"" + nameof(XControllerBase) + "\")." );
        }

        //--------------------------------
        private class CurrentInfo
        {
            public readonly string  ActionName;
            public readonly string  MethodNameOrSignature;

            public CurrentInfo( Type controllerMethodType, string methodNameOrSignature )
            {
                if( !HType.IsTypeOf<XControllerBase>( controllerMethodType ) )
                    throw new ArgumentException( $"Controller type of method was expected: \"{nameof(XControllerBase)}\" (for action name).", nameof(controllerMethodType) );

                // The controller's type name is what gets logged as the action name: for
                // HomeController it is "HomeController", not the method.
                ActionName = controllerMethodType.Name;
                MethodNameOrSignature = methodNameOrSignature;
            }
        }

      #pragma warning disable CS8618
        /// <summary>
        /// The field is static, but its value is held per async flow. Each request's chain of
        /// awaits sees its own value, so concurrent requests do not overwrite one another. The
        /// value set before a body is awaited is still visible in the body's continuations, even
        /// with ConfigureAwait(false).
        /// </summary>
        private readonly static AsyncLocal<CurrentInfo?> _AsyncLocalInfo_ = new();
      #pragma warning restore CS8618

        //+++[상태]+++++++++++++++++++++
        private void BeginDo( string? methodNameOrSignature )
        {
            // Checked first, so an action already open on this flow is not overwritten.
            VerifyNotActive();

            // The virtual hook runs before the info is set, so an override sees no active action.
            OnPrepareContext();

            // If the CurrentInfo constructor throws for an unaccepted controller type, nothing is
            // stored and no log line is printed.
            _AsyncLocalInfo_.Value = new CurrentInfo( GetType(), NN(methodNameOrSignature) );

            //---
            PrintInMethod();
        }

        private void EndDo()
        {
            // EndDo is called from the finally of the Auto wrappers and the non-generic Explicit
            // wrappers. It is the only place in this class that resets QueryContext.
            _AsyncLocalInfo_.Value = null;

            //---
            QueryContext.Reset();

            //---
            CON.FlushPendingNewLine();
        }
    }
    /*</TXControllerBase>*/
}
