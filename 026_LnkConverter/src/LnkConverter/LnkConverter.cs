/*
 * Defines the program's operation-failure exceptions and helpers that run a delegate and rethrow
 * its errors as OperationFailedException. Create builds the exception from a format string or from
 * another exception's message. Both Do methods rethrow through Create and differ only in which
 * exceptions they catch.
 */
using System;

using CommonHelpers;

namespace LnkConverter
{
    /// <summary>
    /// Because it derives from OperationFailedException, handlers for that type or for HException
    /// also catch it.
    /// </summary>
    internal class ErrorLogException : OperationFailedException
    {
        public ErrorLogException(string message) : base(message)
        {
        }
    }

    internal class OperationFailedException : HException
    {
        public OperationFailedException(string message) : base(message)
        {
        }
    }

    internal static class OpFailedExceptionCreator
    {
        public static OperationFailedException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls
            (
                new object[]
                {
                    messageFmt,
                    parameters
                }
            );

            // For example, "Bad file {0}" with "a.lnk" gives "Bad file a.lnk".
            return new OperationFailedException(String.Format(messageFmt, parameters));
        }

        public static OperationFailedException Create(Exception error)
        {
            HArgChecking.VerifyNotNulls
            (
                new object[]
                {
                    error
                }
            );

            return new OperationFailedException(HException.GetErrorMessage(error));
        }

        public static void Do(Action action)
        {
            HArgChecking.VerifyNotNull(action);

            try
            {
                action();
            }
            catch (Exception e)
            {
                // Every exception type is caught, even an OperationFailedException, which gets
                // wrapped again. The new exception is built from the message string alone.
                throw Create(e);
            }
        }
    }

    internal static class OpFailedExceptionTranslator
    {
        public static void Do(Action callback)
        {
            HArgChecking.VerifyNotNull(callback);

            try
            {
                callback();
            }
            catch (HOperationFailedException e)
            {
                throw OpFailedExceptionCreator.Create(e);
            }
        }
    }
}
