/*
 * Defines the exception used for reported operation failures; its message passes through
 * HString.ConvertAsText, so line breaks are normalized. OpFailedExceptionCreator builds one from a
 * format string or from another exception's message via HException.GetErrorMessage.
 */
using System;
using CommonHelpers;
namespace SqlCatPP
{
    public class OperationFailedException : Exception
    {
        public OperationFailedException() : base() { }
        public OperationFailedException(string message) : base(HString.ConvertAsText(message)) { }
        public OperationFailedException(string message, Exception innerException) : base(HString.ConvertAsText(message), innerException) { }
    }
    public static class OpFailedExceptionCreator
    {
        public static OperationFailedException Create(string messageFmt, params object[] parameters) { HArgChecking.VerifyNotNulls(messageFmt, parameters); return new OperationFailedException(string.Format(messageFmt, parameters)); }
        public static OperationFailedException Create(Exception error) { HArgChecking.VerifyNotNull(error); return new OperationFailedException(HException.GetErrorMessage(error)); }
        /// <summary>
        /// Any exception from the action, including an OperationFailedException, is rethrown as a
        /// new one carrying only its message, not attached as an inner exception.
        /// </summary>
        public static void Do(Action action) { HArgChecking.VerifyNotNull(action); try { action(); } catch (Exception error) { throw Create(error); } }
    }
}
