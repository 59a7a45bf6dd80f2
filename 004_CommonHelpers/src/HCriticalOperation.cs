/*
 * Runs a caller-supplied action or function, plain or awaited, and sends any exception it raises
 * to RaiseError. RaiseError passes the exception to HFatalError.Raise together with a fixed
 * message, and each Do method throws what that call returns. The delegate is checked with
 * HArgChecking before the try block, so that check is not routed through RaiseError.
 */
namespace CommonHelpers
{
    using System;
    using System.Threading.Tasks;

    public static class HCriticalOperation
    {
        /* ####################################################################*/
        /* Static constructor
        /* ####################################################################*/
        #region Static constructor

        static HCriticalOperation()
        {
            CommonHelpers_Core.Access();
        }

        #endregion
        /* ####################################################################*/
        /* Static methods
        /* ####################################################################*/
        #region Static methods

        public static HFakeException RaiseError(Exception e)
            => HFatalError.Raise("Exception has occured during performing of critical operation.", e);
        /// <summary>
        /// The catch is typed as Exception, so failures of any type reach RaiseError.
        /// </summary>
        public static 
            void
            Do(Action operation)
        {
            HArgChecking.VerifyNotNull(operation);

            try
            {
                operation();
            }
            catch (Exception e)
            {
                throw RaiseError(e);
            }
        }
        public static 
            R
            Do<R>(Func<R> function)
        {
            HArgChecking.VerifyNotNull(function);

            try
            {
                return function();
            }
            catch (Exception e)
            {
                throw RaiseError(e);
            }
        }

        /// <summary>
        /// The await sits inside the try, so faults surfacing from the task are handled like
        /// synchronous ones; ConfigureAwait(false) lets the continuation run without the captured
        /// context.
        /// </summary>
        public static
            async Task
            Do_A(Func<Task> operationA)
        {
            HArgChecking.VerifyNotNull(operationA);

            try
            {
                await operationA().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                throw RaiseError(e);
            }
        }
        public static 
            async Task<R>
            Do_A<R>(Func<Task<R>> functionA)
        {
            HArgChecking.VerifyNotNull(functionA);

            try
            {
                return await functionA().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                throw RaiseError(e);
            }
        }
        public static 
            async ValueTask<R>
            Do_A<R>(Func<ValueTask<R>> functionA)
        {
            HArgChecking.VerifyNotNull(functionA);

            try
            {
                // Unlike the Task overloads, this await has no ConfigureAwait(false), so the
                // continuation may resume on the captured context.
                return await functionA();
            }
            catch (Exception e)
            {
                throw RaiseError(e);
            }
        }

        #endregion
    }
}
