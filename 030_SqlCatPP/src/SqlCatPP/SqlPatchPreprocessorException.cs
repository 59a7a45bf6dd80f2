/*
 * Defines a second exception type with the same shape as OperationFailedException. Its messages
 * are normalized by HString.ConvertAsText, and SqlPPExceptionCreator builds one from a format
 * string or from another exception's message via HException.GetErrorMessage.
 */
using System;
using CommonHelpers;
namespace SqlCatPP
{
    public class SqlPPException : Exception
    {
        public SqlPPException() : base() { }
        public SqlPPException(string message) : base(HString.ConvertAsText(message)) { }
        public SqlPPException(string message, Exception innerException) : base(HString.ConvertAsText(message), innerException) { }
    }
    public static class SqlPPExceptionCreator
    {
        public static SqlPPException Create(string messageFmt, params object[] parameters) { HArgChecking.VerifyNotNulls(messageFmt, parameters); return new SqlPPException(string.Format(messageFmt, parameters)); }
        public static SqlPPException Create(Exception error) { HArgChecking.VerifyNotNull(error); return new SqlPPException(HException.GetErrorMessage(error)); }
    }
}
