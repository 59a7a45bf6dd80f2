/*
 * Creates OperationFailedException instances from a format string or from another exception's
 * message. Do runs an action, lets OperationFailedException pass unchanged and converts any other
 * exception it throws.
 */
using CommonHelpers.WASM;
using System;

namespace BookRegistry.Client
{
    public static class OpFailedExceptionCreator
    {
        public static OperationFailedException Create(string messageFmt, params object[] parameters)
            => new OperationFailedException(string.Format(messageFmt, parameters));
        public static OperationFailedException Create(Exception error)
            => new OperationFailedException(error.Message);
        public static void Do(Action action)
        {
            try { action(); }
            catch (OperationFailedException) { throw; }
            catch (Exception error) { throw Create(error); }
        }
    }
}
