/*
 * Builds XHGenericTypeException instances, either from a String.Format template with its arguments
 * or from the message that XHException.GetErrorMessage takes from another exception. All inputs
 * first pass XHArgChecking.VerifyNotNulls.
 */
using System;

namespace LorvoZo
{
    public static class XHGenericTypeExceptionCreator
    {
        public static XHGenericTypeException Create(string messageFmt, params object[] parameters)
        {
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);
            return (new XHGenericTypeException(String.Format(messageFmt, parameters)));
        }

        public static XHGenericTypeException Create(Exception error)
        {
            XHArgChecking.VerifyNotNulls(error);
            return (new XHGenericTypeException(XHException.GetErrorMessage(error)));
        }

        static XHGenericTypeExceptionCreator()
        {
            LorvoZo_Core.Access();
        }
    }
}
